namespace TormeVan
{
    public partial class MainMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderHead;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl bodyElement;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField WindowGuidInputMaster;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl NewLayoutImageLogo;

        protected global::System.Web.UI.WebControls.Image ImageLogo;

        protected global::System.Web.UI.WebControls.Label ProductVersionValue;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtCurrentUserAbrev;

        protected global::System.Web.UI.WebControls.LinkButton txtCurrentUser2;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl unsupportedMsg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl licenseCountErrorText;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl licenseKeyErrorText;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TopRightMenuContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl favoritesDropdownDiv;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LeftNavContainer;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder;
    }
}
