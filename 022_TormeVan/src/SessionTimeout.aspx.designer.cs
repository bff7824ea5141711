namespace TormeVan
{
    public partial class SessionTimeout
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl unsupportedMsg;
    }
}
