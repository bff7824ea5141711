namespace TormeVan.Controls.Wizards.MultiServerEdit
{
    public partial class EditMultiServerInfo
    {
        protected global::System.Web.UI.WebControls.Label lblServerNames;

        protected global::System.Web.UI.WebControls.TextBox tbServerNames;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator vServerNames;

        protected global::System.Web.UI.WebControls.CustomValidator vServerName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DuplicateNamesErrorMessage;

        protected global::System.Web.UI.WebControls.Literal ltDuplicateServerText;

        protected global::System.Web.UI.WebControls.Label lblSelectApplicationType;

        protected global::System.Web.UI.WebControls.Label lblProductType;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProperties;

        protected global::System.Web.UI.WebControls.Label lblConfigureServerProperties;

        protected global::System.Web.UI.WebControls.Panel pnlProperties;
    }
}
