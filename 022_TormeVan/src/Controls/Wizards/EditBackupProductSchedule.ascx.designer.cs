namespace TormeVan.Controls.Wizards
{
    public partial class EditBackupProductSchedule
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SchedulesActions;

        protected global::System.Web.UI.WebControls.Panel SchedulesContainer;

        protected global::System.Web.UI.WebControls.Label lblAdvancedProperties;
    }
}
