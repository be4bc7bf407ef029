/*
 * Checks the JSON that SuggestionResult.ToJSON builds from a header and two items, parsing it back
 * so that structure and escaping are compared, not key order or spacing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using BriroRen.AdvancedAutoSuggest;
using Xunit;

namespace BriroRen.AdvancedAutoSuggest.Tests
{
    public class SuggestionResultTests
    {
        [Fact]
        public void ToJSONGivesHeaderHighlightedItemsAndEmptyFooter()
        {
            SuggestionItem first = new SuggestionItem();
            first.Id = "1";
            first.Title = "New York";
            first.Description = "USA";
            SuggestionItem second = new SuggestionItem();
            second.Id = "2";
            second.Title = "Big Newport";
            second.Description = "The \"port\"";
            SuggestionResult result = new SuggestionResult(new SuggestionItem[] { first, second });
            // No Footer is set, so it is expected to come out as an empty object.
            result.Header = new BasicSuggestionTemplate("<b>Cities</b>");

            // "new" is the typed text; it is matched at word starts regardless of case.
            Dictionary<string, object> json = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(result.ToJSON("new"));

            Assert.Equal("<b>Cities</b>", ((Dictionary<string, object>)json["Header"])["Contents"]);
            Assert.Empty((Dictionary<string, object>)json["Footer"]);
            IList items = (IList)json["Items"];
            Assert.Equal(2, items.Count);
            Dictionary<string, object> item = (Dictionary<string, object>)items[0];
            Assert.Equal("1", item["Id"]);
            // "New York" begins with the text, so its first three letters are wrapped, while
            // TitleValue keeps the plain title.
            Assert.Equal("<span class=\"hilighted\">New</span> York", item["Title"]);
            Assert.Equal("USA", item["Description"]);
            Assert.Equal("New York", item["TitleValue"]);
            item = (Dictionary<string, object>)items[1];
            Assert.Equal("2", item["Id"]);
            // In "Big Newport" the match follows a space, and the span takes that space in too.
            Assert.Equal("Big<span class=\"hilighted\"> New</span>port", item["Title"]);
            // Quotes in the description survive the round trip, so ToJSON must have escaped them.
            Assert.Equal("The \"port\"", item["Description"]);
            Assert.Equal("Big Newport", item["TitleValue"]);
        }
    }
}
