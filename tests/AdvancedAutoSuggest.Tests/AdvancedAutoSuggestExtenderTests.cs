/*
 * Checks the extender's load step and its designer metadata: two tests build a control tree by
 * hand, run OnLoad and inspect how AdditionalFields was rewritten or which error came out.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit.Design;
using BriroRen.AdvancedAutoSuggest;
using Xunit;

namespace BriroRen.AdvancedAutoSuggest.Tests
{
    public class AdvancedAutoSuggestExtenderTests
    {
        private static void Load(Control control)
        {
            // OnLoad is protected, so it is invoked by reflection, which wraps anything it throws
            // in TargetInvocationException.
            control.GetType().GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void OnLoadResolvesAdditionalFieldsToClientIds()
        {
            Page page = new Page();
            page.Controls.Add(new TextBox { ID = "Country" });
            RepeaterItem row = new RepeaterItem(0, ListItemType.Item) { ID = "Row" };
            page.Controls.Add(row);
            TextBox rowCountry = new TextBox { ID = "Country" };
            TextBox zip = new TextBox { ID = "Zip" };
            // The empty entries left by the double comma and the trailing comma are expected to be
            // dropped from the result.
            AdvancedAutoSuggestExtender extender = new AdvancedAutoSuggestExtender { AdditionalFields = "Country,,Zip," };
            row.Controls.Add(rowCountry);
            row.Controls.Add(extender);
            page.Controls.Add(zip);

            Load(extender);

            // Country must resolve to the box in the extender's own row, not the page-level one,
            // while Zip, which exists only outside the row, is still found.
            Assert.Equal("Country=" + rowCountry.ClientID + ",Zip=" + zip.ClientID, extender.AdditionalFields);
            // The two Country boxes have different ClientIDs, so the first check really tells them
            // apart.
            Assert.NotEqual(rowCountry.ClientID, page.Controls[0].ClientID);
        }

        [Fact]
        public void OnLoadFailsOnUnknownField()
        {
            Page page = new Page();
            AdvancedAutoSuggestExtender extender = new AdvancedAutoSuggestExtender { AdditionalFields = "Missing" };
            page.Controls.Add(extender);

            Exception error = Assert.Throws<TargetInvocationException>(() => Load(extender)).InnerException;
            Assert.Contains("Missing", error.Message);
        }

        [Fact]
        public void DesignerIsAdvancedAutoSuggestDesigner()
        {
            DesignerAttribute designer = (DesignerAttribute)TypeDescriptor.GetAttributes(typeof(AdvancedAutoSuggestExtender))[typeof(DesignerAttribute)];
            // Passing true makes an unresolvable designer type name throw instead of returning
            // null.
            Type designerType = Type.GetType(designer.DesignerTypeName, true);

            Assert.Equal("AdvancedAutoSuggestDesigner", designerType.Name);
            Assert.Equal(typeof(ExtenderControlBaseDesigner<AdvancedAutoSuggestExtender>), designerType.BaseType);
        }
    }
}
