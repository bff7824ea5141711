namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexReportSetWizardControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.TextBox txtReportSetName;

        protected global::System.Web.UI.WebControls.TextBox txtReportSetDescription;

        protected global::System.Web.UI.WebControls.TextBox txtReportSetTag;
    }
}
