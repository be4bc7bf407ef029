<%@ Page Language="C#" %>
<%@ Register Assembly="BriroRen.AdvancedAutoSuggest" Namespace="BriroRen.AdvancedAutoSuggest" TagPrefix="aas" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>AdvancedAutoSuggest example</title>
    <style>
        .suggestionsTable { background: #fff; border: 1px solid #999; border-collapse: collapse; cursor: pointer; }
        .suggestionsHilightedTr { background: #cde; }
        .hilighted { font-weight: bold; color: #036; }
        .commentsTd { color: #666; font-size: smaller; }
        .suggestionsLoadingDiv { background: #ffc; padding: 2px; }
    </style>
    <script>
        function cityPicked(behavior, args) {
            document.getElementById('picked').innerHTML = 'Picked city Id: ' + args.get_item().Id;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p>Country (optional): <asp:TextBox ID="Country" runat="server" /></p>
        <p>City: <asp:TextBox ID="City" runat="server" /></p>
        <asp:HiddenField ID="CityId" runat="server" />
        <aas:AdvancedAutoSuggestExtender ID="CitySuggest" runat="server" TargetControlID="City"
            ServiceUrl="~/Suggest.asmx/GetSuggestions" UpdateField="CityId" AdditionalFields="Country"
            LoadingText="Loading..." OnClientItemSelected="cityPicked" />
        <p id="picked"></p>
    </form>
</body>
</html>
