/*
 * Pins three SuggestionTools helpers with literal inputs: word-start highlighting, JSON name and
 * value writing, and splitting of name|value parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BriroRen.AdvancedAutoSuggest;
using Xunit;

namespace BriroRen.AdvancedAutoSuggest.Tests
{
    public class SuggestionToolsTests
    {
        [Fact]
        public void HighLightMarksWordStartsOnly()
        {
            Assert.Equal("<span class=\"hilighted\">An</span>na", SuggestionTools.HighLight("Anna", "an"));
            Assert.Equal("big<span class=\"hilighted\"> an</span>t", SuggestionTools.HighLight("big ant", "AN"));
            // "an" in the middle of a word is not marked; only a match at the start of the text or
            // right after a space counts.
            Assert.Equal("Joan", SuggestionTools.HighLight("Joan", "an"));
            Assert.Equal("St<span class=\"hilighted\"> (</span>x)", SuggestionTools.HighLight("St (x)", "("));
            // "(" and "." match only themselves: "." finds nothing in "Axb", whose only word start
            // is "A".
            Assert.Equal("Axb", SuggestionTools.HighLight("Axb", "."));
            // A null search text still yields an empty span before the text.
            Assert.Equal("<span class=\"hilighted\"></span>Anna", SuggestionTools.HighLight("Anna", null));
        }

        [Fact]
        public void SerializeValueToJsonWritesEmptyAndEscapedStrings()
        {
            // A null value is written as an empty JSON string, not as null.
            Assert.Equal("\"\"", SuggestionTools.SerializeValueToJson((string)null));
            Assert.Equal("\"Name\":\"\"", SuggestionTools.SerializeValueToJson("Name", ""));
            Assert.Equal("\"Name\":\"say \\\"hi\\\"\"", SuggestionTools.SerializeValueToJson("Name", "say \"hi\""));
            // Numbers and booleans are written without quotes, with true in lower case.
            Assert.Equal("\"Rate\":1.5", SuggestionTools.SerializeValueToJson(new StringBuilder(), "Rate", 1.5).ToString());
            Assert.Equal("\"On\":true", SuggestionTools.SerializeValueToJson(new StringBuilder(), "On", true).ToString());
            Assert.Throws<ArgumentException>(() => SuggestionTools.SerializeValueToJson(null, "Name", "x"));
        }

        [Fact]
        public void ParseAdditionalParamsTakesPipeAndEncodedPipe()
        {
            // Expected entries: A=1 and B=2, since %7C is an encoded pipe; C has no value and D
            // has three parts, so neither is kept.
            Dictionary<string, string> result = SuggestionTools.ParseAdditionalParams(new string[] { "A|1", "B%7C2", "C|", "D|3|4" });

            Assert.Equal(2, result.Count);
            Assert.Equal("1", result["A"]);
            Assert.Equal("2", result["B"]);
            // A repeated name throws instead of overwriting the earlier value.
            Assert.Throws<ArgumentException>(() => SuggestionTools.ParseAdditionalParams(new string[] { "A|1", "A|2" }));
        }
    }
}
