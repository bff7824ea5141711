namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexReportSetDeleteWizardControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.Label lblSelectedReportSets;
    }
}
