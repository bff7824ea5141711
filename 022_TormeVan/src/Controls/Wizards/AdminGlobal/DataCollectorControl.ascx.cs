/*
 * A wizard step control that shows one data collector's settings and tracing flags, and on save
 * writes the edited values back into objects held in the wizard's shared data container.
 * OnPreRender fills the controls from Settings, and reads each tracing flag from the container's
 * per-collector dictionary, or from host configuration when the container has no entry for that
 * collector. SaveUpdatedDataCollectorSettings rebuilds a settings object and a flags object from
 * Request.Form, then merges both into the container by collector id. ControlWizardReference must
 * be assigned before either path runs, since both read the container through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;

using log4net;
using TormeVan.Common;
using TormeVan.CommonUI;
using TormeVan.PelroRix;
using TormeVan.Base;

namespace TormeVan.Controls.Wizards.AdminGlobal
{
    public partial class DataCollectorControl : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// The only reference to the hosting wizard, assigned through the write-only
        /// ControlWizardReference. It is read for the "DataCollectorSettingsListKey" and
        /// "DataCollectorLoggingParamsKey" container entries.
        /// </summary>
        private TormeVan.Base.SelrifenBaseWizardControl controlWizardReference { get; set; }
        /// <summary>
        /// Command type names in a fixed order. getDataCollectorSettingsFromRequest uses the index
        /// into this array to build its list, and each name must match the CommandType.Name strings
        /// that OnPreRender and setDataCollectorField look up with Single.
        /// </summary>
        private string[] CONCURRENCY_SETTINGS_TYPE = { "BackupActivity", "InProgressJobs", "MediaInventory", "DisasterRecovery", "MediaActivity", "PolicyUpdate", "BeReportGen", "CustomUpdate", "Storage" };
        /// <summary>
        /// Must equal the length of CONCURRENCY_SETTINGS_TYPE, which is nine, because
        /// getDataCollectorSettingsFromRequest indexes that array with this bound.
        /// </summary>
        private const int NUMBER_OF_CONCURRENCY_TYPES = 9;

        /// <summary>
        /// These seven strings serve two purposes: they are the parameter names passed to
        /// GetConfigParamForHost, and they are the keys of each collector's inner dictionary in the
        /// container's logging entry.
        /// </summary>
        private const string TraceApplyRules = "TraceBrRuleEnabled";
        private const string TraceClientIgnoreUpdate = "TraceBrCiuEnabled";
        private const string TraceDusEnabled = "TraceBrDusEnabled";
        private const string TraceLevelExtInfo = "TraceLevelExtInfo";
        private const string TracePruneEnabled = "TraceBrPruneEnabled";
        private const string TraceReportGen = "TraceBrHtmGenEnabled";
        private const string TraceSlaCompliance = "TraceBrSlaccEnabled";

        /// <summary>
        /// Write-only. The hosting wizard must set it before this control renders a collector with
        /// a nonzero id or saves, because the field is dereferenced without a null check.
        /// </summary>
        public TormeVan.Base.SelrifenBaseWizardControl ControlWizardReference
        {
            set
            {
                this.controlWizardReference = value;
            }
        }

        /// <summary>
        /// The collector to display. When it is null, OnPreRender shows only the "no settings"
        /// message and skips every other control.
        /// </summary>
        public DataCollectorSettings Settings { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // With AutoPostBack off, editing these inputs does not post the page back. Their
            // values are read only when SaveUpdatedDataCollectorSettings parses Request.Form.
            this.chkEnabled.AutoPostBack = false;
            this.chkDecommission.AutoPostBack = false;
            this.txtCacheLocation.AutoPostBack = false;
            this.txtDataCollectorLogPath.AutoPostBack = false;
            this.txtMaxConcurrency.AutoPostBack = false;
        }

        /// <summary>
        /// The controls are refilled from Settings on every render. Any text or checked state
        /// posted in the same request is therefore replaced by what Settings holds at prerender
        /// time.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (this.Settings == null)
            {
                this.txtNoSettings.Text = "There are no settings available for this data collector.";
                return;
            }

            string mStatus = this.Settings.Master ? "(Master)" : "";
            string dStatus = this.Settings.Enabled ? "" : "(Disabled)";

            // Master takes precedence over Disabled. A disabled master shows "(Master)", a
            // disabled non-master shows "(Disabled)", and an enabled non-master shows the name
            // followed by a single trailing space.
            string status = string.IsNullOrEmpty(mStatus) ? dStatus : mStatus ;
            this.lblHostName.Text = this.Settings.CollectorName + " " + status;

            this.hdnDataCollectorId.Value = this.Settings.DataCollectorId.ToString();
            this.chkEnabled.Checked = this.Settings.Enabled;
            // Decommissioning can be changed only while the collector is disabled.
            this.chkDecommission.Enabled = !this.Settings.Enabled;
            this.chkDecommission.Checked = this.Settings.Decommissioned;
            // A master's Enabled box is disabled. A disabled checkbox is not submitted with the
            // form, which is why UpdateDataCollectorSettings leaves Enabled unchanged for a
            // master.
            this.chkEnabled.Enabled = !(this.Settings.Master);
            this.txtCacheLocation.Text = this.Settings.SnapshotLocation;
            this.txtDataCollectorLogPath.Text = this.Settings.LogLocation;

            this.txtMaxConcurrency.Text = this.Settings.MaxConcurrentProcessesPerDcs.ToString();
            // An empty list leaves the nine concurrency boxes unfilled. Otherwise each of the nine
            // names must occur exactly once, or Single throws InvalidOperationException.
            if (this.Settings.CommandConcurrencySetting.Count > 0)
            {
                this.txtBackupJobConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BackupActivity").ConcurrentRequests.ToString();
                this.txtInProgressJobsConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "InProgressJobs").ConcurrentRequests.ToString();
                this.txtMediaInventoryConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaInventory").ConcurrentRequests.ToString();
                this.txtDisasterRecoveryConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "DisasterRecovery").ConcurrentRequests.ToString();
                this.txtMediaActivityConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaActivity").ConcurrentRequests.ToString();
                this.txtPolicyUpdateConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "PolicyUpdate").ConcurrentRequests.ToString();
                this.txtBeReportGenConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BeReportGen").ConcurrentRequests.ToString();
                this.txtXdmUpdateConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "CustomUpdate").ConcurrentRequests.ToString();
                this.txtStorageConcurrency.Text = this.Settings.CommandConcurrencySetting.Single(s => s.CommandType.Name == "Storage").ConcurrentRequests.ToString();
            }

            // Without the XDM module licence, the box is not rendered, so it posts nothing. In
            // that case the parsed CustomUpdate value stays at the -1 set in
            // getDataCollectorSettingsFromRequest.
            txtXdmUpdateConcurrency.Visible = CommonUI.ModuleLicenseUtil.XdmModuleEnabled;
            lblXdmConcurrency.Visible = CommonUI.ModuleLicenseUtil.XdmModuleEnabled;

            // Six of the tracing rows are shown only for the master. chkLogDUSRow is not toggled
            // here, so the DUS flag keeps its markup visibility for every collector.
            this.chkApplyRulesRow.Visible = this.Settings.Master ? true : false;
            this.chkClientIgnoreUpdateRow.Visible = this.Settings.Master ? true : false;
            this.chkLogExtInfoRow.Visible = this.Settings.Master ? true : false;
            this.chkPruneRow.Visible = this.Settings.Master ? true : false;
            this.chkReportGenRow.Visible = this.Settings.Master ? true : false;
            this.chkSlaCompRow.Visible = this.Settings.Master ? true : false;

            // Each flag comes from GetLoggingParamValue. Values already saved in the container
            // during this wizard session take precedence over the host configuration.
            this.chkLogDUS.Checked = this.GetLoggingParamValue(TraceDusEnabled);
            this.chkApplyRules.Checked = this.GetLoggingParamValue(TraceApplyRules);
            this.chkClientIgnoreUpdate.Checked = this.GetLoggingParamValue(TraceClientIgnoreUpdate);
            this.chkLogExtInfo.Checked = this.GetLoggingParamValue(TraceLevelExtInfo);
            this.chkPrune.Checked = this.GetLoggingParamValue(TracePruneEnabled);
            this.chkReportGen.Checked = this.GetLoggingParamValue(TraceReportGen);
            this.chkSlaComp.Checked = this.GetLoggingParamValue(TraceSlaCompliance);

            var isMediaCollectionDeprecated = this.IsMediaCollectionDeprecated();
            // When media collection is deprecated, the MediaActivity box is hidden and posts
            // nothing. The parsed MediaActivity setting then keeps the value it was given when the
            // new CommandConcurrencySetting was created.
            this.lblMediaConcurrency.Visible = this.txtMediaActivityConcurrency.Visible = !isMediaCollectionDeprecated;

            // Registers calls to the client-side click handlers for both checkboxes under two
            // distinct keys. The final true argument makes the script manager wrap each call in
            // script tags.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "chkEnabledChange", "Selrifen.Wizard.DataCollectorSettings.chkEnabledOnClick();", true);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "chkDecommissionChange", "Selrifen.Wizard.DataCollectorSettings.chkDecommissionOnClick();", true);
        }

        /// <summary>
        /// Returns true unless the host parameter "EnableMediaActivity" equals "true", ignoring
        /// case. For example, "TRUE" gives false, while "yes", an empty string or null gives true.
        /// </summary>
        private bool IsMediaCollectionDeprecated()
        {
            bool isMediaCollectionDeprecated = true;

            string enableMediaActivity = ClientExecutorHolder.Holder.Client.GetConfigParamForHost("EnableMediaActivity", false, Settings.DataCollectorId);

            if (!string.IsNullOrEmpty(enableMediaActivity) && String.Compare(enableMediaActivity, "true", true) == 0)
            {
                isMediaCollectionDeprecated = false;
            }

            return isMediaCollectionDeprecated;
        }

        /// <summary>
        /// Settings are parsed and merged before the logging flags, and both steps use the id
        /// parsed from the hidden field. A non-integer max concurrency makes the parse throw before
        /// either container entry is touched.
        /// </summary>
        public void SaveUpdatedDataCollectorSettings()
        {
            var updatedDataCollectorSettings = this.getDataCollectorSettingsFromRequest();
            this.UpdateDataCollectorSettings(updatedDataCollectorSettings);

            var updatedDataCollectorLoggingParams = this.getDataCollectorLoggingParameterFromRequest();
            this.UpdateDataCollectorLoggingParams(updatedDataCollectorSettings, updatedDataCollectorLoggingParams);
        }

        /// <summary>
        /// An id of 0, which means the hidden field was absent or unparsable, leaves the container
        /// unchanged and returns null. Otherwise the call adds an inner dictionary if this id has
        /// none, then overwrites all seven keys. The dictionary is the one held in the container,
        /// so it is changed in place and GetLoggingParamValue sees the new values on the next
        /// render.
        /// </summary>
        private Dictionary<int, Dictionary<string, bool>> UpdateDataCollectorLoggingParams(DataCollectorSettings dataCollectorToUpdate, DataCollectorLoggingParams dataCollectorLoggingParamsToUpdate)
        {
            if (dataCollectorToUpdate.DataCollectorId == 0)
            {
                return null;
            }

            var allLoggingParams = (Dictionary<int, Dictionary<string, bool>>)this.controlWizardReference.GetDataFromDataContainer("DataCollectorLoggingParamsKey");
            if (!allLoggingParams.ContainsKey(dataCollectorToUpdate.DataCollectorId))
            {
                // Capacity 8 is enough for the seven trace keys written below.
                allLoggingParams.Add(dataCollectorToUpdate.DataCollectorId, new Dictionary<string, bool>(8));
            }

            // All seven keys are always written together, so GetLoggingParamValue's direct
            // indexing never finds an inner dictionary that lacks a key.
            allLoggingParams[dataCollectorToUpdate.DataCollectorId][TraceApplyRules] = dataCollectorLoggingParamsToUpdate.TraceApplyRules;
            allLoggingParams[dataCollectorToUpdate.DataCollectorId][TraceClientIgnoreUpdate] = dataCollectorLoggingParamsToUpdate.TraceClientIgnoreUpdate;
            allLoggingParams[dataCollectorToUpdate.DataCollectorId][TraceDusEnabled] = dataCollectorLoggingParamsToUpdate.TraceDusEnabled;
            allLoggingParams[dataCollectorToUpdate.DataCollectorId][TraceLevelExtInfo] = dataCollectorLoggingParamsToUpdate.TraceLevelExtInfo;
            allLoggingParams[dataCollectorToUpdate.DataCollectorId][TracePruneEnabled] = dataCollectorLoggingParamsToUpdate.TracePruneEnabled;
            allLoggingParams[dataCollectorToUpdate.DataCollectorId][TraceReportGen] = dataCollectorLoggingParamsToUpdate.TraceReportGen;
            allLoggingParams[dataCollectorToUpdate.DataCollectorId][TraceSlaCompliance] = dataCollectorLoggingParamsToUpdate.TraceSlaCompliance;

            return allLoggingParams;
        }

        /// <summary>
        /// Copies the edited fields onto the matching object in the container's list, in place. If
        /// no entry has that id, nothing is changed and null is returned. If two entries share the
        /// id, Single throws.
        /// </summary>
        private DataCollectorSettings UpdateDataCollectorSettings(DataCollectorSettings dataCollectorToUpdate)
        {
            var allDataCollectors = (List<DataCollectorSettings>)this.controlWizardReference.GetDataFromDataContainer("DataCollectorSettingsListKey");
            if (!allDataCollectors.Any(dc => dc.DataCollectorId == dataCollectorToUpdate.DataCollectorId))
                return null;

            DataCollectorSettings retVal = allDataCollectors.Single(dc => dc.DataCollectorId == dataCollectorToUpdate.DataCollectorId);

            retVal.LogLocation = dataCollectorToUpdate.LogLocation;
            retVal.SnapshotLocation = dataCollectorToUpdate.SnapshotLocation;
            // A master's Enabled box is disabled and therefore not posted, so the parsed value
            // would always be false. Skipping the assignment keeps a master enabled.
            if (!retVal.Master)
                retVal.Enabled = dataCollectorToUpdate.Enabled;
            retVal.Decommissioned = dataCollectorToUpdate.Decommissioned;
            retVal.MaxConcurrentProcessesPerDcs = dataCollectorToUpdate.MaxConcurrentProcessesPerDcs;

            // Unless the stored array is empty, both arrays must hold exactly one entry per name
            // in CONCURRENCY_SETTINGS_TYPE; otherwise Single throws.
            if (retVal.CommandConcurrencySetting.Count > 0)
            foreach (var concSettingType in CONCURRENCY_SETTINGS_TYPE)
            {
                retVal.CommandConcurrencySetting.Single(s => s.CommandType.Name == concSettingType).ConcurrentRequests
                    = dataCollectorToUpdate.CommandConcurrencySetting.Single(s => s.CommandType.Name == concSettingType).ConcurrentRequests;
            }

            return retVal;
        }

        /// <summary>
        /// Returns false for a collector with id 0, without reading the container or the
        /// configuration.
        /// </summary>
        private bool GetLoggingParamValue(string paramName)
        {
            if (this.Settings.DataCollectorId == 0)
            {
                return false;
            }
                
            Dictionary<int, Dictionary<string, bool>> allLoggingParams = (Dictionary<int, Dictionary<string, bool>>)this.controlWizardReference.GetDataFromDataContainer("DataCollectorLoggingParamsKey");
            if(allLoggingParams != null && allLoggingParams.ContainsKey(this.Settings.DataCollectorId))
            {
                // Any inner dictionary here was filled by UpdateDataCollectorLoggingParams, which
                // writes all seven keys, so this lookup finds every trace name.
                return allLoggingParams[this.Settings.DataCollectorId][paramName];
            }
            else
            {
                // The comparison ignores case, so "true" and "True" both give true. A null or
                // empty config value compares unequal, which gives false.
                return String.Compare(ClientExecutorHolder.Holder.Client.GetConfigParamForHost(paramName, false, this.Settings.DataCollectorId), "TRUE", true) == 0;
            }
        }
        /// <summary>
        /// Builds the tracing flags from the posted form. ASP.NET prefixes posted names with the
        /// naming-container path, so a key matches when it contains a field name rather than equals
        /// it. Unchecked boxes are not posted, so their flags keep the value that new
        /// DataCollectorLoggingParams gives them.
        /// </summary>
        private DataCollectorLoggingParams getDataCollectorLoggingParameterFromRequest()
        {
            var dataCollector = new DataCollectorLoggingParams();

            var fieldNames = this.getFieldNamesForLoggingParameters();
            var allKeys = this.Request.Form;
            foreach (string currKey in allKeys.AllKeys)
            {
                // The posted form collection can contain a null key, for example from a value sent
                // without a name, so null keys are skipped.
                if (currKey != null)
                {
                    string fieldValue = allKeys[currKey];

                    foreach (string fieldName in fieldNames)
                    {
                        if (currKey.Contains(fieldName))
                        {
                            this.setDataCollectorLoggingParameterField(dataCollector, fieldName, fieldValue);
                        }
                    }
                }
            }

            return dataCollector;
        }

        /// <summary>
        /// Starts with nine concurrency entries named in CONCURRENCY_SETTINGS_TYPE order, so the
        /// Single lookups in setDataCollectorField always find exactly one match. Form values then
        /// overwrite the defaults. Fields that are not posted, such as hidden or disabled inputs,
        /// keep them.
        /// </summary>
        private DataCollectorSettings getDataCollectorSettingsFromRequest()
        {
            var dataCollector = new DataCollectorSettings();
            // The list is created with nine null slots so that the loop below can assign to each
            // index directly.
            dataCollector.CommandConcurrencySetting = new List<Entities.CommandConcurrencySetting>(new CommandConcurrencySetting[NUMBER_OF_CONCURRENCY_TYPES]);
            for (int i = 0; i < NUMBER_OF_CONCURRENCY_TYPES; i++)
            {
                CommandConcurrencySetting newSetting = new CommandConcurrencySetting();
                newSetting.CommandType = new global::Entities.CommandType();
                newSetting.CommandType.Name = CONCURRENCY_SETTINGS_TYPE[i];
                if (newSetting.CommandType.Name == "CustomUpdate")
                {
                    // CustomUpdate defaults to -1 rather than to the new setting's own value. The
                    // same -1 is used when its box posts text that does not parse.
                    newSetting.ConcurrentRequests = -1;
                }
                dataCollector.CommandConcurrencySetting[i] = newSetting;
            }

            var fieldNames = this.getFieldNames();
            var allKeys = this.Request.Form;
            foreach (string currKey in allKeys.AllKeys)
            {
                if (currKey != null)
                {
                    string fieldValue = allKeys[currKey];

                    foreach (string fieldName in fieldNames)
                    {
                        if (currKey.Contains(fieldName))
                        {
                            this.setDataCollectorField(dataCollector, fieldName, fieldValue);
                        }
                    }
                }
            }

            return dataCollector;
        }

        /// <summary>
        /// Substrings looked for in posted keys. None of these names occurs inside another, so each
        /// posted key triggers at most one setter.
        /// </summary>
        private List<string> getFieldNames()
        {
            var fieldNames = new List<string>()
            {
                "hdnDataCollectorId",
                "chkMaster", 
                "chkDecommission",
                "chkEnabled",
                "txtCacheLocation",
                "txtDataCollectorLogPath",    
                "txtBackupJobConcurrency",
                "txtInProgressJobsConcurrency",
                "txtMediaInventoryConcurrency",
                "txtDisasterRecoveryConcurrency",
                "txtMediaActivityConcurrency",
                "txtPolicyUpdateConcurrency",
                "txtBeReportGenConcurrency",
                "txtXdmUpdateConcurrency",
                "txtStorageConcurrency",
                "txtMaxConcurrency",
            };
            return fieldNames;
        }

        private List<string> getFieldNamesForLoggingParameters()
        {
            var fieldNames = new List<string>()
            {
                "chkLogDUS",
                "chkPrune",
                "chkReportGen",
                "chkSlaComp",
                "chkApplyRules",
                "chkClientIgnoreUpdate",
                "chkLogExtInfo",
            };
            return fieldNames;
        }

        /// <summary>
        /// Applies one posted value. A checkbox counts as true only when its posted value is
        /// exactly "on". Concurrency text that fails int.TryParse becomes 0, except CustomUpdate,
        /// which becomes -1. For example, "abc" in the backup box gives BackupActivity 0, and "" in
        /// the XDM box gives CustomUpdate -1.
        /// </summary>
        private void setDataCollectorField(DataCollectorSettings dataCollector, string field, string value)
        {
            int intValue;
            switch (field)
            {
                case "hdnDataCollectorId":
                    // An unparsable or non-integer id becomes 0, which makes
                    // UpdateDataCollectorLoggingParams return without changing anything.
                    if (int.TryParse(value, out intValue))
                        dataCollector.DataCollectorId = intValue;
                    else
                        dataCollector.DataCollectorId = 0;
                    break;
                case "chkMaster":
                    dataCollector.Master = ("on" == value);
                    break;
                case "chkEnabled":
                    dataCollector.Enabled = ("on" == value);
                    break;
                case "chkDecommission":
                    dataCollector.Decommissioned = ("on" == value);
                    break;
                case "txtCacheLocation":
                    dataCollector.SnapshotLocation = value;
                    break;
                case "txtDataCollectorLogPath":
                    dataCollector.LogLocation = value;
                    break;
                case "txtBackupJobConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BackupActivity").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BackupActivity").ConcurrentRequests = 0;
                    break;
                case "txtInProgressJobsConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "InProgressJobs").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "InProgressJobs").ConcurrentRequests = 0;
                    break;
                case "txtMediaInventoryConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaInventory").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaInventory").ConcurrentRequests = 0;
                    break;
                case "txtDisasterRecoveryConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "DisasterRecovery").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "DisasterRecovery").ConcurrentRequests = 0;
                    break;
                case "txtMediaActivityConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaActivity").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaActivity").ConcurrentRequests = 0;
                    break;
                case "txtPolicyUpdateConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "PolicyUpdate").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "PolicyUpdate").ConcurrentRequests = 0;
                    break;
                case "txtBeReportGenConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BeReportGen").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BeReportGen").ConcurrentRequests = 0;
                    break;
                case "txtXdmUpdateConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "CustomUpdate").ConcurrentRequests = intValue;
                    else
                    {
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "CustomUpdate").ConcurrentRequests = -1;
                    }
                    break;
                case "txtStorageConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "Storage").ConcurrentRequests = intValue;
                    else
                        dataCollector.CommandConcurrencySetting.Single(s => s.CommandType.Name == "Storage").ConcurrentRequests = 0;
                    break;
                case "txtMaxConcurrency":
                    if (int.TryParse(value, out intValue))
                        dataCollector.MaxConcurrentProcessesPerDcs = intValue;
                    else 
                    {
                        // The exception leaves getDataCollectorSettingsFromRequest and
                        // SaveUpdatedDataCollectorSettings, so neither container entry is updated.
                        // The -1 assigned just before it is lost with the discarded object.
                        dataCollector.MaxConcurrentProcessesPerDcs = -1;
                        throw new ArgumentException("Invalid value for Max Concurrency Per DCS -- will not commit DCS settings");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets one tracing flag. A flag becomes true only when its checkbox posts "on", and keys
        /// that do not match a known field name change nothing.
        /// </summary>
        private void setDataCollectorLoggingParameterField(DataCollectorLoggingParams dataCollectorLoggingParameters, string field, string value)
        {
            switch (field)
            {
                case "chkLogDUS":
                    dataCollectorLoggingParameters.TraceDusEnabled = ("on" == value);
                    break;
                case "chkPrune":
                    dataCollectorLoggingParameters.TracePruneEnabled = ("on" == value);
                    break;
                case "chkReportGen":
                    dataCollectorLoggingParameters.TraceReportGen = ("on" == value);
                    break;
                case "chkSlaComp":
                    dataCollectorLoggingParameters.TraceSlaCompliance = ("on" == value);
                    break;
                case "chkApplyRules":
                    dataCollectorLoggingParameters.TraceApplyRules = ("on" == value);
                    break;
                case "chkClientIgnoreUpdate":
                    dataCollectorLoggingParameters.TraceClientIgnoreUpdate = ("on" == value);
                    break;
                case "chkLogExtInfo":
                    dataCollectorLoggingParameters.TraceLevelExtInfo = ("on" == value);
                    break;
                default:
                    break;
            }
        }
    }
}
