namespace BriroRen.AdvancedAutoSuggest
{
    /// <summary>
    ///   Use this class if you want to provide a template for footer or header
    /// </summary>
    public class BasicSuggestionTemplate : ISuggestionTemplate
    {/// <summary>
        ///  Html for header or footer
        /// </summary>
        public string Contents
        {
            // Contents is serialized as a JSON string, so any HTML it holds reaches the browser as
            // text and is not escaped.
            get { return _contents; }
            set { _contents = value; }
        }
        private string _contents;

        public BasicSuggestionTemplate(string contents)
        {
            _contents = contents;
        }

        public System.Text.StringBuilder ToJSON(System.Text.StringBuilder sb, string tryValue)
        {
            // Produces an object such as {"Contents":"<b>Top</b>"}.
            sb.Append("{");
            SuggestionTools.SerializeValueToJson(sb, "Contents", Contents);
            sb.Append("}");
            return sb;
        }
    }
 }
