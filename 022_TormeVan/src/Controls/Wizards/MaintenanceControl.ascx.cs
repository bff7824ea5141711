/*
 * Edits the server's pruning settings and a maintenance timeout in one wizard step, with each
 * MaintenanceItemEditor holding one retention value and its enabled flag. Settings are read from
 * the wizard data container, or from the server on first use. On the first activation they are
 * loaded into the editors, and on later activations they are copied back. A "DataChanged" flag in
 * the container records whether that copy changed anything. After the wizard saves, the timeout is
 * always written back as a config parameter, but the settings are sent to the server only when the
 * flag is set.
 */
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Xml;

namespace TormeVan.Controls.Wizards
{
    public partial class MaintenanceControl : SelrifenBaseWizardStepPageControl
    {
        protected PruneSettings _settings;

        /// <summary>
        /// Passed to the schedule edit action in lnEditSchedule_Click; this control never reads it.
        /// </summary>
        protected Dictionary<string, object> _scheduleBuffer = new Dictionary<string, object>();

        private const string MaintainenceTimeoutParamName = "MaintenanceMinutesBeforeTimeout";
        private const int DefaultMaintainenceTimeout = 300;

        public PruneSettings Settings
        {
            get
            {
                // The PruneSettings object is cached per request in _settings and per wizard in
                // the container under viewName. The server is called only when both are empty, and
                // its result is stored so later requests reuse the same edited object.
                if (_settings == null)
                {
                    _settings = WizardReference.GetDataFromDataContainer(viewName) as PruneSettings;
                    if (_settings == null)
                    {
                        _settings = ClientExecutorHolder.Holder.Client.GetPruningSettings();
                        WizardReference.SetDataToDataContainer(viewName, _settings);
                    }
                }

                return _settings;
            }
        }

        protected bool DataChanged
        {
            get
            {
                // The flag lives in the wizard container rather than a field, so it survives
                // across requests; a missing entry means false.
                var result = WizardReference.GetDataFromDataContainer("DataChanged");
                if (result == null)
                    return false;
                else
                    return (bool)result;
            }

            set
            {
                WizardReference.SetDataToDataContainer("DataChanged", value as object);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Both handlers are attached on every init because event subscriptions are not kept
            // between requests.
            txtTimeout.TextChanged += txtTimeout_TextChanged;

            ((WizardFX)WizardReference).RunActionAfterSaving += OnRunActionAfterSaving;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The timeout is read from the server only once per wizard. An empty config value
            // falls back to 300 minutes. Convert.ToInt32 throws if the stored config text is not a
            // number.
            if (WizardReference.GetDataFromDataContainer(MaintainenceTimeoutParamName) == null)
            {
                string time = ClientExecutorHolder.Holder.Client.GetConfigParam(MaintainenceTimeoutParamName, false);
                txtTimeout.Text = string.IsNullOrEmpty(time) ? DefaultMaintainenceTimeout.ToString() : time;
                WizardReference.SetDataToDataContainer(MaintainenceTimeoutParamName, Convert.ToInt32(txtTimeout.Text));
            }
        }

        private void txtTimeout_TextChanged(object sender, EventArgs e)
        {
            int minutes;
            // Text that does not parse leaves the previous stored minutes in place.
            if (int.TryParse(txtTimeout.Text, out minutes))
            {
                WizardReference.SetDataToDataContainer(MaintainenceTimeoutParamName, minutes);
            }
        }

        private void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // This cast assumes Page_Load or SaveToSettings has already stored an int under this
            // key.
            int timeout = (int)WizardReference.GetDataFromDataContainer(MaintainenceTimeoutParamName);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam(MaintainenceTimeoutParamName, timeout.ToString(), false);
            // The timeout is saved even when no pruning setting changed; only the settings save
            // and view refresh depend on DataChanged.
            if (!DataChanged)
                return;

            SaveMaintenanceSettings();
            WizardFX.RefreshView(this);
        }

        private void SaveMaintenanceSettings()
        {
            if (Settings == null)
                return;
            ClientExecutorHolder.Holder.Client.SetPruningSettings(Settings);
        }

        protected override void OnStepActivated()
        {
            if (Settings != null)
            {
                if (Settings.PruningSchedule != null)
                {
                    lbMaintenanceSchedule.Text = Settings.PruningSchedule.Description;
                }
                // The first activation fills the editors from Settings. Every later activation
                // does the reverse and copies the editors into Settings, so edits made on the page
                // are kept in the container object.
                if (IsFirstActivation)
                    LoadFromSettings();
                else
                    SaveToSettings();
            }
        }

        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();
            // The settings are put under a second key, "MaintenanceSettings", only when something
            // changed.
            if (!DataChanged)
                return;
            
            WizardReference.SetDataToDataContainer("MaintenanceSettings", _settings);

        }

        public override void RestoreDataFromContainer()
        {
            base.RestoreDataFromContainer();
            // A schedule found in the session is applied to the settings once and then cleared, so
            // a later restore does not apply it again.
            ScheduleGroup sg = SessionContainer.Schedule;
            if (sg != null)
            {
                Settings.PruningSchedule = sg;
                lbMaintenanceSchedule.Text = Settings.PruningSchedule.Description;
                SessionContainer.Schedule = null;
            }
        }

        public void lnEditSchedule_Click(object sender, EventArgs e)
        {
            if (Settings != null && Settings.PruningSchedule != null)
            {
                // The edit action receives a "<Rows/>" document holding one event parameter node
                // with the schedule id and the maintenance schedule type.
                XmlDocument rowsDoc = new XmlDocument();
                rowsDoc.LoadXml("<Rows/>");

                SelrifenEventParam eventParam = new SelrifenEventParam();
                eventParam.Parameters.Add("ScheduleId", Settings.PruningSchedule.ScheduleGroupId.ToString());
                eventParam.Parameters.Add("ScheduleType", ScheduleType.MaintenanceSchedule.ToString());
                rowsDoc.FirstChild.AppendChild(eventParam.GetNode(rowsDoc));

                var currentView = UMPConfigurationManager.GetViewByName(this.viewName, UserConfig.Current.Configuration);
                if (currentView != null && currentView.Actions != null)
                {
                    foreach (Action action in currentView.Actions)
                    {
                        // Every action of the current view whose Command is "Edit" resets the
                        // active view, so a view with two such actions resets it twice.
                        if (action.Command == "Edit")
                        {
                            (this.Page as FramePage).ResetActiveView(new CommonUI.ActionStack(action, rowsDoc.FirstChild.OuterXml, this._scheduleBuffer));
                        }
                    }
                }
            }
        }

        protected void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Called directly from SaveToSettings when the serialized settings differ.
            DataChanged = true;
        }

        protected void LoadFromSettings()
        {
            LoadFromSettings(BackupDataEditor, Settings.BackupDataPurgeDays, Settings.BackupDataPurgeEnabled);
            LoadFromSettings(OccupancyDateEditor, Settings.OccupancyDataPurgeDays, Settings.OccupancyDataPurgeEnabled);
            LoadFromSettings(MediaDataEditor, Settings.MediaDataPurgeDays, Settings.MediaDataPurgeEnabled);
            LoadFromSettings(PolicyDataEditor, Settings.PolicyDataPurgeDays, Settings.PolicyDataPurgeEnabled);
            LoadFromSettings(WeeklySummariesEditor, Settings.WeeklySummariesPurgeWeeks, Settings.WeeklySummariesPurgeEnabled);
            LoadFromSettings(MonthlySummariesEditor, Settings.MonthlySummariesPurgeMonths, Settings.MonthlySummariesPurgeEnabled);
            LoadFromSettings(ServerMessagesEditor, Settings.ServerMessagesPurgeDays, Settings.ServerMessagesPurgeEnabled);

            // These two editors are loaded with Active false, and the window, row count and
            // auto-saved report editors with Active true. SaveToSettings reads back only the Data
            // of all five.
            LoadFromSettings(ActivityLogRetentionEditor, Settings.ActivityLogPurgeDays, false);
            LoadFromSettings(SnapshotRetentionEditor, Settings.SnapshotRetention, false);

            LoadFromSettings(SavedReportsEditor, Settings.RetentionDays, Settings.ReportsPruningEnabled);

            LoadFromSettings(JobLogMessagesEditor, Settings.JobLogMessagePurgeDays, Settings.JobLogMessagePurgeEnabled);
            LoadFromSettings(BackupClientsOutdatedEditor, Settings.OutdatedClientsPurgeDays, Settings.OutdatedClientsPurgeEnabled);

            LoadFromSettings(OrphanAssetsEditor, Settings.OrphanAssetPurgeDays, Settings.OrphanAssetPurgeEnabled);

            LoadFromSettings(MaintenanceWindowEditor, Settings.MaintenaceWindowHours, true);
            LoadFromSettings(MaxRowsToPrunePerTryEditor, Settings.MaxRowsToPurge, true);
            LoadFromSettings(AutoSavedReportEditor, Settings.AutoSavedReportsRetentionHours, true);
            LoadFromSettings(RequestEditor, Settings.RequestsRetentionDays, Settings.RequestsPruningEnabled);

            // The editor shows the stored minutes, or 300 when nothing is stored or the stored
            // value prints as an empty string.
            var minutes = WizardReference.GetDataFromDataContainer(MaintainenceTimeoutParamName);
            txtTimeout.Text = minutes == null ? DefaultMaintainenceTimeout.ToString() :
                                (string.IsNullOrEmpty(minutes.ToString()) ? DefaultMaintainenceTimeout.ToString() : minutes.ToString());
        }

        protected void LoadFromSettings(MaintenanceItemEditor editor, int data, bool active)
        {
            // The tooltip is built after Data is set, from the editor's current MinValue and
            // MaxValue, for example "0 - 10000".
            editor.Data = data;
            editor.Active = active;
            editor.LoadTooltip();
        }

        protected void SaveToSettings()
        {
            // The settings (the application server's PruneSettings) raise no PropertyChanged: a change is found by
            // comparing them before and after the copies.
            var settingsBefore = Newtonsoft.Json.JsonConvert.SerializeObject(Settings);

            // Each Data read clamps the editor value to its range, so an out-of-range entry is
            // saved clamped. For example, 12000 in an editor with maximum 10000 is stored as 10000
            // in the settings.
            Settings.BackupDataPurgeDays = BackupDataEditor.Data;
            Settings.BackupDataPurgeEnabled = BackupDataEditor.Active;

            Settings.OccupancyDataPurgeDays = OccupancyDateEditor.Data;
            Settings.OccupancyDataPurgeEnabled = OccupancyDateEditor.Active;

            Settings.MediaDataPurgeDays = MediaDataEditor.Data;
            Settings.MediaDataPurgeEnabled = MediaDataEditor.Active;

            Settings.PolicyDataPurgeDays = PolicyDataEditor.Data;
            Settings.PolicyDataPurgeEnabled = PolicyDataEditor.Active;

            Settings.WeeklySummariesPurgeWeeks = WeeklySummariesEditor.Data;
            Settings.WeeklySummariesPurgeEnabled = WeeklySummariesEditor.Active;

            Settings.MonthlySummariesPurgeMonths = MonthlySummariesEditor.Data;
            Settings.MonthlySummariesPurgeEnabled = MonthlySummariesEditor.Active;

            Settings.ServerMessagesPurgeDays = ServerMessagesEditor.Data;
            Settings.ServerMessagesPurgeEnabled = ServerMessagesEditor.Active;

            Settings.ActivityLogPurgeDays = ActivityLogRetentionEditor.Data;
            Settings.SnapshotRetention = SnapshotRetentionEditor.Data;

            Settings.RetentionDays = SavedReportsEditor.Data;
            Settings.ReportsPruningEnabled = SavedReportsEditor.Active;

            Settings.OutdatedClientsPurgeEnabled = BackupClientsOutdatedEditor.Active;
            Settings.OutdatedClientsPurgeDays = BackupClientsOutdatedEditor.Data;

            Settings.JobLogMessagePurgeEnabled = JobLogMessagesEditor.Active;
            Settings.JobLogMessagePurgeDays = JobLogMessagesEditor.Data;

            Settings.OrphanAssetPurgeEnabled = OrphanAssetsEditor.Active;
            Settings.OrphanAssetPurgeDays = OrphanAssetsEditor.Data;

            Settings.RequestsPruningEnabled = RequestEditor.Active;
            Settings.RequestsRetentionDays = RequestEditor.Data;

            Settings.MaintenaceWindowHours = MaintenanceWindowEditor.Data;
            Settings.MaxRowsToPurge = MaxRowsToPrunePerTryEditor.Data;

            Settings.AutoSavedReportsRetentionHours = AutoSavedReportEditor.Data;
            if (Newtonsoft.Json.JsonConvert.SerializeObject(Settings) != settingsBefore)
                Settings_PropertyChanged(Settings, new PropertyChangedEventArgs(null));

            int minutes;
            // An unparseable timeout is stored as the default 300 instead of keeping the last
            // valid value.
            if (!int.TryParse(txtTimeout.Text, out minutes))
                minutes = DefaultMaintainenceTimeout;

            WizardReference.SetDataToDataContainer(MaintainenceTimeoutParamName, minutes);
        }

    }

}
