/*
 * Assigns a report qualifier to saved reports in the report sets chosen in the wizard. On first
 * activation it clears the session-held caches, lists the chosen sets, and loads each set's V20
 * and V5.4 saved reports from the server client together with their current qualifiers. Picking a
 * set refills the report list, and picking a report shows its qualifier. Apply writes the chosen
 * qualifier into the local caches and sends it to the server. V5.4 reports share the list box with
 * V20 reports but carry negated ids as values, while the V5.4 qualifier cache is keyed by the
 * positive id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexReportSetQualifiersWizardControl : SelrifenBaseWizardStepPageControl
    {
        #region Fields (7)

        /// <summary>
        /// These fields are kept in the session of the current user across requests;
        /// first activation clears and refills them.
        /// </summary>
        private Dictionary<int, string> _selectedReportSets = SessionState<Dictionary<int, string>>("_selectedReportSets");
        /// <summary>
        /// Holds the parsed "reportset_id" parameter values; these set ids drive the server loads.
        /// </summary>
        private List<int> _selectedReportSetIds = SessionState<List<int>>("_selectedReportSetIds");

        /// <summary>
        /// Maps each V20 saved report id to its qualifier id as a string.
        /// </summary>
        private Dictionary<int, string> assignedReportsQualifiers = SessionState<Dictionary<int, string>>("assignedReportsQualifiers");
        /// <summary>
        /// Keyed by the positive V5.4 saved report id, unlike the negative list values.
        /// </summary>
        private Dictionary<int, string> assignedReportsV54Qualifiers = SessionState<Dictionary<int, string>>("assignedReportsV54Qualifiers");
        /// <summary>
        /// Maps each report set id to its list items; the V5.4 items below carry negated ids.
        /// </summary>
        private Dictionary<int, List<ListItem>> assignedReports = SessionState<Dictionary<int, List<ListItem>>>("assignedReports");
        private Dictionary<int, List<ListItem>> assignedV54Reports = SessionState<Dictionary<int, List<ListItem>>>("assignedV54Reports");

        /// <summary>
        /// The key joins the type's full name and the field name, so every instance of this control
        /// in one session shares the same objects; a missing entry, or one of another type, is
        /// replaced with a new T.
        /// </summary>
        private static T SessionState<T>(string name) where T : new()
        {
            var session = HttpContext.Current.Session;
            string key = typeof(ObladexReportSetQualifiersWizardControl).FullName + "." + name;
            if (!(session[key] is T))
                session[key] = new T();
            return (T)session[key];
        }
        /// <summary>
        /// Dropdown choices; the key is the qualifier id sent to the server, and 0 is the fallback
        /// choice.
        /// </summary>
        private static Dictionary<int, string> qualifiers =
            new Dictionary<int, string>
                {
                    {0, "None"},
                    {1, "Backup Clients"},
                    {2, "Media Libraries"},
                    {3, "Media Servers"},
                    {4, "Owners"},
                    {5, "Backup Servers"},
                    {6, "Zones"},
                };

        #endregion Fields

        #region Event Handlers (4) 

        public void AssignedReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Needs a selected item; Int32.Parse throws otherwise.
            int selectedSummaryId = Int32.Parse(lbAssignedReportsListBox.SelectedValue);

            string qualifierID = String.Empty;
            // Any item not prefixed "V20_" is treated as V5.4.
            if (lbAssignedReportsListBox.SelectedItem.Text.StartsWith("V20_"))
            {
                qualifierID = assignedReportsQualifiers[selectedSummaryId];
            }
            else
            {
                // V5.4 list values are negated, so negating again gives the cache key; for
                // example, the value "-17" looks up key 17.
                qualifierID = assignedReportsV54Qualifiers[-selectedSummaryId];
            }
            
            // An unknown qualifier id shows "None" rather than throwing on SelectedValue.
            if (qualifiers.ContainsKey(Int32.Parse(qualifierID)))
            {
                ddlQualifiers.SelectedValue = qualifierID;
            }
            else
            {
                ddlQualifiers.SelectedValue = "0";
            }
        }

        protected void btnApply_Click(object sender, EventArgs e)
        {
            string qualifierID = ddlQualifiers.SelectedValue;

            int qultifierIDint;
            
            // A non-numeric dropdown value leaves everything unchanged.
            if (Int32.TryParse(qualifierID, out qultifierIDint) == false)
            {
                return;
            }

            // Applies to every selected item, so several reports can be updated at once.
            List<ListItem> listItemedSelectedReports = lbAssignedReportsListBox.Items.Cast<ListItem>().Where(i => i.Selected).ToList();

            List<int> rsV20Ids = new List<int>();
            List<int> rsV54Ids = new List<int>();

            foreach (ListItem listItem in listItemedSelectedReports)
            {
                int id = Int32.Parse(listItem.Value);

                if (listItem.Text.StartsWith("V20_"))
                {
                    rsV20Ids.Add(id);

                    assignedReportsQualifiers[id] = qualifierID;
                }
                // Items that match neither prefix are skipped.
                if (listItem.Text.StartsWith("V5.4_"))
                {
                    // Negating the negative list value gives the positive server id, for example
                    // "-17" becomes 17.
                    rsV54Ids.Add(-id);

                    assignedReportsV54Qualifiers[-id] = qualifierID;
                }
            }

            // The caches are updated before the server calls, and each call is made only when its
            // list has ids.
            if (rsV20Ids.Count > 0)
                ClientExecutorHolder.Holder.Client.AssignV20SavedReportToQualifier(qultifierIDint, rsV20Ids.ToArray());

            if (rsV54Ids.Count > 0)
                ClientExecutorHolder.Holder.Client.AssignV54SavedReportToQualifier(qultifierIDint, rsV54Ids.ToArray());
        }

        protected override void OnStepActivated()
        {
            // Later activations keep the loaded lists and selections.
            if (!IsFirstActivation) return;

            //flush old selections
            assignedReportsQualifiers.Clear();
            assignedReportsV54Qualifiers.Clear();

            assignedReports.Clear();
            assignedV54Reports.Clear();

            _selectedReportSetIds.Clear();

            // Set names and ids come from the wizard's parameter objects.
            _selectedReportSets = GetSelectedReportSets();

            foreach (var r in _selectedReportSets)
            {
                lbSelectedReportSets.Items.Add(new ListItem { Text = r.Value, Value = r.Key.ToString() });
            }

            // Ids that fail to parse are dropped silently.
            var ids = GetIdsFromParameters("reportset_id");
            foreach (string id in ids)
            {
                int reportId;
                if (int.TryParse(id, out reportId)) 
                    _selectedReportSetIds.Add(reportId);
            }

            // Must run after the ids are gathered, because it loads reports for exactly those ids.
            FillReportsDictionaries();
            
            // Needs at least one listed set, and the first set's id must be among the loaded ids,
            // or the lookup in RefreshAssignedReportCheckBoxList throws.
            lbSelectedReportSets.SelectedIndex = 0;
            ddlQualifiers.SelectedIndex = 0;

            int selectedReportSetId = Int32.Parse(lbSelectedReportSets.SelectedValue);

            RefreshAssignedReportCheckBoxList(selectedReportSetId);
        }

        public void SelectedReportSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedReportSetId = Int32.Parse(lbSelectedReportSets.SelectedValue);
            RefreshAssignedReportCheckBoxList(selectedReportSetId);
        }

        #endregion Event Handlers 

        #region Methods (3)

        private void RefreshAssignedReportCheckBoxList(int selectedReportSetId)
        {
            // Both dictionaries are indexed directly, so an unloaded set id throws
            // KeyNotFoundException; sorting by text puts "V20_" items before "V5.4_" items because
            // '2' sorts before '5'.
            var items = assignedReports[selectedReportSetId].Concat(assignedV54Reports[selectedReportSetId])
                .OrderBy(item => item.Text).ToArray();
            lbAssignedReportsListBox.Items.Clear();
            lbAssignedReportsListBox.Items.AddRange(items);
        }

        private void FillReportsDictionaries()
        {
            // The dropdown is filled here, so it is only populated during first activation.
            foreach (var q in qualifiers)
            {
                ddlQualifiers.Items.Add(new ListItem { Text = q.Value, Value = q.Key.ToString() });
            }

            foreach (Int32 selectedReportSetId in _selectedReportSetIds)
            {
                // Makes two server calls per report set, one for V20 and one for V5.4 reports.
                SavedReport[] savedReports = ClientExecutorHolder.Holder.Client.GetAllSavedReportsByReportSetId(selectedReportSetId);
                SavedReport[] v54SavedReports = ClientExecutorHolder.Holder.Client.GetAllV54SavedReportsByReportSetId(selectedReportSetId);

                List<ListItem> reports = (from savedReport in savedReports
                                          select new ListItem
                                                     {
                                                         Text = "V20_" + savedReport.savedreport_name,
                                                         Value = savedReport.savedreport_id.ToString()
                                                     }).ToList();

                List<ListItem> v54Reports = (from savedReport in v54SavedReports
                                             select new ListItem
                                                        {
                                                            Text = "V5.4_" + savedReport.savedreport_name,
                                                            Value = (-savedReport.savedreport_id).ToString()
                                                        }).ToList();

                // Add throws if a set id repeats, so the parsed ids must be distinct.
                assignedReports.Add(selectedReportSetId, reports);
                assignedV54Reports.Add(selectedReportSetId, v54Reports);

                foreach (var assignment in from savedReport in savedReports
                                           select new
                                                      {
                                                          savedreport_id = savedReport.savedreport_id,
                                                          reportqualifiertype_id = savedReport.reportqualifiertype_id
                                                      })
                {
                    // A report found in several sets keeps the qualifier seen first.
                    if (!assignedReportsQualifiers.ContainsKey(assignment.savedreport_id))
                    {
                        assignedReportsQualifiers.Add(assignment.savedreport_id, assignment.reportqualifiertype_id.ToString());
                    }
                }

                foreach (var assignment in from savedReport in v54SavedReports
                                           select new
                                           {
                                               savedreport_id = savedReport.savedreport_id,
                                               reportqualifiertype_id = savedReport.reportqualifiertype_id
                                           })
                {
                    // Keyed by the positive saved report id, matching the lookup that negates the
                    // list value.
                    if (!assignedReportsV54Qualifiers.ContainsKey(assignment.savedreport_id))
                    {
                        assignedReportsV54Qualifiers.Add(assignment.savedreport_id, assignment.reportqualifiertype_id.ToString());
                    }
                }
            }
        }

        private Dictionary<int, string> GetSelectedReportSets()
        {
            var result = new Dictionary<int, string>();
            if (WizardReference.Parameters == null)
                return result;
            var parameters = WizardReference.Parameters;
            if (parameters == null) return result;
            foreach (var obj in parameters)
                {
                    // Each parameter object must carry both "reportset_id" and "ReportSetName"; a
                    // non-numeric id makes int.Parse throw, and a repeated id makes Add throw.
                    int key = int.Parse(obj.Parameters["reportset_id"]);
                    string value = obj.Parameters["ReportSetName"];

                result.Add(key, value);
                }

            return result;
        }

        #endregion Methods 
    }
}
