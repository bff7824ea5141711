namespace TormeVan.Controls.CriteriaControls
{
    public partial class ErrorSetControl
    {
        protected global::System.Web.UI.WebControls.HiddenField rbStorage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ErrorSetContainerCallButton;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ErrorSetContainer;
    }
}
