namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexReportSetQualifiersWizardControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.ListBox lbSelectedReportSets;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.ListBox lbAssignedReportsListBox;

        protected global::System.Web.UI.WebControls.DropDownList ddlQualifiers;

        protected global::System.Web.UI.WebControls.Button btnApply;
    }
}
