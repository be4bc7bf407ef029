// Stand-in for the AjaxControlToolkit package, which the NuGet registry here does not serve:
// only the members that src/ calls.
using System;
using System.ComponentModel;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Names the client component type of an extender and the embedded script resource that defines it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ClientScriptResourceAttribute : Attribute
    {
        public ClientScriptResourceAttribute(string componentType, string resourceName)
        {
            _componentType = componentType;
            _resourceName = resourceName;
        }

        public string ComponentType
        {
            get { return _componentType; }
        }
        private string _componentType;

        public string ResourceName
        {
            get { return _resourceName; }
        }
        private string _resourceName;
    }

    /// <summary>
    /// Marks a property that is sent to the client behavior.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ExtenderControlPropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property whose value names a client function that handles a behavior event.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ExtenderControlEventAttribute : Attribute
    {
    }

    /// <summary>
    /// The name a property or event has on the client behavior.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ClientPropertyNameAttribute : Attribute
    {
        public ClientPropertyNameAttribute(string propertyName)
        {
            _propertyName = propertyName;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }
        private string _propertyName;
    }

    /// <summary>
    /// Design-time converter of a service path: a plain string converter here.
    /// </summary>
    public class ServicePathConverter : StringConverter
    {
    }
}
