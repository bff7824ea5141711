namespace TormeVan
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField LegacyReturnHash;
        protected global::System.Web.UI.WebControls.Label LblInfo;
        protected global::System.Web.UI.WebControls.Label LblUserCaption;
        protected global::System.Web.UI.WebControls.TextBox TxtUser;
        protected global::System.Web.UI.WebControls.Label LblPasswordCaption;
        protected global::System.Web.UI.WebControls.TextBox TxtPassword;
        protected global::System.Web.UI.WebControls.Label LblResult;
        protected global::System.Web.UI.HtmlControls.HtmlButton BtnLogin;
    }
}
