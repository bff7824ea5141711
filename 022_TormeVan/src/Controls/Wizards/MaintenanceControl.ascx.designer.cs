namespace TormeVan.Controls.Wizards {
    
    
    public partial class MaintenanceControl {
        
        /// <summary>
        /// lbUpdatesTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbUpdatesTitle;
        
        /// <summary>
        /// BackupDataEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor BackupDataEditor;
        
        /// <summary>
        /// OccupancyDateEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor OccupancyDateEditor;
        
        /// <summary>
        /// MediaDataEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor MediaDataEditor;
        
        /// <summary>
        /// PolicyDataEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor PolicyDataEditor;
        
        /// <summary>
        /// WeeklySummariesEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor WeeklySummariesEditor;
        
        /// <summary>
        /// MonthlySummariesEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor MonthlySummariesEditor;
        
        /// <summary>
        /// ServerMessagesEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor ServerMessagesEditor;
        
        /// <summary>
        /// JobLogMessagesEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor JobLogMessagesEditor;
        
        /// <summary>
        /// lbLogTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbLogTitle;
        
        /// <summary>
        /// ActivityLogRetentionEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor ActivityLogRetentionEditor;
        
        /// <summary>
        /// lbClientsTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbClientsTitle;
        
        /// <summary>
        /// BackupClientsOutdatedEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor BackupClientsOutdatedEditor;
        
        /// <summary>
        /// lblOrphanAssets control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblOrphanAssets;
        
        /// <summary>
        /// OrphanAssetsEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor OrphanAssetsEditor;
        
        /// <summary>
        /// lbSnapshotRetention control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbSnapshotRetention;
        
        /// <summary>
        /// SnapshotRetentionEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor SnapshotRetentionEditor;
        
        /// <summary>
        /// lblAutoSavedReportTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblAutoSavedReportTitle;
        
        /// <summary>
        /// AutoSavedReportEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor AutoSavedReportEditor;
        
        /// <summary>
        /// lbSavedReportTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbSavedReportTitle;
        
        /// <summary>
        /// SavedReportsEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor SavedReportsEditor;
        
        /// <summary>
        /// lbRequestTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbRequestTitle;
        
        /// <summary>
        /// RequestEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor RequestEditor;
        
        /// <summary>
        /// Label1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label1;
        
        /// <summary>
        /// MaintenanceWindowEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor MaintenanceWindowEditor;
        
        /// <summary>
        /// Label3 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label3;
        
        /// <summary>
        /// MaxRowsToPrunePerTryEditor control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Controls.Wizards.MaintenanceItemEditor MaxRowsToPrunePerTryEditor;
        
        /// <summary>
        /// lbMaintenanceScheduleTitle control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbMaintenanceScheduleTitle;
        
        /// <summary>
        /// lbMaintenanceSchedule control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbMaintenanceSchedule;
        
        /// <summary>
        /// lnEditSchedule control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton lnEditSchedule;
        
        /// <summary>
        /// txtTimeout control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::TormeVan.Common.SpinEditControl txtTimeout;
    }
}
