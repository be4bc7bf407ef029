namespace BriroRen.AdvancedAutoSuggest
{
    /// <summary>
    ///   Use some classes from this array to provide data for autosuggest
    /// </summary>
    public interface ISuggestionTemplate
    {
        /// <summary>
        ///   Converts object to JSON in specified StringBuilder.
        /// </summary>
        /// <param name = "sb">  Add serialized data here </param>
        /// <param name = "tryValue">  A value that client tried to find </param>
        /// <returns> Serialized data with added elements. DO NOT return null</returns>
        System.Text.StringBuilder ToJSON(System.Text.StringBuilder sb, string tryValue);
    }
}
