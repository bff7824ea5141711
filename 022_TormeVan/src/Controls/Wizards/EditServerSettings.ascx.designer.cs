namespace TormeVan.Controls.Wizards
{
    public partial class EditServerSettings
    {
        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.DropDownList ddlDaysBack;

        protected global::System.Web.UI.WebControls.Label lblSelectDUS;

        protected global::System.Web.UI.WebControls.DropDownList wddDusList;

        protected global::System.Web.UI.WebControls.Label lblDCSWarningMessage;

        protected global::System.Web.UI.WebControls.Literal ltLogging;

        protected global::System.Web.UI.WebControls.DropDownList ddlLogging;

        protected global::System.Web.UI.WebControls.Label ChunkSizeLabel;

        protected global::System.Web.UI.WebControls.DropDownList ddlChunkSize;

        protected global::System.Web.UI.WebControls.Label ServerGroupLabel;

        protected global::System.Web.UI.WebControls.DropDownList ddlServerGroup;

        protected global::System.Web.UI.WebControls.Label RunInProgressAfterBackupLabel;

        protected global::System.Web.UI.WebControls.DropDownList ddlRunInProgressAfterBackup;
    }
}
