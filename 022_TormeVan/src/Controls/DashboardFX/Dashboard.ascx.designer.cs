namespace TormeVan.Controls.DashboardFX
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl NewDashboardContainer;

        protected global::TormeVan.Controls.CriteriaFX.NewDashboardCriteriaHolder NewDashboardCriteriaHolder1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LicenseBar;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TextLicenseCount;

        protected global::System.Web.UI.WebControls.Button BtnLicenseClose;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DashboardHolder;

        protected global::System.Web.UI.WebControls.TextBox SelectedReportId;

        protected global::System.Web.UI.WebControls.Button RedirectReport;

        protected global::System.Web.UI.WebControls.Button OpenFavoriteSavedReport;

        protected global::System.Web.UI.WebControls.TextBox TabularReportGUID;

        protected global::System.Web.UI.WebControls.Button GoToTabular;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rightNavHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ToolbarButtonsHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ToolbarDialogsHolder;
    }
}
