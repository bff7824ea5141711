/*
 * Wizard step that edits the criteria of a saved report shown on a dashboard. On activation it
 * reads EventSource, ReportGuid and SavedReportGuid from the current window's navigation action.
 * It then builds criteria controls from the saved report kept in the session container. When the
 * wizard finishes saving, the handler collects the criteria back into that session copy, flags it
 * as a dashboard report and stores it again.
 */
using System;
using System.Linq;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using TormeVan.PelroRix;
using TormeVan.Base;
using TormeVan.Common.SessionHelper;
using TormeVan.Controls.CriteriaFX;
using TormeVan.Controls.Wizards;
using TormeVan.CommonUI;

namespace TormeVan.Controls.DashboardFX.Wizard
{
    public class EditDashboardReportCriteria : SelrifenBaseWizardStepPageControl
    {
        protected DSCWizardCriteriaHolder DashboardCriteriaHolder;
        private Guid reportGuid;
        private Guid savedReportGuid;
        private string instanceId;

        #region Event Handlers

        /// <summary>
        /// The cast requires the wizard to be a WizardFX; the handler uses the saved report GUID
        /// and instance ID that OnStepActivated sets.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(
                EditDashboardReportCriteria_RunActionAfterSaving);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void EditDashboardReportCriteria_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // Only the criteria and the dashboard flag change; the rest of the session copy is
            // stored back as it was.
            SavedReport sr = SessionContainer.GetSavedReport(CurrentWindowGuid, savedReportGuid, instanceId);
            sr.criteria = DashboardCriteriaHolder.CollectCriteria();
            sr.isDashboard = true;

            SessionHelper.Container.AddUpdateSavedReport(CurrentWindowGuid, sr.reportderivedtype_guid, sr, "criteria");
        }
        #endregion

        protected override void OnStepActivated()
        {
            instanceId = GetValueFromParams("EventSource");
            reportGuid = new Guid(GetValueFromParams("ReportGuid"));
            savedReportGuid = new Guid(GetValueFromParams("SavedReportGuid"));

            Report report = ClientExecutorHolder.Holder.Client.GetReportByGUID(reportGuid, false);
            SavedReport savedReport = SessionContainer.GetSavedReport(CurrentWindowGuid, savedReportGuid, instanceId);

            DashboardCriteriaHolder.CreateCriteriaControls(report, savedReport.criteria);
            // Once the holder's PreRender stored its lists' choices under the window and its report, the criteria selector
            // their Edit links open finds them in the window's selector data.
            Page.PreRenderComplete += (sender, e) => SelrifenUI.CopyCriteriaSelectorData(CurrentWindowGuid, DashboardCriteriaHolder.DerivedReportGUID);
        }

        /// <summary>
        /// Single throws unless exactly one parameter has the key; an expired action stack throws,
        /// and an action without parameters returns an empty string, which new Guid then rejects
        /// with FormatException.
        /// </summary>
        string GetValueFromParams(string key)
        {
            ActionStack actionStack = UserNavigationRegister.GetAction(CurrentWindowGuid);
            if (actionStack != null)
            {
                Param[] actionParams = actionStack.Action.Params;
                if (actionParams != null)
                    return (from item in actionParams where item.Name == key select item).Single().Value;
            }
            else
            {
                throw new Exception("Error: wizard data expired in current session.");
            }
            return "";
        }
    }
}
