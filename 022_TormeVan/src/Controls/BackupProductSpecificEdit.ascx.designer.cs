namespace TormeVan.Controls
{
    public partial class BackupProductSpecificEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlTable BackupSettings;
        protected global::System.Web.UI.HtmlControls.HtmlTable tblProperties;
        protected global::System.Web.UI.WebControls.Label lblAdvanced;
        protected global::System.Web.UI.HtmlControls.HtmlTable tblAdvancedProperties;
    }
}
