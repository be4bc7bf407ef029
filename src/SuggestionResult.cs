/*
 * Bundles a header template, an item array and a footer template and writes them as one JSON
 * object keyed Header, Items and Footer, passing the same tryValue to each part's serializer.
 */
namespace BriroRen.AdvancedAutoSuggest
{
    /// <summary>
    ///   This class represent the result of the suggestion. Might be inherited.
    /// </summary>
    public class SuggestionResult
    {
        private const string HEADER_KEY = "Header";
        private const string FOOTER_KEY = "Footer";
        private const string ITEMS_KEY = "Items";
        public virtual SuggestionItem[] Items
        {
            get { return _items; }
            set { _items = value; }
        }
        private SuggestionItem[] _items;

        public virtual ISuggestionTemplate Header
        {
            get { return _header; }
            set { _header = value; }
        }
        /// <summary>
        /// Header and footer default to EmptySuggestionTemplate, which writes {}, so a result built
        /// without them still serializes; the three-argument constructor replaces both, even with
        /// null.
        /// </summary>
        private ISuggestionTemplate _header = new EmptySuggestionTemplate();

        public virtual ISuggestionTemplate Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }
        private ISuggestionTemplate _footer = new EmptySuggestionTemplate();

        public SuggestionResult()
        {
        }

        public SuggestionResult(SuggestionItem[] items)
        {
            _items = items;
        }

        public SuggestionResult(SuggestionItem[] items, ISuggestionTemplate header, ISuggestionTemplate footer)
        {
            _items = items;
            _header = header;
            _footer = footer;
        }

        /// <summary>
        /// With default templates and an empty Items array the output is
        /// {"Header":{},"Items":[],"Footer":{}}; Items must be set, since SuggestionArrayToJSON
        /// reads its Length.
        /// </summary>
        public virtual string ToJSON(string tryValue)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("\"").Append(HEADER_KEY).Append("\"").Append(":");
            Header.ToJSON(sb, tryValue).Append(",");
            sb.Append("\"").Append(ITEMS_KEY).Append("\"").Append(":");
            SuggestionItem.SuggestionArrayToJSON(sb, Items, tryValue).Append(",");
            sb.Append("\"").Append(FOOTER_KEY).Append("\"").Append(":");
            Footer.ToJSON(sb, tryValue);
            sb.Append("}");


            return sb.ToString();

        }
    }
}
