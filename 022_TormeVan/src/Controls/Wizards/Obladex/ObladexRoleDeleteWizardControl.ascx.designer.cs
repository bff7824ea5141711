namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexRoleDeleteWizardControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.Label lblSelectedRoles;
    }
}
