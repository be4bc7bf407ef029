namespace BriroRen.AdvancedAutoSuggest
{
    /// <summary>
    ///   If you don't want do provide a template for header or footer, use this class.
    /// </summary>
    public sealed class EmptySuggestionTemplate : ISuggestionTemplate{
        public System.Text.StringBuilder ToJSON(System.Text.StringBuilder sb, string tryValue)
        {
            
            // Writes an empty JSON object so the Header or Footer key in the result always has a
            // valid value and the browser never receives null there.
            sb.Append("{}");
            return sb;
        }
    }
}
