using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Web.Script.Serialization;

namespace BriroRen.AdvancedAutoSuggest
{
    /// <summary>
    ///   Tools for AdvancedAutoSuggest. To use in overritten classes or webservice methods.
    /// </summary>
    public static class SuggestionTools
    {
        /// <summary>
        ///  Makes text a to highlight the try value
        /// </summary>
        /// <param name = "text"> A text for search inside them </param>
        /// <param name = "value">  A value to search inside the text </param>
        /// <returns> Result with highlighted <span class="hilighted">text</span></returns>
        public static string HighLight(string text, string value)
        {
            // Escaping makes characters typed by the user, such as "." or "(", match literally. A
            // null value becomes an empty pattern.
            string escapedValue = Regex.Escape(value ?? string.Empty);
            // A match counts only at the start of the text or after whitespace. For example, "an"
            // highlights in "Anna" and "big ant" but not in "Joan". With an empty value, the start
            // of the text matches with zero length.
            Regex reg = new Regex(@"\s(" + escapedValue + ")" + @"|^("+escapedValue+")", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Text must not be null, because Regex.Replace throws on null input.
            return reg.Replace(text, MatchEval);
        }

        private static string MatchEval(Match match)
        {
            // The whole match is wrapped, so a match found after whitespace carries that
            // whitespace inside the span. For example, "big ant" becomes "big<span
            // class="hilighted"> an</span>t".
            return "<span class=\"hilighted\">" + match + "</span>";
        }


        /// <summary>
        /// One serializer is shared by all calls in this static class.
        /// </summary>
        private static JavaScriptSerializer _javaScriptSerializer = new JavaScriptSerializer();

        /// <summary>
        ///   Serializes string to JSON.
        /// </summary>
        /// <param name = "value">String to serialize</v>
        /// <returns>Serialized string</returns>
        public static string SerializeValueToJson(string value)
        {
            StringBuilder sb = new StringBuilder();
            SerializeValueToJson(sb, value);
            return sb.ToString();
        }
        /// <summary>
        ///   Serializes string to JSON.
        /// </summary>
        /// <param name = "value">String to serialize</v>
        /// <param name = "sb">String builder to work with</v>
        /// <returns>Serialized string</returns>
        public static StringBuilder SerializeValueToJson(StringBuilder sb, string value)
        {
            if(sb == null){
                throw new ArgumentException("You should provide StringBuilder object.");
            }
            // Null and empty strings are both written as "", so the browser cannot tell them
            // apart.
            if (string.IsNullOrEmpty(value))
            {
                sb.Append("\"\"");
            }
            else
            {
                _javaScriptSerializer.Serialize(value, sb);
            }
            return sb;
        }


        /// <summary>
        ///   Serializes string to JSON with property name.
        /// </summary>
        /// <param name = "name"> Name of property to serialize with </param>
        /// <param name = "value">String to serialize</v>
        /// <returns>Serialized string</returns>
        public static string SerializeValueToJson(string name, string value)
        {
            StringBuilder sb = new StringBuilder();
            // The name is written without escaping, so it must not contain quotes or backslashes.
            sb.Append("\"").Append(name).Append("\"").Append(":");
            if (string.IsNullOrEmpty(value))
            {
                sb.Append("\"\"");
            }
            else
            {
                _javaScriptSerializer.Serialize(value, sb);
            }
            return sb.ToString();
        }

        /// <summary>
        ///   Serializes string to JSON with property name.
        /// </summary>
        /// <param name = "sb">String builder to use</v>
        /// <param name = "name"> Name of property to serialize with </param>
        /// <param name = "value">String to serialize</v>
        /// <returns>Serialized string</returns>
        public static StringBuilder SerializeValueToJson(StringBuilder sb, string name, string value)
        {
            if (sb == null)
            {
                throw new ArgumentException("You should provide StringBuilder object.");
            }
            sb.Append("\"").Append(name).Append("\"").Append(":");
            if (string.IsNullOrEmpty(value))
            {
                sb.Append("\"\"");
            }
            else
            {
                _javaScriptSerializer.Serialize(value, sb);
            }
            return sb;
        }

        /// <summary>
        ///   Serializes string to JSON with property name.
        /// </summary>
        /// <param name = "sb">String builder to use</v>
        /// <param name = "name"> Name of property to serialize with </param>
        /// <param name = "value">String to serialize</v>
        /// <returns>Serialized string</returns>
        public static StringBuilder SerializeValueToJson(StringBuilder sb, string name, double value)
        {
            if (sb == null)
            {
                throw new ArgumentException("You should provide StringBuilder object.");
            }
            
            sb.Append("\"").Append(name).Append("\"").Append(":");
            // The value goes through the serializer with no special case for empty input; only
            // string values get one.
            _javaScriptSerializer.Serialize(value, sb);
            return sb;
        }



        /// <summary>
        ///   Serializes string to JSON with property name.
        /// </summary>
        /// <param name = "sb">String builder to use</v>
        /// <param name = "name"> Name of property to serialize with </param>
        /// <param name = "value">String to serialize</v>
        /// <returns>Serialized string</returns>
        public static StringBuilder SerializeValueToJson(StringBuilder sb, string name, bool value)
        {
            if (sb == null)
            {
                throw new ArgumentException("You should provide StringBuilder object.");
            }
            
            sb.Append("\"").Append(name).Append("\"").Append(":");
            _javaScriptSerializer.Serialize(value, sb);
            return sb;
        }




        /// <summary>
        ///   Parses string array to dictionary. The array comes from AdvancedAutoSuggest JS library.
        /// </summary>
        /// <param name = "additionalParams">Array of parameters</v>
        /// <returns>Dictionary</returns>
        public static Dictionary<string, string> ParseAdditionalParams(string[] additionalParams)
        {
            // The dictionary is sized for the whole array, but entries that do not split into
            // exactly two parts are skipped.
            Dictionary<string, string> result = new Dictionary<string, string>(additionalParams.Length);
            foreach (string param in additionalParams)
            {
                // Splits on either a raw or a URL-encoded pipe. Empty parts are dropped, so "key|"
                // or a value containing another pipe yields a count other than two and the entry
                // is ignored.
                string[] keyValue = param.Split(new string[] { "%7C", "|" }, StringSplitOptions.RemoveEmptyEntries);
                if (keyValue.Length == 2)
                {
                    string key = keyValue[0];
                    string value = keyValue[1];

                    // Add throws when a key repeats in the array.
                    result.Add(key, value);
                }
            }
            return result;
        }
    }
}
