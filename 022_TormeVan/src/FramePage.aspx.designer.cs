namespace TormeVan
{
    public partial class FramePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm framePageForm;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel updatePanel;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnActiveSpaceId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnAction;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnReference;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnHeader;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnSteps;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnStepsVisible;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnWaningMessage;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnButtonsEnablity;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnButtonsVisibility;
        protected global::System.Web.UI.WebControls.PlaceHolder MainPlaceHolder;
        protected global::System.Web.UI.WebControls.Button btSendRequest;
        protected global::System.Web.UI.WebControls.Button btResetView;
    }
}
