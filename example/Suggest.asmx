<%@ WebService Language="C#" Class="Suggest" %>
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using BriroRen.AdvancedAutoSuggest;

/// <summary>
/// Suggests cities whose name has a word starting with the typed text, in the Country field's
/// country when one is given.
/// </summary>
[ScriptService]
public class Suggest : WebService
{
    private static readonly string[][] Cities = {
        new string[] { "1", "New York", "USA" },
        new string[] { "2", "Newark", "USA" },
        new string[] { "3", "Los Angeles", "USA" },
        new string[] { "4", "Newcastle", "UK" },
        new string[] { "5", "London", "UK" },
        new string[] { "6", "Paris", "France" },
        new string[] { "7", "Nice", "France" },
        new string[] { "8", "New Delhi", "India" }
    };

    [WebMethod]
    public string GetSuggestions(string tryValue, string[] additionalParams)
    {
        string country;
        SuggestionTools.ParseAdditionalParams(additionalParams).TryGetValue("Country", out country);
        Regex word = new Regex(@"(^|\s)" + Regex.Escape(tryValue), RegexOptions.IgnoreCase);
        List<SuggestionItem> items = new List<SuggestionItem>();
        foreach (string[] city in Cities)
        {
            if (word.IsMatch(city[1]) && (string.IsNullOrEmpty(country) || string.Equals(city[2], country, System.StringComparison.OrdinalIgnoreCase)))
            {
                SuggestionItem item = new SuggestionItem();
                item.Id = city[0];
                item.Title = city[1];
                item.Description = city[2];
                items.Add(item);
            }
        }
        string where = string.IsNullOrEmpty(country) ? "" : " in " + HttpUtility.HtmlEncode(country);
        return new SuggestionResult(items.ToArray(),
            new BasicSuggestionTemplate("Cities for <b>" + HttpUtility.HtmlEncode(tryValue) + "</b>" + where),
            new BasicSuggestionTemplate(items.Count + " found")).ToJSON(tryValue);
    }
}
