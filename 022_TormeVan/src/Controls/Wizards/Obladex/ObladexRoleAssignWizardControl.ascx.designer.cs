namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexRoleAssignWizardControl
    {
        protected global::System.Web.UI.WebControls.Label lblSelectRole;

        protected global::System.Web.UI.WebControls.ListBox lbSelectedRoles;

        protected global::System.Web.UI.WebControls.Label lblAvailableReportsets;

        protected global::System.Web.UI.WebControls.Label lblAssignedReportsets;

        protected global::System.Web.UI.WebControls.ListBox AvailableReportsetsListBox;

        protected global::System.Web.UI.WebControls.Button btnRight;

        protected global::System.Web.UI.WebControls.Button btnLeft;

        protected global::System.Web.UI.WebControls.ListBox AssignedReportsetsListBox;
    }
}
