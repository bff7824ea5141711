/*
 * Shows the report sets chosen for deletion as a list of names and, when the wizard stores its
 * data, asks the client to delete those sets by id. OnStepActivated fills the label from the
 * wizard's parameter sets, and does so only on first activation. StoreDataToContainer reads the
 * ids from the parameters again, so the delete does not depend on fields set during an earlier
 * request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using TormeVan.Base;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexReportSetDeleteWizardControl : SelrifenBaseWizardStepPageControl
    {
        private Dictionary<int, string> _selectedReportSets;
        private List<int> _selectedReportSetIds;

        /// <summary>
        /// Builds an id-to-name map from each parameter set of the wizard; Int32.Parse throws on a
        /// missing or non-numeric id, and Add throws ArgumentException if two sets carry the same
        /// id.
        /// </summary>
        private Dictionary<int, string> GetSelectedReportSets()
        {
            var result = new Dictionary<int, string>();
            if (WizardReference.Parameters == null) return result;
            var reportSetParams = WizardReference.Parameters;
            if (reportSetParams == null) return result;

            foreach (var reportSetParam in reportSetParams)
            {
                var reportSetId = Int32.Parse(reportSetParam.Parameters["reportset_id"]);
                var reportSetName = reportSetParam.Parameters["ReportSetName"];
                result.Add(reportSetId, reportSetName);
            }
        
            return result;
        }

        protected override void OnStepActivated()
        {
            if (!IsFirstActivation)
            {
                return;
            }

            _selectedReportSets = GetSelectedReportSets();
            _selectedReportSetIds = new List<int>();
            foreach (var id in GetIdsFromParameters("reportset_id"))
            {
                var reportSetId = 0;
                if (Int32.TryParse(id, out reportSetId))
                {
                    _selectedReportSetIds.Add(reportSetId);
                }
            }

            // Names are HTML-encoded before the literal <br> separators are added, so a name such
            // as a<b> is shown as text rather than markup.
            var sb = new StringBuilder();
            foreach (var reportSetKvp in _selectedReportSets)
            {
                sb.Append(HttpUtility.HtmlEncode(reportSetKvp.Value) + "<br>");
            }
            lblSelectedReportSets.Text = sb.ToString();
        }

        public override void StoreDataToContainer()
        {
            var reportSetIds = new List<int>();
            // Ids that fail Int32.TryParse are skipped, so parameters "4", "x", "9" send [4, 9] to
            // the delete call.
            foreach (var id in GetIdsFromParameters("reportset_id"))
            {
                var reportSetId = 0;
                if (Int32.TryParse(id, out reportSetId))
                {
                    reportSetIds.Add(reportSetId);
                }
            }
            ClientExecutorHolder.Holder.Client.DeleteZReportSet(reportSetIds.ToArray());
        }
    }
}
