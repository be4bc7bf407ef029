/*
 * Server-side AJAX Control Toolkit extender that attaches an autosuggest client behavior to a
 * target control and configures it. Each attributed property reads and writes the toolkit property
 * bag through GetPropertyValue and SetPropertyValue, and the toolkit hands those values to the
 * client behavior named in ClientScriptResource, with event handlers passed under their
 * ClientPropertyName names. AdditionalFields is the exception: its setter keeps the raw
 * comma-separated IDs in a private field, and OnLoad resolves each ID to a control and stores
 * "ID=ClientID" pairs in the bag, which the getter then returns. A value set after OnLoad has run
 * is not resolved for that request.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Web.UI;
using AjaxControlToolkit;

#pragma warning disable 1591
namespace BriroRen.AdvancedAutoSuggest {
    /// <summary>
    /// TargetControlType(Control) lets the extender attach to any control; ClientScriptResource
    /// names the client behavior class and the embedded script that defines it, so both names must
    /// stay in step with that script.
    /// </summary>
    [Designer(typeof(AdvancedAutoSuggestDesigner))]
    [TargetControlType(typeof(Control))]
    [ClientScriptResource("BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior", "BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehaviorJammed.js")]
    public class AdvancedAutoSuggestExtender : ExtenderControlBase {

        #region Properties

        /// <summary>
        /// Stored under the bag key "ServiceUrl" and returned unchanged; the converter and
        /// UrlProperty attribute concern how designers edit the value, not what the getter returns.
        /// </summary>
        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("The path of the web service to call.")]
        [TypeConverter(typeof(ServicePathConverter))]
        [UrlProperty()]
        [ExtenderControlProperty()]
        public string ServiceUrl
        {
            get { return GetPropertyValue<string>("ServiceUrl", ""); }
            set { SetPropertyValue<string>("ServiceUrl", value); }
        }


        /// <summary>
        /// Getter and setter use different storage: the setter only fills _additionalFields, while
        /// the getter reads the bag that OnLoad writes. Before OnLoad the getter does not return a
        /// value just set; afterwards, setting "TextBox1" reads back as "TextBox1=" followed by
        /// that control's ClientID.
        /// </summary>
        [DefaultValue("")]
        [Description("Additional IDs of controlos to get values from for server side processing. a comma separated list of Controls \"TextBox1,TextBox2,...\" No spaces")]
        [ExtenderControlProperty()]
        public string AdditionalFields
        {
            get { return GetPropertyValue<string>("AdditionalFields", ""); }//adds itself later in OnLoad
            set { _additionalFields = value; }
        }
        /// <summary>
        /// Null means the setter was never called; OnLoad then stores an empty list, the same
        /// result as an explicit "".
        /// </summary>
        private string _additionalFields=null;





        /// <summary>
        /// Marked Obsolete, so code that uses it gets a compiler warning, yet it still carries
        /// ExtenderControlProperty. When unset the getter returns "", not "suggestionsDivId",
        /// because DefaultValue does not set the value.
        /// </summary>
        [DefaultValue("suggestionsDivId")]
        [Category("Behavior")]
        [Browsable(true)]
        [Obsolete("No need. autogenerates in client-side code")]
        [ExtenderControlProperty()]
        public string SuggestionsDivId
        {
            get { return GetPropertyValue<string>("SuggestionsDivId", ""); }
            set { SetPropertyValue<string>("SuggestionsDivId", value); }
        }


        /// <summary>
        /// Milliseconds held as a string and not parsed here; when unset the getter returns "", not
        /// the "100" named in DefaultValue.
        /// </summary>
        [DefaultValue("100")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("The timeout in ms before the server call is done after a keydown event.")]
        [ExtenderControlProperty()]
        public string Delay
        {
            get { return GetPropertyValue<string>("Delay", ""); }
            set { SetPropertyValue<string>("Delay", value); }
        }


        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("The text to show when data is loading. Leave empty if you don't need it.")]
        [ExtenderControlProperty()]
        public string LoadingText
        {
            get { return GetPropertyValue<string>("LoadingText", ""); }
            set { SetPropertyValue<string>("LoadingText", value); }
        }

        /// <summary>
        /// IDReferenceProperty marks the value as a control ID for designers; unlike
        /// AdditionalFields, no server code here converts it to a ClientID, so it is sent as
        /// written.
        /// </summary>
        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("A textfield to update from click. Usually a hidden field for ID to use/validate")]
        [IDReferenceProperty(typeof(Control))]
        [ExtenderControlProperty()]
        public string UpdateField
        {
            get { return GetPropertyValue<string>("UpdateField", ""); }
            set { SetPropertyValue<string>("UpdateField", value); }
        }



        /// <summary>
        /// This and the CSS properties after it return "" when unset, while their DefaultValue
        /// attributes name classes such as "suggestionsTable"; the getters never apply those names.
        /// </summary>
        [DefaultValue("suggestionsTable")]
        [Category("Style")]
        [Browsable(true)]
        [Description("The CSS class of the suggestions table")]
        [ExtenderControlProperty()]
        public string TableCss
        {
            get { return GetPropertyValue<string>("TableCss", ""); }
            set { SetPropertyValue<string>("TableCss", value); }
        }


        [DefaultValue("suggestionsTr")]
        [Category("Style")]
        [Browsable(true)]
        [Description("The CSS class of the suggestions table row (tr)")]
        [ExtenderControlProperty()]
        public string TableTrCss
        {
            get { return GetPropertyValue<string>("TableTrCss", ""); }
            set { SetPropertyValue<string>("TableTrCss", value); }
        }


        [DefaultValue("suggestionsTd")]
        [Category("Style")]
        [Browsable(true)]
        [Description("The CSS class of the suggestions table cell (td)")]
        [ExtenderControlProperty()]
        public string TableTdCss
        {
            get { return GetPropertyValue<string>("TableTdCss", ""); }
            set { SetPropertyValue<string>("TableTdCss", value); }
        }


        [DefaultValue("titleTr")]
        [Category("Style")]
        [Browsable(true)]
        [Description("The CSS class of the suggestions title tr")]
        [ExtenderControlProperty()]
        [SuppressMessage("Microsoft.Naming", "CA1706:ShortAcronymsShouldBeUppercase", MessageId = "Member")]
        public string TitleTrCss
        {
            get { return GetPropertyValue<string>("TitleTrCss", ""); }
            set { SetPropertyValue<string>("TitleTrCss", value); }
        }


        [DefaultValue("titleTd")]
        [Category("Style")]
        [Browsable(true)]
        [Description("The CSS class of the suggestions title td")]
        [ExtenderControlProperty()]
        public string TitleTdCss
        {
            get { return GetPropertyValue<string>("TitleTdCss", ""); }
            set { SetPropertyValue<string>("TitleTdCss", value); }
        }


        [DefaultValue("commentsTr")]
        [Category("Style")]
        [Browsable(true)]
        [Description("The CSS class of the suggestions comments tr")]
        [ExtenderControlProperty()]
        public string CommentsTrCss
        {
            get { return GetPropertyValue<string>("CommentsTrCss", ""); }
            set { SetPropertyValue<string>("CommentsTrCss", value); }
        }


        [DefaultValue("commentsTd")]
        [Category("Style")]
        [Browsable(true)]
        [Description("The CSS class of the suggestions comments td")]
        [ExtenderControlProperty()]
        public string CommentsTdCss
        {
            get { return GetPropertyValue<string>("CommentsTdCss", ""); }
            set { SetPropertyValue<string>("CommentsTdCss", value); }
        }



        [DefaultValue("suggestionsHilightedTr")]
        [Category("Style")]
        [Browsable(true)]
        [Description("A CSS class of the selected suggestion (mouse over)")]
        [ExtenderControlProperty()]
        public string HilightedTrCss
        {
            get { return GetPropertyValue<string>("HilightedTrCss", ""); }
            set { SetPropertyValue<string>("HilightedTrCss", value); }
        }


        [DefaultValue("suggestionsLoadingDiv")]
        [Category("Style")]
        [Browsable(true)]
        [Description("A CSS class of the loading div")]
        [ExtenderControlProperty()]
        public string LoadingDivCss
        {
            get { return GetPropertyValue<string>("LoadingDivCss", ""); }
            set { SetPropertyValue<string>("LoadingDivCss", value); }
        }


        /// <summary>
        /// Getter falls back to false, matching DefaultValue, and ClientPropertyName keeps the
        /// client-side name the same as the server name.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("If the suggestion should pop when the field is empty")]
        [ClientPropertyName("SuggestOnEmptyField")]
        [ExtenderControlProperty()]
        public bool SuggestOnEmptyField
        {
            get { return GetPropertyValue<bool>("SuggestOnEmptyField", false); }
            set { SetPropertyValue<bool>("SuggestOnEmptyField", value); }
        }


        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("A prototypejs template to render an item.")]
        [ExtenderControlProperty()]
        public string Template
        {
            get { return GetPropertyValue<string>("Template", ""); }
            set { SetPropertyValue<string>("Template", value); }
        }


        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("A prototypejs template to render the header.")]
        [ExtenderControlProperty()]
        public string HeaderTemplate
        {
            get { return GetPropertyValue<string>("HeaderTemplate", ""); }
            set { SetPropertyValue<string>("HeaderTemplate", value); }
        }


        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("A prototypejs template to render the footer.")]
        [ExtenderControlProperty()]
        public string FooterTemplate
        {
            get { return GetPropertyValue<string>("FooterTemplate", ""); }
            set { SetPropertyValue<string>("FooterTemplate", value); }
        }




        /// <summary>
        /// Event properties hold JavaScript to run; ExtenderControlEvent has the toolkit wire the
        /// value to the client event named by ClientPropertyName, here "itemOver". The bag key is
        /// the literal shared by get and set, leading space included, so an edit to one must match
        /// the other.
        /// </summary>
        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call on client item over")]
        [ExtenderControlEvent()]
        [ClientPropertyName("itemOver")]
        public string OnClientItemOver
        {
            get { return GetPropertyValue<string>(" OnClientItemOver", string.Empty); }
            set { SetPropertyValue<string>(" OnClientItemOver", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call on client item out")]
        [ExtenderControlEvent()]
        [ClientPropertyName("itemOut")]
        public string OnClientItemOut
        {
            get { return GetPropertyValue<string>(" OnClientItemOut", string.Empty); }
            set { SetPropertyValue<string>(" OnClientItemOut", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call after the server call and before showing the suggestions box")]
        [ExtenderControlEvent()]
        [ClientPropertyName("populated")]
        public string OnClientPopulated
        {
            get { return GetPropertyValue<string>(" OnClientPopulated", string.Empty); }
            set { SetPropertyValue<string>(" OnClientPopulated", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call after before showing the suggestions box")]
        [ExtenderControlEvent()]
        [ClientPropertyName("showing")]
        public string OnClientShowing
        {
            get { return GetPropertyValue<string>(" OnClientShowing", string.Empty); }
            set { SetPropertyValue<string>(" OnClientShowing", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call after showing the suggestions box")]
        [ExtenderControlEvent()]
        [ClientPropertyName("shown")]
        public string OnClientShown
        {
            get { return GetPropertyValue<string>(" OnClientShown", string.Empty); }
            set { SetPropertyValue<string>(" OnClientShown", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call before hidding the suggestions box")]
        [ExtenderControlEvent()]
        [ClientPropertyName("hiding")]
        public string OnClientHiding
        {
            get { return GetPropertyValue<string>(" OnClientHiding", string.Empty); }
            set { SetPropertyValue<string>(" OnClientHiding", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call after hidding the suggestions box")]
        [ExtenderControlEvent()]
        [ClientPropertyName("hidden")]
        public string OnClientHidden
        {
            get { return GetPropertyValue<string>(" OnClientHidden", string.Empty); }
            set { SetPropertyValue<string>(" OnClientHidden", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call when item is selected")]
        [ExtenderControlEvent()]
        [ClientPropertyName("itemSelected")]
        public string OnClientItemSelected
        {
            // This key has no leading space, unlike the other event keys; getter and setter still
            // agree, so the value round-trips.
            get { return GetPropertyValue<string>("OnClientItemSelected", string.Empty); }
            set { SetPropertyValue<string>("OnClientItemSelected", value); }
        }


        [DefaultValue("")]
        [Category("Client Events")]
        [Description("JS function to call before the server call")]
        [ExtenderControlEvent()]
        [ClientPropertyName("populating")]
        public string OnClientPopulating
        {
            get { return GetPropertyValue<string>(" OnClientPopulating", string.Empty); }
            set { SetPropertyValue<string>(" OnClientPopulating", value); }
        }
        #endregion
        
        #region Overrides

        /// <summary>
        /// Runs after base.OnLoad and resolves AdditionalFields: each ID is looked up first under
        /// BindingContainer, then across the whole Page, and becomes "ID=ClientID"; pairs are
        /// comma-joined. For "TextBox1,TextBox2" the stored value is "TextBox1=" plus its ClientID,
        /// a comma, then the same for TextBox2.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


            // Starts empty so that, with no IDs given, the bag is still overwritten with "".
            string _resolvedAdditionalFields = "";
            if (_additionalFields != null)
            {
                // RemoveEmptyEntries drops blanks such as the gap in "A,,B" or a trailing comma,
                // but spaces are not trimmed, so "A, B" looks for an ID " B" and throws when none
                // exists.
                string[] _fieldIds = _additionalFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (_fieldIds.Length > 0)
                {
                    foreach (string _fieldId in _fieldIds)
                    {
                        Control _reference = null;
                        // Searching the binding container first means that inside a repeated
                        // template the ID resolves to the control in the same item as the
                        // extender; the page-wide search is the fallback and returns the first
                        // match in tree order.
                        if (this.BindingContainer!=null)
                        {
                            _reference = FindControlRecursive(this.BindingContainer, _fieldId); // FindControl() is not recursive by default. this is a workaround
                        }
                        if (_reference == null)
                        {
                            _reference = FindControlRecursive(this.Page, _fieldId); // FindControl() is not recursive by default. this is a workaround
                            // An ID found nowhere aborts the load with an exception naming that
                            // ID, so every listed ID must exist somewhere on the page.
                            if (_reference == null)
                                throw new ArgumentNullException("Can't find control with Id:" + _fieldId + " Check AdditionalFields Property.");
                        }
                        // _reference.ID equals the requested ID because FindControlRecursive
                        // matches on ID; each pair ends with a comma that is removed after the
                        // loop.
                        _resolvedAdditionalFields += _reference.ID + "=" + _reference.ClientID + ",";
                    }
                    // Removes only trailing commas, e.g. "A=x,B=y," becomes "A=x,B=y".
                    _resolvedAdditionalFields = _resolvedAdditionalFields.TrimEnd(new char[] { ',' });
                }
            }

            // Written on every load, replacing whatever the bag held before.
            SetPropertyValue<string>("AdditionalFields", _resolvedAdditionalFields);
        }

        /// <summary>
        /// Depth-first, pre-order search that checks root itself before its children and returns
        /// the first control whose ID equals id by case-sensitive comparison, or null when the
        /// subtree has none.
        /// </summary>
        private static Control FindControlRecursive(Control root, string id)
        {
            if (root.ID == id)
                return root;
            // Returns as soon as a child subtree yields a match; otherwise every descendant is
            // visited.
            foreach (Control control in root.Controls)
            {
                Control tempCtrl = FindControlRecursive(control, id);
                if (tempCtrl != null)
                    return tempCtrl;
            }
            return null;
        }
        #endregion
        #pragma warning restore 1591
    }
}
