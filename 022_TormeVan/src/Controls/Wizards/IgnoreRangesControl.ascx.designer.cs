namespace TormeVan.Controls.Wizards
{
    public partial class IgnoreRangesControl
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl IgnoreRangesArea;

        protected global::System.Web.UI.WebControls.Button AddRangeBtn;

        protected global::System.Web.UI.WebControls.Button EditRangeBtn;

        protected global::System.Web.UI.WebControls.Button DeleteRangeBtn;

        protected global::System.Web.UI.WebControls.TextBox WindowGuid;

        protected global::System.Web.UI.WebControls.TextBox BackupClientID;
    }
}
