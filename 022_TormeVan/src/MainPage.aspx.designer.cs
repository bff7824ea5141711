namespace TormeVan
{
    public partial class MainPage
    {
        protected global::System.Web.UI.UpdateProgress updateProgress;

        protected global::System.Web.UI.UpdatePanel updatePanel;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnActiveSpaceId;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnId;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnAction;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnReference;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden screenresolution;

        protected global::System.Web.UI.WebControls.PlaceHolder MainPlaceHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl exceptionHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl exceptionMessage;

        // Mono's System.Web has no HtmlIframe (it parses <iframe runat="server"> as HtmlGenericControl).
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ifPopup;
    }
}
