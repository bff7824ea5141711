namespace TormeVan.Controls.Wizards.AdminGlobal
{
    public partial class DataCollectorControl
    {
        protected global::System.Web.UI.WebControls.Label lblHostName;
        protected global::System.Web.UI.WebControls.Label txtNoSettings;
        protected global::System.Web.UI.WebControls.CheckBox chkEnabled;
        protected global::System.Web.UI.WebControls.CheckBox chkDecommission;
        protected global::System.Web.UI.WebControls.TextBox txtCacheLocation;
        protected global::System.Web.UI.WebControls.TextBox txtDataCollectorLogPath;
        protected global::System.Web.UI.WebControls.HiddenField hdnDataCollectorId;
        protected global::System.Web.UI.WebControls.Label lblBackupConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtBackupJobConcurrency;
        protected global::System.Web.UI.WebControls.Label lblInProgressJobsConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtInProgressJobsConcurrency;
        protected global::System.Web.UI.WebControls.Label lblOccupancyConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtMediaInventoryConcurrency;
        protected global::System.Web.UI.WebControls.Label lblDisasterRecoveryConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtDisasterRecoveryConcurrency;
        protected global::System.Web.UI.WebControls.Label lblMediaConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtMediaActivityConcurrency;
        protected global::System.Web.UI.WebControls.Label lblPolicyConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtPolicyUpdateConcurrency;
        protected global::System.Web.UI.WebControls.Label lblStorageConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtStorageConcurrency;
        protected global::System.Web.UI.WebControls.Label lblBeReportGenConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtBeReportGenConcurrency;
        protected global::System.Web.UI.WebControls.Label lblXdmConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtXdmUpdateConcurrency;
        protected global::System.Web.UI.WebControls.Label lblMaxConcurrency;
        protected global::TormeVan.Common.SpinEditControl txtMaxConcurrency;
        protected global::System.Web.UI.HtmlControls.HtmlTable loggedServices;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell chkLogDUSRow;
        protected global::System.Web.UI.WebControls.CheckBox chkLogDUS;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell chkPruneRow;
        protected global::System.Web.UI.WebControls.CheckBox chkPrune;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell chkReportGenRow;
        protected global::System.Web.UI.WebControls.CheckBox chkReportGen;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell chkSlaCompRow;
        protected global::System.Web.UI.WebControls.CheckBox chkSlaComp;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell chkApplyRulesRow;
        protected global::System.Web.UI.WebControls.CheckBox chkApplyRules;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell chkClientIgnoreUpdateRow;
        protected global::System.Web.UI.WebControls.CheckBox chkClientIgnoreUpdate;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell chkLogExtInfoRow;
        protected global::System.Web.UI.WebControls.CheckBox chkLogExtInfo;
    }
}
