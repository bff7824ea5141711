namespace TormeVan
{
    public partial class ServerUnavailable
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl unsupportedMsg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl HeaderText;
        protected global::System.Web.UI.WebControls.Panel SQLsettings;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.TextBox txtSQLserver;
        protected global::System.Web.UI.WebControls.Label txtSQLserverError;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.TextBox txtSQLDBname;
        protected global::System.Web.UI.WebControls.Label lblSQLDBnameError;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.CheckBox cbSQLWindowsAuth;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.TextBox txtSQLlogin;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.TextBox txtSQLPassword;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.TextBox txtSQLTimeout;
        protected global::System.Web.UI.WebControls.Label lblSQLTimeoutError;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::TormeVan.Common.SpinEditControl connectionSpinner;
        protected global::System.Web.UI.WebControls.Label lblSQLConnectionError;
        protected global::System.Web.UI.WebControls.Button btSave;
        protected global::System.Web.UI.WebControls.Label lblSaveMessage;
    }
}
