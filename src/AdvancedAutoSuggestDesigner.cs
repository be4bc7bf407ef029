/*
 * Supplies the extender's design-time designer through the toolkit's generic base designer.
 */
namespace BriroRen.AdvancedAutoSuggest
{
    using AjaxControlToolkit.Design;

    internal class AdvancedAutoSuggestDesigner : ExtenderControlBaseDesigner<AdvancedAutoSuggestExtender>
    {
    }
 
}
