/*
 * Drives a wizard step that edits which saved reports belong to each of the report sets handed to
 * the wizard, and the properties of those reports. On its first activation it loads every public
 * V20 and V5.4 saved report and each set's current assignments into session-backed per-set
 * dictionaries. The arrow buttons then move list items between each set's available and assigned
 * lists, and the property panel writes edits back into cached report objects. StoreDataToContainer
 * later compares each set's assigned lists with the saved originals, makes the unassign and assign
 * calls, and sends the cached properties of every report still assigned.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using TormeVan.Base;
using TormeVan.CommonUI;

#endregion

namespace TormeVan.Controls.Wizards.Obladex
{
    public class ObladexReportSetAssignWizardControl : SelrifenBaseWizardStepPageControl
    {
        #region Private Fields

        /// <summary>
        /// Every piece of wizard state lives in the session under a key made from this control's
        /// UniqueID plus a suffix, so it survives postbacks and each control instance gets its own
        /// slots; the getters return null until OnStepActivated has set them.
        /// </summary>
        private Dictionary<int, String> _selectedReportSets { get { return (Dictionary<int, String>)Page.Session[UniqueID + "_selectedReportSets"]; } set { Page.Session[UniqueID + "_selectedReportSets"] = value; } }
        private List<int> _selectedReportSetIds { get { return (List<int>)Page.Session[UniqueID + "_selectedReportSetIds"]; } set { Page.Session[UniqueID + "_selectedReportSetIds"] = value; } }

        /// <summary>
        /// These four dictionaries are keyed by report set id and hold the ListItems shown in the
        /// left (available) and right (assigned) boxes for that set; V20 and V5.4 reports are kept
        /// apart because moves match items on Value alone, which is the saved report id.
        /// </summary>
        private Dictionary<int, List<ListItem>> availableReports { get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_availableReports"]; } set { Page.Session[UniqueID + "_availableReports"] = value; } }
        private Dictionary<int, List<ListItem>> availableV54Reports { get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_availableV54Reports"]; } set { Page.Session[UniqueID + "_availableV54Reports"] = value; } }
        private Dictionary<int, List<ListItem>> assignedReports { get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_assignedReports"]; } set { Page.Session[UniqueID + "_assignedReports"] = value; } }
        private Dictionary<int, List<ListItem>> assignedV54Reports { get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_assignedV54Reports"]; } set { Page.Session[UniqueID + "_assignedV54Reports"] = value; } }

        /// <summary>
        /// Assignments as loaded from the service; StoreDataToContainer diffs the current assigned
        /// lists against these to work out what to unassign and assign.
        /// </summary>
        private Dictionary<int, List<ListItem>> originalAssignedReports { get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_originalAssignedReports"]; } set { Page.Session[UniqueID + "_originalAssignedReports"] = value; } }
        private Dictionary<int, List<ListItem>> originalAssignedV54dReports { get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_originalAssignedV54dReports"]; } set { Page.Session[UniqueID + "_originalAssignedV54dReports"] = value; } }

        /// <summary>
        /// Keys become the Value of the qualifier drop-down items and are matched against each
        /// report's reportqualifiertype_id when properties are loaded and saved.
        /// </summary>
        private static Dictionary<int, string> qualifiers = new Dictionary<int, string>() {
            { 0, "None" },
            { 1, "Backup Clients" },
            { 2, "Media Libraries" },
            { 3, "Media Servers" },
            { 4, "Owners" },
            { 5, "Backup Servers" },
            { 6, "Zones" },
            { 7, "Backup Products" }
        };

        #endregion

        /// <summary>
        /// ListItem attributes are not kept in view state, so on a postback the title tooltips
        /// added when items were built are gone; they are added again here for the three list boxes
        /// just before rendering.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (IsPostBack)
            {
                var listItemCollectionList = new List<System.Web.UI.WebControls.ListItemCollection>();
                listItemCollectionList.Add(lbSelectedReportSets.Items);
                listItemCollectionList.Add(AvailableReportsListBox.Items);
                listItemCollectionList.Add(AssignedReportsListBox.Items);

                foreach (var item in listItemCollectionList)
                {
                    foreach (ListItem i in item)
                    {
                        i.Attributes.Add("title", i.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the setup only on the first activation; later activations keep the session state so
        /// moves and edits made so far are not lost.
        /// </summary>
        protected override void OnStepActivated()
        {
            if (!IsFirstActivation) return;
            _selectedReportSetIds = new List<int>();
            //initiate this user's wizard state
            availableReports = new Dictionary<int, List<ListItem>>();
            availableV54Reports = new Dictionary<int, List<ListItem>>();
            assignedReports = new Dictionary<int, List<ListItem>>();
            assignedV54Reports = new Dictionary<int, List<ListItem>>();
            originalAssignedReports = new Dictionary<int, List<ListItem>>();
            originalAssignedV54dReports = new Dictionary<int, List<ListItem>>();
            v54ReportPropertiesCache = new List<SavedReport>();
            v20ReportPropertiesCache = new List<SavedReportRaw>();

            // The names in the report set list come from the wizard parameters, while the ids used
            // as dictionary keys come from GetIdsFromParameters; the Refresh methods index the
            // dictionaries by the list box's selected value, so every set shown there needs an
            // entry built in the loop below.
            _selectedReportSets = GetSelectedReportSets();

            var selectedReportSetItems = new List<ListItem>();
            foreach (var reportSetEntry in _selectedReportSets)
            {
                var reportSetItem = new ListItem
                {
                    Text = reportSetEntry.Value,
                    Value = reportSetEntry.Key.ToString()
                };
                reportSetItem.Attributes.Add("title", reportSetEntry.Value);
                selectedReportSetItems.Add(reportSetItem);
            }
            // Report sets are shown sorted by name, whatever order the parameters arrive in.
            lbSelectedReportSets.Items.AddRange(selectedReportSetItems.OrderBy(item => item.Text).ToArray());

            // Ids that do not parse as integers are skipped, so they get no dictionary entries.
            foreach (var id in GetIdsFromParameters("reportset_id"))
            {
                int parsedId;
                if (int.TryParse(id, out parsedId))
                    _selectedReportSetIds.Add(parsedId);
            }

            // Get all public V20 Reports
            var v20reports = ClientExecutorHolder.Holder.Client.GetAllPublicSavedReports().ToList();
            // The full report objects are cached so the property panel can show and edit them
            // without further service calls; the list items carry a version prefix in their text
            // that later code uses to tell V20 from V5.4.
            v20ReportPropertiesCache.AddRange(v20reports);
            var v20ReportList = v20reports.Select(x => new ListItem { Text = "V20_" + x.savedreport_name, Value = x.savedreport_id.ToString() }).ToList();
            v20ReportList.ForEach(x => x.Attributes.Add("title", x.Text));

            // Get all public V5.4 Reports
            var v54reports = ClientExecutorHolder.Holder.Client.GetAllV54SavedReports().ToList();
            var v54ReportList = v54reports.Select(x => new ListItem { Text = "V5.4_" + x.savedreport_name, Value = x.savedreport_id.ToString() }).ToList();
            v54ReportList.ForEach(x => x.Attributes.Add("title", x.Text));
            v54ReportPropertiesCache.AddRange(v54reports);

            // Each selected report set gets its own original, assigned and available lists; the
            // same ListItem objects from the public lists show up in the available list of every
            // set that does not have them assigned.
            foreach (var reportSetId in _selectedReportSetIds)
            {
                var v20AssignedReportsInReportSet = ClientExecutorHolder.Holder.Client.GetAllSavedReportsByReportSetId(reportSetId).Select(x => new ListItem { Text = "V20_" + x.savedreport_name, Value = x.savedreport_id.ToString() }).ToList();
                v20AssignedReportsInReportSet.ForEach(x => x.Attributes.Add("title", x.Text));

                var v54AssignedReportsInReportSet = ClientExecutorHolder.Holder.Client.GetAllV54SavedReportsByReportSetId(reportSetId).Select(x => new ListItem { Text = "V5.4_" + x.savedreport_name, Value = x.savedreport_id.ToString() }).ToList();
                v54AssignedReportsInReportSet.ForEach(x => x.Attributes.Add("title", x.Text));

                // The original lists are stored as loaded, while the assigned lists are new List
                // copies, so moving items changes only the copies and the originals stay as the
                // baseline for StoreDataToContainer.
                originalAssignedReports.Add(reportSetId, v20AssignedReportsInReportSet);
                assignedReports.Add(reportSetId, new List<ListItem>(v20AssignedReportsInReportSet));
                originalAssignedV54dReports.Add(reportSetId, v54AssignedReportsInReportSet);
                assignedV54Reports.Add(reportSetId, new List<ListItem>(v54AssignedReportsInReportSet));

                // Available means every public report whose id is not already assigned to this
                // set, sorted by text; for example, public V20 ids {3, 5, 8} with 5 assigned leave
                // 3 and 8 available.
                var rVal1 = (from item in v20ReportList where assignedReports[reportSetId].All(x => item.Value != x.Value) orderby item.Text select item).ToList();
                var rVal2 = (from item in v54ReportList where assignedV54Reports[reportSetId].All(x => item.Value != x.Value) orderby item.Text select item).ToList();
                availableReports.Add(reportSetId, rVal1);
                availableV54Reports.Add(reportSetId, rVal2);
            }

            // fixed/floating time zone
            var timeZone = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(@"TimeZone", String.Empty, String.Empty, null);
            foreach (var item in timeZone)
            {
                if (item.Id == 0)//all savedreports have timezone Id > 0; reportsets have timezone Id = 0;
                    continue;
                var listitem = new ListItem { Text = item.Name, Value = item.Id.ToString() };
                listitem.Attributes.Add("title", item.Name);
                ddlTimeZones.Items.Add(listitem);
            }

            // qualifiers
            foreach (var item in qualifiers)
            {
                var listItem = new ListItem { Text = item.Value, Value = item.Key.ToString() };
                listItem.Attributes.Add("title", item.Value);
                ddlQualifierType.Items.Add(listItem);
            }

            //select first item in the report set listbox
            //and load data to first item
            lbSelectedReportSets.SelectedIndex = 0;

            reportNameFilter.Enabled = true;
            btnApplyReportNameFilter.Enabled = true;
            btnClearReportNameFileter.Enabled = false;

            var selectedIndex = int.Parse(lbSelectedReportSets.SelectedValue);
            RefreshAvailableReportCheckBoxList(selectedIndex);
            RefreshAssignedReportCheckBoxList(selectedIndex);
        }

        /// <summary>
        /// Builds the id-to-name map of report sets from the wizard parameters; with no parameters
        /// the map is empty.
        /// </summary>
        private Dictionary<int, string> GetSelectedReportSets()
        {
            var dic = new Dictionary<int, string>();

            if (WizardReference.Parameters == null)
                return dic;

            var parameters = WizardReference.Parameters;
            if (parameters == null)
                return dic;

            // Each parameter entry must carry a numeric reportset_id, or Int32.Parse throws, and
            // ids must be distinct, or Dictionary.Add throws.
            foreach (var eventParam in parameters)
            {
                var reportSetId = Int32.Parse(eventParam.Parameters["reportset_id"]);
                var reportSetName = eventParam.Parameters["ReportSetName"];
                dic.Add(reportSetId, reportSetName);
            }

            return dic;
        }

        /// <summary>
        /// Persists the step: first unassigns V20 and then V5.4 reports dropped from a set, then
        /// assigns newly added ones and pushes cached properties. For example, if a set started
        /// with ids {3, 5} and now holds {5, 8}, id 3 is unassigned and id 8 is assigned.
        /// </summary>
        public override void StoreDataToContainer()
        {
            //unassign v20 reports
            foreach (var kvp in originalAssignedReports)
            {
                // Items in the original list whose Value no longer appears in the set's current
                // assigned list; nothing is called for a set whose list did not lose anything.
                var assignedReportsToRemove = kvp.Value.Where(x => assignedReports[kvp.Key].All(y => y.Value != x.Value)).ToList();
                if (assignedReportsToRemove.Any())
                {
                    var SavedReportsToRemove = assignedReportsToRemove.Select(x => int.Parse(x.Value)).ToArray();
                        ClientExecutorHolder.Holder.Client.UnassignSavedReportsFromReportSets(
                            new int[] { kvp.Key }, SavedReportsToRemove);
                }
            }

            //unassign v5.4 reports
            foreach (var kvp in originalAssignedV54dReports)
            {
                var assignedReportsToRemove = kvp.Value.Where(x => assignedV54Reports[kvp.Key].All(y => y.Value != x.Value)).ToList();

                if (assignedReportsToRemove.Any())
                {
                    var SavedReportsToRemove = assignedReportsToRemove.Select(x => Int32.Parse(x.Value)).ToArray();
                    ClientExecutorHolder.Holder.Client.UnassignV54SavedReportsFromReportSets(new int[] { kvp.Key }, SavedReportsToRemove);
                }
            }

            // Flushes whatever the property panel currently shows into the cache before sending
            // updates; the call picks the V20 or V5.4 cache from the name prefix, so this one call
            // covers the V5.4 update below as well.
            var updateV20ReportIds = new HashSet<int>();
            //update v20 report properties
            SaveReportPropertiesToCache(txtSavedReportId.Value, txtSavedReportName.Value);
            foreach (var kvp in assignedReports)
            {
                // The reverse diff: items now assigned to this set that were not there originally.
                var assignedReportsToAdd = kvp.Value.Where(x => originalAssignedReports[kvp.Key].All(y => y.Value != x.Value)).ToList();
                if (assignedReportsToAdd.Any())
                {

                    var SavedReportsToAdd = assignedReportsToAdd.Select(x => int.Parse(x.Value)).ToArray();
                    ClientExecutorHolder.Holder.Client.AssignSavedReportsToReportSets(new int[] { kvp.Key }, SavedReportsToAdd);
                }

                // Collects the id of every report assigned to any set after the changes, not only
                // those that were added.
                updateV20ReportIds.UnionWith(kvp.Value.Select(x => int.Parse(x.Value)));
            }

            // Sends the cached properties of all reports collected above, whether or not their
            // fields were edited in the panel.
            ClientExecutorHolder.Holder.Client.UpdateSavedReports(v20ReportPropertiesCache.FindAll(x => updateV20ReportIds.Contains(x.savedreport_id)).ToArray());

            //update v5.4 report properties
            var updateV54ReportIds = new HashSet<int>();
            foreach (var kvp in assignedV54Reports)
            {
                var assignedReportsToAdd = kvp.Value.Where(x => originalAssignedV54dReports[kvp.Key].All(y => y.Value != x.Value)).ToList();
                if (assignedReportsToAdd.Any())
                {
                    var SavedReportsToAdd = assignedReportsToAdd.Select(x => Int32.Parse(x.Value)).ToArray();
                    ClientExecutorHolder.Holder.Client.AssignV54SavedReportsToReportSets(new int[] { kvp.Key }, SavedReportsToAdd);
                }

                updateV54ReportIds.UnionWith(kvp.Value.Select(x => Int32.Parse(x.Value)));
            }
            // Same update for V5.4 reports, using the ids still assigned in any set.
            ClientExecutorHolder.Holder.Client.UpdateV54SavedReports(v54ReportPropertiesCache.FindAll(x => updateV54ReportIds.Contains(x.savedreport_id)).ToArray());
        }

        //assigned->available
        public void LeftBtn_Click(object sender, EventArgs e)
        {
            // Moves the selected items from the assigned list back to the available list of the
            // current set; the text prefix decides which version's pair of dictionaries is
            // changed, and both boxes are rebuilt afterwards.
            var selectedReportSetId = int.Parse(lbSelectedReportSets.SelectedValue);
            foreach (var item in AssignedReportsListBox.Items.Cast<ListItem>().Where(i => i.Selected).ToList())
            {
                List<ListItem> temp;
                // Removal matches on Value, while the same ListItem object is then added on the
                // other side, so it keeps its text, title and Selected flag.
                if (item.Text.StartsWith("V20_"))
                {
                    assignedReports[selectedReportSetId].RemoveAll(x => x.Value == item.Value);
                    availableReports[selectedReportSetId].Add(item);
                }
                if (item.Text.StartsWith("V5.4_") && assignedV54Reports.TryGetValue(selectedReportSetId, out temp))
                {
                    assignedV54Reports[selectedReportSetId].RemoveAll(x => x.Value == item.Value);
                    availableV54Reports[selectedReportSetId].Add(item);
                }
            }
            RefreshAvailableReportCheckBoxList(selectedReportSetId);
            RefreshAssignedReportCheckBoxList(selectedReportSetId);
        }

        // available->assigned
        public void RightBtn_Click(object sender, EventArgs e)
        {
            // Mirror of LeftBtn_Click: selected available items move into the set's assigned list.
            // The moved items stay Selected, so after the refresh a single moved report shows up
            // selected on the right and its properties load.
            var selectedReportSetId = int.Parse(lbSelectedReportSets.SelectedValue);
            foreach (var item in AvailableReportsListBox.Items.Cast<ListItem>().Where(i => i.Selected).ToList())
            {
                if (item.Text.StartsWith("V20_"))
                {
                    availableReports[selectedReportSetId].RemoveAll(x => x.Value == item.Value);
                    assignedReports[selectedReportSetId].Add(item);
                }
                if (item.Text.StartsWith("V5.4_"))
                {
                    availableV54Reports[selectedReportSetId].RemoveAll(x => x.Value == item.Value);
                    assignedV54Reports[selectedReportSetId].Add(item);
                }
            }
            RefreshAvailableReportCheckBoxList(selectedReportSetId);
            RefreshAssignedReportCheckBoxList(selectedReportSetId);
        }

        #region report related properties

        /// <summary>
        /// Server controls from the markup; the property table, its rows and the inputs below are
        /// shown, hidden and filled by LoadReportProperties and read back by
        /// SaveReportPropertiesToCache.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable tblObladexReportProperties;
        protected System.Web.UI.WebControls.Label lblSelectReportSet;
        protected System.Web.UI.WebControls.ListBox lbSelectedReportSets;
        protected System.Web.UI.WebControls.TextBox reportNameFilter;
        protected System.Web.UI.WebControls.Button btnApplyReportNameFilter;
        protected System.Web.UI.WebControls.Button btnClearReportNameFileter;
        protected System.Web.UI.WebControls.Label lblAvailableSavedReports;
        protected System.Web.UI.WebControls.Label lblAssignedReports;
        protected System.Web.UI.WebControls.ListBox AvailableReportsListBox;
        protected System.Web.UI.WebControls.Button btnRight;
        protected System.Web.UI.WebControls.Button btnLeft;
        protected System.Web.UI.WebControls.ListBox AssignedReportsListBox;
        protected System.Web.UI.WebControls.Label lblObladexReportProperties;
        /// <summary>
        /// Hold the id and list text of the report whose properties the panel currently shows, so
        /// the next save writes back to that report even after the selection has changed.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtSavedReportId;
        protected System.Web.UI.WebControls.HiddenField txtSavedReportName;

        //qualifiers
        protected System.Web.UI.HtmlControls.HtmlTableRow trReportSQL;
        protected System.Web.UI.WebControls.Label lblReportSQL;
        protected System.Web.UI.WebControls.TextBox txtReportSQL;

        protected System.Web.UI.WebControls.Label lblReportDescription;
        protected System.Web.UI.WebControls.TextBox txtReportDescription;

        protected System.Web.UI.WebControls.Label lblQualifierType;
        protected System.Web.UI.WebControls.DropDownList ddlQualifierType;

        //date range type
        protected System.Web.UI.HtmlControls.HtmlTableRow trDateRangeType;
        protected System.Web.UI.WebControls.Label lblDateRangeType;
        protected System.Web.UI.WebControls.DropDownList ddlReportDateRangeType;

        protected System.Web.UI.HtmlControls.HtmlTableRow trFixedDateRangeInput;
        protected System.Web.UI.WebControls.TextBox txtFixedFromDate;
        protected System.Web.UI.WebControls.TextBox txtFixedFromTime;
        protected System.Web.UI.WebControls.TextBox txtFixedToDate;
        protected System.Web.UI.WebControls.TextBox txtFixedToTime;

        protected System.Web.UI.HtmlControls.HtmlTableRow trTimeZone;
        protected System.Web.UI.WebControls.Label lblTimeZone;
        protected System.Web.UI.WebControls.DropDownList ddlTimeZones;

        protected System.Web.UI.HtmlControls.HtmlTableRow trFloatingDateRangeInput;
        protected System.Web.UI.WebControls.TextBox txtLastNDays;
        protected System.Web.UI.WebControls.Label lblNumOfDaysError;
        protected System.Web.UI.WebControls.TextBox txtLastNHours;
        protected System.Web.UI.WebControls.Label lblNumOfHoursError;

        /// <summary>
        /// The report objects cached at first activation; SaveReportPropertiesToCache edits them in
        /// place and StoreDataToContainer sends them to the service.
        /// </summary>
        private List<SavedReport> v54ReportPropertiesCache { get { return (List<SavedReport>)Page.Session[UniqueID + "_v54ReportPropertiesCache"]; } set { Page.Session[UniqueID + "_v54ReportPropertiesCache"] = value; } }
        private List<SavedReportRaw> v20ReportPropertiesCache { get { return (List<SavedReportRaw>)Page.Session[UniqueID + "_v20ReportPropertiesCache"]; } set { Page.Session[UniqueID + "_v20ReportPropertiesCache"] = value; } }

        public void ReportNameFilterApplyBtn_Click(object sender, EventArgs e)
        {
            // A blank or whitespace filter is ignored; otherwise the filter box and the apply
            // button stay locked until the clear button is used.
            if (reportNameFilter.Text.Trim().Length == 0)
                return;

            reportNameFilter.Enabled = false;
            btnApplyReportNameFilter.Enabled = false;
            btnClearReportNameFileter.Enabled = true;
            // Only the available list is filtered; the assigned list is left as it is.
            RefreshAvailableReportCheckBoxList(int.Parse(lbSelectedReportSets.SelectedValue));
        }

        public void ReportNameFilterClearBtn_Click(object sender, EventArgs e)
        {
            // Clearing the text removes the filter, because an empty search string matches every
            // item in RefreshAvailableReportCheckBoxList.
            reportNameFilter.Text = "";
            reportNameFilter.Enabled = true;
            btnApplyReportNameFilter.Enabled = true;
            btnClearReportNameFileter.Enabled = false;
            RefreshAvailableReportCheckBoxList(int.Parse(lbSelectedReportSets.SelectedValue));
        }

        public void DateRangeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any value other than exactly "Fixed" shows the floating inputs; Load and Save
            // compare "Fixed" ignoring case, but this handler does not.
            if (ddlReportDateRangeType.SelectedValue == "Fixed")
            {
                trFixedDateRangeInput.Visible = true;
                trTimeZone.Visible = true;
                trFloatingDateRangeInput.Visible = false;
            }
            else
            {
                trFloatingDateRangeInput.Visible = true;
                trFixedDateRangeInput.Visible = false;
                trTimeZone.Visible = false;
            }
        }

        public void AssignedReportsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedIndices = AssignedReportsListBox.GetSelectedIndices();
            // Saves the edits for the report shown before so they are not lost, then loads the
            // newly selected one; the panel is visible only when exactly one item is selected and
            // it loads.
            SaveReportPropertiesToCache(txtSavedReportId.Value, txtSavedReportName.Value);
            tblObladexReportProperties.Visible = selectedIndices.Length == 1 && LoadReportProperties(AssignedReportsListBox.Items[selectedIndices[0]].Value, AssignedReportsListBox.Items[selectedIndices[0]].Text);
        }

        public void SelectedReportSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The per-set dictionaries keep their contents, so moves made on one set are still
            // there after switching to another and back.
            var selectedReportSetId = int.Parse(lbSelectedReportSets.SelectedValue);
            RefreshAvailableReportCheckBoxList(selectedReportSetId);
            RefreshAssignedReportCheckBoxList(selectedReportSetId);
        }

        /// <summary>
        /// Rebuilds the left box from both available lists of the set, keeping items whose text
        /// contains the filter text in any case and sorting them by text; Union drops items equal
        /// to one already taken.
        /// </summary>
        private void RefreshAvailableReportCheckBoxList(int selectedReportSetId)
        {
            // left report list
            var availableReportsCombo = availableReports[selectedReportSetId].Union(availableV54Reports[selectedReportSetId]).Where(x => x.Text.IndexOf(reportNameFilter.Text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(item => item.Text).ToArray();

            AvailableReportsListBox.Items.Clear();
            AvailableReportsListBox.Items.AddRange(availableReportsCombo);
        }

        /// <summary>
        /// Rebuilds the right box from both assigned lists of the set, sorted by text.
        /// </summary>
        private void RefreshAssignedReportCheckBoxList(int selectedReportSetId)
        {
            // right report list
            var assignedReportsCombo = assignedReports[selectedReportSetId].Union(assignedV54Reports[selectedReportSetId]).OrderBy(x => x.Text).ToArray();

            AssignedReportsListBox.Items.Clear();
            AssignedReportsListBox.Items.AddRange(assignedReportsCombo);

            // right list box select changed callback
            var selectedIndices = AssignedReportsListBox.GetSelectedIndices();

            // The added ListItems still carry their Selected flags, so the selected indices here
            // follow them; the panel is refreshed exactly as in
            // AssignedReportsListBox_SelectedIndexChanged.
            SaveReportPropertiesToCache(txtSavedReportId.Value, txtSavedReportName.Value);
            tblObladexReportProperties.Visible = selectedIndices.Length == 1 && LoadReportProperties(AssignedReportsListBox.Items[selectedIndices[0]].Value, AssignedReportsListBox.Items[selectedIndices[0]].Text);
        }

        /// <summary>
        /// Fills the property panel for one report and returns whether it was found; the name
        /// prefix picks the V5.4 or V20 cache, and a false result keeps the panel hidden.
        /// </summary>
        public bool LoadReportProperties(string savedreport_id, string report_name)
        {
            // The save_report_id might be empty, when clicking on the selection arrow
            var report_id = 0;
            // The hidden fields are set only after the id parses, so an empty id leaves the
            // previously shown report in place as the save target.
            if (!int.TryParse(savedreport_id, out report_id))
                return false;

            txtSavedReportId.Value = savedreport_id;
            txtSavedReportName.Value = report_name;

            if (report_name.StartsWith("V5.4_"))
            {

                // V5.4 attributes 
                trReportSQL.Visible = true;
                trDateRangeType.Visible = true;

                // The SQL and date range rows are shown before the lookup, so they stay visible
                // even when the report is missing from the cache.
                var reportProp = v54ReportPropertiesCache.Find(x => x.savedreport_id == report_id);
                if (reportProp == null) return false;

                lblNumOfDaysError.Text = "";
                lblNumOfHoursError.Text = "";

                txtReportSQL.Text = String.IsNullOrEmpty(reportProp.savedreport_user_sql) ? "" : reportProp.savedreport_user_sql;
                txtReportDescription.Text = String.IsNullOrEmpty(reportProp.savedreport_description) ? "" : reportProp.savedreport_description;
                // A value with no matching item gives FindByValue null, IndexOf returns -1, and
                // the drop-down ends up with no selection.
                ddlQualifierType.SelectedIndex = ddlQualifierType.Items.IndexOf(ddlQualifierType.Items.FindByValue(reportProp.reportqualifiertype_id.ToString()));
                ddlTimeZones.SelectedIndex = ddlTimeZones.Items.IndexOf(ddlTimeZones.Items.FindByValue(reportProp.timezone_id.ToString()));

                // Dates and times are written as yyyy-MM-dd and HH:mm, the exact pattern
                // SaveReportPropertiesToCache parses back.
                if (String.Equals(reportProp.savedreport_date_range_type, "Fixed", StringComparison.OrdinalIgnoreCase))
                {
                    ddlReportDateRangeType.SelectedIndex = ddlReportDateRangeType.Items.IndexOf(ddlReportDateRangeType.Items.FindByValue("Fixed"));
                    txtFixedFromDate.Text = reportProp.savedreport_start_datetime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    txtFixedFromTime.Text = reportProp.savedreport_start_datetime.ToString("HH:mm", CultureInfo.InvariantCulture);
                    txtFixedToDate.Text = reportProp.savedreport_end_datetime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    txtFixedToTime.Text = reportProp.savedreport_end_datetime.ToString("HH:mm", CultureInfo.InvariantCulture);
                    trFixedDateRangeInput.Visible = true;
                    trTimeZone.Visible = true;
                    trFloatingDateRangeInput.Visible = false;
                }
                else
                {
                    ddlReportDateRangeType.SelectedIndex = ddlReportDateRangeType.Items.IndexOf(ddlReportDateRangeType.Items.FindByValue("Floating"));
                    trFixedDateRangeInput.Visible = false;
                    trTimeZone.Visible = false;
                    trFloatingDateRangeInput.Visible = true;
                    // Floating ranges are shown as whole days from the TimeSpan plus the
                    // difference in hour of day; for example, start at 10:00 and end three days
                    // later at 15:00 gives 3 days and 5 hours.
                    var diffInDays = (reportProp.savedreport_end_datetime - reportProp.savedreport_start_datetime).Days;
                    var diffInHours = reportProp.savedreport_end_datetime.Hour - reportProp.savedreport_start_datetime.Hour;
                    if (diffInHours < 0)
                    {
                        diffInDays--;
                        diffInHours += 24;
                    }
                    txtLastNDays.Text = diffInDays.ToString();
                    txtLastNHours.Text = diffInHours.ToString();
                }
            }
            else
            {
                var v20reportProp = v20ReportPropertiesCache.Find(x => x.savedreport_id == report_id);

                if (v20reportProp == null)
                    return false;
                txtReportDescription.Text = String.IsNullOrEmpty(v20reportProp.savedreport_description) ? "" : v20reportProp.savedreport_description;
                ddlQualifierType.SelectedIndex = ddlQualifierType.Items.IndexOf(ddlQualifierType.Items.FindByValue(v20reportProp.reportqualifiertype_id.ToString()));
                trReportSQL.Visible = false;
                trDateRangeType.Visible = false;
                trFixedDateRangeInput.Visible = false;
                trTimeZone.Visible = false;
                trFloatingDateRangeInput.Visible = false;
            }

            return true;
        }

        /// <summary>
        /// Copies the panel's inputs into the cached report named by id and text; it does nothing
        /// when the id does not parse or the report is not in the cache, so it may be called before
        /// anything has been loaded.
        /// </summary>
        public void SaveReportPropertiesToCache(string savedreport_id, string report_name)
        {
            // The save_report_id might be empty, when clicking on the selection arrow
            var report_id = 0;
            if (!int.TryParse(savedreport_id, out report_id))
                return;

            if (report_name.StartsWith("V5.4_"))
            {
                var reportProp = v54ReportPropertiesCache.Find(x => x.savedreport_id == report_id);
                if (reportProp == null) return;

                // The V5.4 report object in the session cache is changed in place, so
                // StoreDataToContainer sends these values without any further copy.
                reportProp.savedreport_user_sql = txtReportSQL.Text;
                reportProp.savedreport_description = txtReportDescription.Text;
                reportProp.savedreport_date_range_type = ddlReportDateRangeType.SelectedValue;

                if (!String.IsNullOrEmpty(ddlQualifierType.SelectedValue))
                    reportProp.reportqualifiertype_id = int.Parse(ddlQualifierType.SelectedValue);

                if (String.Equals(ddlReportDateRangeType.SelectedValue, "Fixed", StringComparison.OrdinalIgnoreCase))
                {
                    // The fixed branch needs a selected time zone, since its value goes through
                    // int.Parse; each date is taken only when both its date and time boxes are
                    // filled, and text not in yyyy-MM-dd HH:mm makes ParseExact throw.
                    reportProp.timezone_id = int.Parse(ddlTimeZones.SelectedValue);
                    if (!String.IsNullOrEmpty(txtFixedFromDate.Text) && !String.IsNullOrEmpty(txtFixedFromTime.Text))
                        reportProp.savedreport_start_datetime = DateTime.ParseExact(txtFixedFromDate.Text + " " + txtFixedFromTime.Text, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

                    if (!String.IsNullOrEmpty(txtFixedToDate.Text) && !String.IsNullOrEmpty(txtFixedToTime.Text))
                        reportProp.savedreport_end_datetime = DateTime.ParseExact(txtFixedToDate.Text + " " + txtFixedToTime.Text, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

                }
                else
                {
                    // A floating range is stored as a start at the current time and an end N days
                    // and M hours later; for example, 2 days and 6 hours gives an end 54 hours
                    // after the start.
                    reportProp.savedreport_start_datetime = DateTime.Now;
                    var numOfDays = 0;
                    var numOfHours = 0;
                    // Text that is empty or not an integer leaves the count at 0.
                    int.TryParse(txtLastNDays.Text, out numOfDays);
                    int.TryParse(txtLastNHours.Text, out numOfHours);
                    reportProp.savedreport_end_datetime = reportProp.savedreport_start_datetime.AddDays(numOfDays).AddHours(numOfHours);
                }
            }
            else
            {
                var reportProp = v20ReportPropertiesCache.Find(x => x.savedreport_id == report_id);

                if (reportProp == null)
                    return;

                if (!String.IsNullOrEmpty(ddlQualifierType.SelectedValue))
                    reportProp.reportqualifiertype_id = int.Parse(ddlQualifierType.SelectedValue);
                // V20 reports keep only the qualifier and the description.
                reportProp.savedreport_description = txtReportDescription.Text;
            }
        }

        /// <summary>
        /// Checks the day count as it changes: empty text clears the message, and a non-integer or
        /// negative value such as "-3" shows the message and blanks the box, which a later save
        /// then reads as 0.
        /// </summary>
        protected void txtLastNDays_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtLastNDays.Text))
            {
                lblNumOfDaysError.Text = "";
                return;
            }
            var days = 0;
            if (!int.TryParse(txtLastNDays.Text, out days) || days < 0)
            {
                lblNumOfDaysError.Text = "Please enter a non-negative integer.";
                txtLastNDays.Text = "";
            }
            else
            {
                lblNumOfDaysError.Text = "";
            }
        }

        protected void txtLastNHours_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtLastNHours.Text))
            {
                lblNumOfHoursError.Text = "";
                return;
            }
            var hours = 0;
            // Hours must be an integer from 0 to 24 inclusive, so 24 passes and 25 is rejected; a
            // rejected value is blanked in the same way as the day count.
            if (!int.TryParse(txtLastNHours.Text, out hours) || hours < 0 || hours > 24)
            {
                lblNumOfHoursError.Text = "Please enter an integer between 0 and 24";
                txtLastNHours.Text = "";
            }
            else
            {
                lblNumOfHoursError.Text = "";
            }
        }

        #endregion
    }
}
