/*
 * Represents one suggestion as Id, Title and Description and writes it as a JSON object into a
 * shared StringBuilder; the static helpers wrap several items in a JSON array. Title is written
 * twice: highlighted markup under "Title" and the raw text under "TitleValue".
 */
using System.Text;

namespace BriroRen.AdvancedAutoSuggest
{
    /// <summary>
    ///   This class represent an item in the list of suggestions.
    /// </summary>
    public class SuggestionItem : ISuggestionTemplate
    {
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _id;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _title;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        private string _description;


        /// <summary>
        /// Throws when sb is null; a null or empty Id or Description is written as "" by
        /// SerializeValueToJson.
        /// </summary>
        public virtual StringBuilder ToJSON(StringBuilder sb, string tryValue){
            if(sb == null){
                throw new System.ArgumentException("You should provide StringBuilder object.");
            }
            sb.Append("{");
            SuggestionTools.SerializeValueToJson(sb, "Id", Id).Append(",");
            // Title must not be null here, since HighLight passes it straight to Regex.Replace,
            // which rejects a null input.
            SuggestionTools.SerializeValueToJson(sb, "Title", SuggestionTools.HighLight(Title, tryValue)).Append(",");
            SuggestionTools.SerializeValueToJson(sb, "Description", Description).Append(",");
            SuggestionTools.SerializeValueToJson(sb, "TitleValue", Title);// title value holds original title
            sb.Append("}");
            return sb;
        }
        
        public static string SuggestionArrayToJSON(SuggestionItem[] items, string tryValue)
        {
            StringBuilder sb = new StringBuilder();
            SuggestionArrayToJSON(sb, items, tryValue);
            return sb.ToString();
        }

        /// <summary>
        /// Commas go between items only: for three items, after indices 0 and 1. An empty array
        /// gives "[]"; a null array fails on items.Length.
        /// </summary>
        public static StringBuilder SuggestionArrayToJSON(StringBuilder sb, SuggestionItem[] items, string tryValue)
        {
            sb.Append("[");
            for (int i = 0; i < items.Length; i++)
            {
                items[i].ToJSON(sb, tryValue);
                if (i < items.Length - 1)//do not add coma after last item
                {
                    sb.Append(",");
                }
            }
            sb.Append("]");
            return sb;
        }

    }
}
