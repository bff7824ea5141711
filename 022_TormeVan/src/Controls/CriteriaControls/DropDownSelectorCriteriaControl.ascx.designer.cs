// The controls of DropDownSelectorCriteriaControl.ascx that the code-behind uses (its designer file was missing).
namespace TormeVan.Controls.CriteriaControls
{
    public partial class DropDownSelectorCriteriaControl
    {
        protected global::System.Web.UI.WebControls.DropDownList CriteriaControlValue;
    }
}
