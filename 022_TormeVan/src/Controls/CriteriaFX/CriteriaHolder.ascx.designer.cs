namespace TormeVan.Controls.CriteriaFX
{
    public partial class CriteriaHolder
    {
        public global::System.Web.UI.HtmlControls.HtmlGenericControl DFXItem;

        protected global::System.Web.UI.WebControls.HiddenField clickedSliceID;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FavoritesStarDiv;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportNameHolderContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportNameHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportTypeHolderContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportTypeHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CurrentSavedReport;

        protected global::System.Web.UI.WebControls.DropDownList RelatedReportsDropDown;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportAnnotationHolderContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportAnnotationHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TopToolbarContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TileDateRangeContainer;

        protected global::System.Web.UI.WebControls.Label TileDateRange;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl errorMsg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportImpactsMessage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl WidgetMenu;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SelrifenAppFeature;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DisplayedCriteriaHolder;

        protected global::System.Web.UI.WebControls.HiddenField criteriaChangedFlag;

        protected global::System.Web.UI.UpdatePanel UpdateSaveReportPanel;

        protected global::System.Web.UI.WebControls.Button SaveReportButton;

        protected global::System.Web.UI.WebControls.Button RunReportButton;

        protected global::System.Web.UI.WebControls.Button ClearCriteriaButton;

        protected global::System.Web.UI.UpdatePanel updateCriteriaPanel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl WidgetPlace;
    }
}
