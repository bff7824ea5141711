/*
 * Criteria holder for a wizard that builds criteria controls for a given report inside a div
 * container. It keeps the GUID of the current report in view state. When a different report comes
 * in, the child state is cleared so the new controls do not pick up values posted for the old
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;


using TormeVan.PelroRix;
using TormeVan.Controls.CriteriaControls;

namespace TormeVan.Controls.CriteriaFX
{
    public class DSCWizardCriteriaHolder : BaseCriteriaHolder
    {
        protected const string ReportGuidConstName = "ReportGuid";

        protected DSCCriteriaControlsHolder CriteriaControlsPlaceHolder;

        protected override Control CriteriaControlsHolder
        {
            get
            {
                return CriteriaControlsPlaceHolder;
            }
        }

        protected override string UpdateCriteriaPanelID
        {
            get
            {
                // This holder has no update panel, so it gives an empty ID.
                return string.Empty;
            }
        }

        public void CreateCriteriaControls(Report report, Dictionary<string, QueryCriteriaItem> criteria)
        {
            // DerivedReport is set first because the GUID that is stored and the loading of the
            // schema both read it.
            DerivedReport = report;


            // On the first call view state holds nothing and nothing is cleared. The same report
            // keeps the state its controls posted.
            if (ViewState[ReportGuidConstName] != null)
            {
                if (!((Guid)ViewState[ReportGuidConstName]).Equals(report.GUID))
                    CriteriaControlsPlaceHolder.ClearStates();
            }

            // Stores a copy of the GUID, built from its bytes, for the comparison on the next
            // postback.
            ViewState[ReportGuidConstName] = new Guid(DerivedReport.GUID.ToByteArray());

            LoadCriteriaControlsByCriteriaSchema(criteria);
        }
    }
}
