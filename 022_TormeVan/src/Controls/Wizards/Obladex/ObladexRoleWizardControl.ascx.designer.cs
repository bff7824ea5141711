namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexRoleWizardControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.TextBox txtRoleName;

        protected global::System.Web.UI.WebControls.TextBox txtRoleDescription;
    }
}
