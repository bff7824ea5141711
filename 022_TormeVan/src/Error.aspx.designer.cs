namespace TormeVan
{
    public partial class Error
    {
        protected global::System.Web.UI.HtmlControls.HtmlImage imgLogo;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl UserText;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl UserDetailText;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DeveloperText;
    }
}
