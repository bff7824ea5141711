// The controls of EditBoxCriteriaControl.ascx that the code-behind uses (its designer file was missing).
namespace TormeVan.Controls.CriteriaControls
{
    public partial class EditBoxCriteriaControl
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl IncludeContainer;
        protected global::System.Web.UI.WebControls.TextBox CriteriaControlValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ExcludeContainer;
        protected global::System.Web.UI.WebControls.TextBox ExcludeCriteriaValue;
    }
}
