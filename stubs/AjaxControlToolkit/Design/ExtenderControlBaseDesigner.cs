// Stand-in for the AjaxControlToolkit package, which the NuGet registry here does not serve:
// Visual Studio's designer is a host that does not run here, so this adds nothing to its base.
using System.Web.UI.Design;

namespace AjaxControlToolkit.Design
{
    /// <summary>
    /// Design-time support of an extender.
    /// </summary>
    public class ExtenderControlBaseDesigner<T> : ExtenderControlDesigner where T : ExtenderControlBase
    {
    }
}
