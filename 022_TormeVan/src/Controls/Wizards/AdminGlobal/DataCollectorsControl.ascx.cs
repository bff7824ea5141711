using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using TormeVan.Base;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.AdminGlobal
{
    /// <summary>
    /// Wizard step over the data collectors: the one chosen in the list is edited in a DataCollectorControl, which
    /// keeps what was posted for it in the wizard's container (the collectors under DataCollectorSettingsListKey,
    /// their trace switches under DataCollectorLoggingParamsKey); Finish saves the collectors edited, their settings
    /// (SetDataCollectorZParams) and trace switches (each a config param of the collector's host).
    /// </summary>
    public partial class DataCollectorsControl : SelrifenBaseWizardStepPageControl
    {
        private const string DataCollectorSettingsListKey = "DataCollectorSettingsListKey";
        private const string DataCollectorLoggingParamsKey = "DataCollectorLoggingParamsKey";

        protected Label lblDataCollectors;
        protected DropDownList ddlDataCollectors;
        protected PlaceHolder phDataCollector;

        private DataCollectorControl _editor;

        private List<global::Entities.DataCollectorSettings> DataCollectors
        {
            get { return (List<global::Entities.DataCollectorSettings>)WizardReference.GetDataFromDataContainer(DataCollectorSettingsListKey); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            ((WizardFX)WizardReference).RunActionAfterSaving += OnRunActionAfterSaving;

            if (DataCollectors == null)
            {
                WizardReference.SetDataToDataContainer(DataCollectorSettingsListKey, ClientExecutorHolder.Holder.Client.GetDataCollectorZParams().ToList());
                WizardReference.SetDataToDataContainer(DataCollectorLoggingParamsKey, new Dictionary<int, Dictionary<string, bool>>());
            }
            ddlDataCollectors.DataSource = DataCollectors;
            ddlDataCollectors.DataTextField = "CollectorName";
            ddlDataCollectors.DataValueField = "DataCollectorId";
            ddlDataCollectors.DataBind();

            _editor = (DataCollectorControl)LoadControl("~/Controls/Wizards/AdminGlobal/DataCollectorControl.ascx");
            _editor.ID = "DataCollector";
            _editor.ControlWizardReference = WizardReference;
            phDataCollector.Controls.Add(_editor);
        }

        /// <summary>
        /// The collector the form showed keeps what was posted for it before the one chosen is shown.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            int shown;
            if (IsPostBack && int.TryParse(Request.Form[_editor.UniqueID + "$hdnDataCollectorId"], out shown) && shown != 0)
            {
                _editor.SaveUpdatedDataCollectorSettings();
            }

            int chosen;
            int.TryParse(ddlDataCollectors.SelectedValue, out chosen);
            _editor.Settings = DataCollectors.FirstOrDefault(dc => dc.DataCollectorId == chosen);
        }

        private void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            var loggingParams = (Dictionary<int, Dictionary<string, bool>>)WizardReference.GetDataFromDataContainer(DataCollectorLoggingParamsKey);
            var edited = DataCollectors.Where(dc => loggingParams.ContainsKey(dc.DataCollectorId)).ToArray();
            if (edited.Length == 0)
                return;

            ClientExecutorHolder.Holder.Client.SetDataCollectorZParams(edited);
            foreach (var dc in edited)
            {
                foreach (var param in loggingParams[dc.DataCollectorId])
                {
                    ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(param.Key, param.Value.ToString().ToUpper(), false, dc.DataCollectorId);
                }
            }
        }
    }
}
