/*
 * Implements a wizard step for editing the criteria of a saved report. Page_Load takes the saved
 * report id from the first wizard parameter and fetches the saved report and its report schema. It
 * wraps CriteriaControlContainer in an EditReportCriteriaHolder and builds the criteria controls
 * from the saved criteria. StoreDataToContainer acts only while the step is active and a report
 * loaded fully. It collects the criteria, keeps any saved "ViewState" entry, saves through the
 * client and removes this window's session copy of the report.
 */
using TormeVan.PelroRix;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using TormeVan.Controls.CriteriaFX;
using TormeVan.CommonUI;
using TormeVan.Base;

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// Holder of criteria controls collulaged for Edit report wizard
    /// </summary>
    public class EditReportCriteriaHolder : BaseCriteriaHolder
    {
        private readonly Control _criteriaControlsHolder;

        protected override string UpdateCriteriaPanelID { get { return string.Empty; } }

        /// <summary>
        /// The holder hands the given control to the base class as the parent of the criteria
        /// controls.
        /// </summary>
        public EditReportCriteriaHolder(Control criteriaControlsHolder)
        {
            _criteriaControlsHolder = criteriaControlsHolder;
        }

        /// <summary>
        /// Holder of criteria control
        /// </summary>
        protected override Control CriteriaControlsHolder
        {
            get { return _criteriaControlsHolder; }
        }
    }

    public class EditReportControl : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Key read from the Parameters of the first wizard parameter to get the saved report id.
        /// </summary>
        private const string ParameterName = "savedreport_id";

        private EditReportCriteriaHolder _editReportCriteriaHolder;
        private SavedReport _savedReport;
        /// <summary>
        /// Guid of the report schema; it keys the session copy that is removed after saving and the
        /// selector data copied at PreRenderComplete.
        /// </summary>
        private Guid _reportDerivedTypeGuid;

        protected HtmlGenericControl CriteriaControlContainer;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoadReport();
        }

        public override void StoreDataToContainer()
        {
            // Nothing is saved when the step is inactive or LoadReport returned early (no id, no
            // saved report or no schema), because _savedReport then stays null.
            if (!IsActive || _savedReport == null)
                return;

            SaveReport(_savedReport);
        }

        private void LoadReport()
        {
            var reportId = GetSavedReportId();

            // int.MinValue is the marker for "no wizard parameters"; only then does the container
            // show the no-data text.
            if (reportId == int.MinValue)
            {
                CriteriaControlContainer.InnerText = Resources.Texts.Report_No_Data;
                return;
            }

            var savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportById(reportId);

            // A missing saved report or schema returns silently with an empty container and
            // nothing to save.
            if (savedReport == null)
                return;

            var reportSchema = ClientExecutorHolder.Holder.Client.GetReportById(savedReport.reportderivedtype_id);

            if (reportSchema == null)
                return;

            _reportDerivedTypeGuid = reportSchema.GUID;
            SetHeader(savedReport.savedreport_name);
            _editReportCriteriaHolder = new EditReportCriteriaHolder(CriteriaControlContainer) { Page = Page, DerivedReport = reportSchema, DerivedReportGUID = reportSchema.GUID };
            // In the step, around the container: its criteria controls' naming container (ListWizardGenerator's holder).
            _editReportCriteriaHolder.Controls.Add(CriteriaControlContainer);
            // Adding the holder to the step's controls puts it in the page lifecycle, so its
            // PreRender runs.
            Controls.Add(_editReportCriteriaHolder);
            _editReportCriteriaHolder.LoadCriteriaControlsByCriteriaSchema(savedReport.criteria);
            // Once the holder's PreRender stored its lists' choices under the window and report, the criteria selector
            // their Edit links open (on the main page) finds them in the window's selector data.
            Page.PreRenderComplete += (sender, e) => SelrifenUI.CopyCriteriaSelectorData(CurrentWindowGuid, _reportDerivedTypeGuid);
            // Assigned last, so StoreDataToContainer sees only a report whose criteria controls
            // were built.
            _savedReport = savedReport;
        }

        private void SaveReport(SavedReport savedReport)
        {
            var criteria = _editReportCriteriaHolder.CollectCriteria();

            // Keeps the saved "ViewState" entry when the holder didn't collect one: saved {A,
            // ViewState} plus collected {A'} gives {A', ViewState}.
            if (savedReport.criteria.ContainsKey("ViewState") && !criteria.ContainsKey("ViewState"))
                criteria["ViewState"] = savedReport.criteria["ViewState"];

            savedReport.criteria = criteria;
            ClientExecutorHolder.Holder.Client.SaveReport(savedReport, false);
            // After the server save, the cached copy for this window and report Guid is dropped.
            ResetReportCriteriaInSession(_reportDerivedTypeGuid, savedReport.criteria);
        }

        private void ResetReportCriteriaInSession(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria)
        {
            if (SessionContainer.ContainsSavedReport(CurrentWindowGuid, reportGuid))
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, reportGuid);
        }


        /// <summary>
        /// Gets the service saved report id.
        /// </summary>
        private int GetSavedReportId()
        {
            // Stays int.MinValue without parameters; if the parameter is present but doesn't
            // parse, TryParse sets it to 0 instead.
            var report_id = int.MinValue;
            
            if (WizardReference.Params != null && WizardReference.Params.Count>0)
                int.TryParse(WizardReference.Params[0].Parameters[ParameterName], out report_id);

            return report_id;
        }

        private void SetHeader(string savedreportName)
        {
            ((WizardFX)WizardReference).SetHeader(string.Format(Resources.Texts.Wizard_EditSavedReport_Header, savedreportName));
        }
    }
}
