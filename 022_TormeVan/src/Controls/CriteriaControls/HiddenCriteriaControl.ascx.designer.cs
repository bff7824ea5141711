namespace TormeVan.Controls.CriteriaControls
{
    public partial class HiddenCriteriaControl
    {
        protected global::System.Web.UI.WebControls.HiddenField CriteriaControlValue;
    }
}
