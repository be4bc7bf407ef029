// Stand-in for the AjaxControlToolkit package, which the NuGet registry here does not serve:
// only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// An extender whose property values are kept in ViewState and handed to the client behavior
    /// named by the [ClientScriptResource] of the concrete class.
    /// </summary>
    public abstract class ExtenderControlBase : ExtenderControl
    {
        /// <summary>
        /// Returns the value stored under the name, or nullValue when none was stored.
        /// </summary>
        protected V GetPropertyValue<V>(string propertyName, V nullValue)
        {
            object value = ViewState[propertyName];
            return value == null ? nullValue : (V)value;
        }

        /// <summary>
        /// Stores the value under the name.
        /// </summary>
        protected void SetPropertyValue<V>(string propertyName, V value)
        {
            ViewState[propertyName] = value;
        }

        private ClientScriptResourceAttribute ClientScriptResource
        {
            get { return (ClientScriptResourceAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ClientScriptResourceAttribute)); }
        }

        /// <summary>
        /// The behavior script, an embedded resource of the concrete class's own assembly.
        /// </summary>
        protected override IEnumerable<ScriptReference> GetScriptReferences()
        {
            yield return new ScriptReference(ClientScriptResource.ResourceName, GetType().Assembly.FullName);
        }

        /// <summary>
        /// One behavior for the target, with every extender property and client event that has a value.
        /// </summary>
        protected override IEnumerable<ScriptDescriptor> GetScriptDescriptors(Control targetControl)
        {
            ScriptBehaviorDescriptor descriptor = new ScriptBehaviorDescriptor(ClientScriptResource.ComponentType, targetControl.ClientID);
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                bool isEvent = Attribute.IsDefined(property, typeof(ExtenderControlEventAttribute));
                if (!isEvent && !Attribute.IsDefined(property, typeof(ExtenderControlPropertyAttribute)))
                {
                    continue;
                }
                object value = property.GetValue(this, null);
                if (value == null || "".Equals(value))
                {
                    continue;
                }
                if (Attribute.IsDefined(property, typeof(UrlPropertyAttribute)))
                {
                    value = ResolveClientUrl((string)value);
                }
                if (Attribute.IsDefined(property, typeof(IDReferencePropertyAttribute)))
                {
                    Control reference = NamingContainer.FindControl((string)value);
                    value = reference != null ? reference.ClientID : value;
                }
                ClientPropertyNameAttribute clientName = (ClientPropertyNameAttribute)Attribute.GetCustomAttribute(property, typeof(ClientPropertyNameAttribute));
                string name = clientName != null ? clientName.PropertyName : property.Name;
                if (isEvent)
                {
                    descriptor.AddEvent(name, (string)value);
                }
                else
                {
                    descriptor.AddProperty(name, value);
                }
            }
            yield return descriptor;
        }
    }
}
