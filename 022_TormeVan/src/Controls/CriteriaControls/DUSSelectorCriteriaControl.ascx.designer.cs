// The controls of DUSSelectorCriteriaControl.ascx that the code-behind uses (its designer file was missing).
namespace TormeVan.Controls.CriteriaControls
{
    public partial class DUSSelectorCriteriaControl
    {
        protected global::System.Web.UI.WebControls.DropDownList sourceList;
    }
}
