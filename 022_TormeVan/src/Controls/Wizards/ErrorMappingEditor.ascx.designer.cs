namespace TormeVan.Controls.Wizards
{
    public partial class ErrorMappingEditor
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ErrorMappingDiv;

        protected global::System.Web.UI.WebControls.TextBox WindowGuid;
    }
}
