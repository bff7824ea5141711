/*
 * Wizard step where the user builds a list of saved reports. A report-type drop-down is filled
 * from the server's derived report types, minus those ReportSecurity disallows. Choosing a type
 * fills the saved-report drop-down for it, and Add copies the chosen pair into the assigned list
 * box. RestoreDataFromContainer seeds the type GUID, saved-report GUID and list entries, then
 * LoadData uses them on first activation to preselect both drop-downs and merge any "ReportsList"
 * held by UserResultRegister. StoreDataToContainer writes the three values back under
 * "ReportTypeId", "SavedReportTypeGuid" and "ReportsList".
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using SharedCommon.Constants;
using Resources;

#endregion

namespace TormeVan.Controls.Wizards
{
    public class EditReportList : SelrifenBaseWizardStepPageControl
    {
        #region Controls

        protected System.Web.UI.HtmlControls.HtmlTable      emailAlert;
        protected System.Web.UI.WebControls.Label           lblConfigureEditReportList;
        protected System.Web.UI.WebControls.DropDownList    wddReportTypes;
        protected System.Web.UI.WebControls.DropDownList    wddSavedReports;
        protected System.Web.UI.WebControls.Button          btnAdd;
        protected System.Web.UI.WebControls.ListBox         lbAssignedReportsListBox;
        protected System.Web.UI.WebControls.Button          Button1;

        #endregion

        #region Properties

        /// <summary>
        /// Cache behind DerivedReportTypesList; null or empty means the next read asks the server
        /// again.
        /// </summary>
        private List<Report>   derivedReportTypesList;
        public  Guid         SavedReportGUID      { get; set; }
        public  Guid         DerivedReportTypeGUID { get; set; }

        /// <summary>
        /// Null when nothing is selected, the index is beyond the cached list, or no report's GUID
        /// matches the selected item's value.
        /// </summary>
        public Report SelectedReportType
        {
            get
            {
                // The count check only bounds the index, while the match itself is by GUID string.
                // The drop-down is sorted by display text and may skip reports, so its positions
                // need not line up with this list.
                return wddReportTypes.SelectedIndex != -1 && DerivedReportTypesList.Count > wddReportTypes.SelectedIndex
                    ? DerivedReportTypesList.Where(r => r.GUID.ToString() == wddReportTypes.Items[wddReportTypes.SelectedIndex].Value).FirstOrDefault()
                    : null;
            }
        }

        /// <summary>
        /// Fetched lazily and sorted by Name. An empty or null server result leaves the field
        /// unset, so the property then returns null (or the old empty list), and every later read
        /// calls the server again.
        /// </summary>
        public List<Report> DerivedReportTypesList
        {
            get
            {
                if (derivedReportTypesList == null || derivedReportTypesList.Count == 0)
                {
                    Report[] derivedReportTypeArray = ClientExecutorHolder.Holder.Client.GetReportDerivedTypes();

                    if (derivedReportTypeArray != null && derivedReportTypeArray.Length > 0)
                    {
                        // Reports whose GUID is in this list never reach the drop-down, so they
                        // cannot be selected or added.
                        List<Guid> disallowedReports = SharedCommon.Constants.ReportSecurity.GetDisallowedReports();
                        derivedReportTypesList = new List<Report>(derivedReportTypeArray
                            .Where(r => !disallowedReports.Contains(r.GUID))
                            .OrderBy(r => r.Name));
                    }
                }
                return derivedReportTypesList;
            }
        }

        #endregion

        #region Event Handlers

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Register controls with events
            wddReportTypes.SelectedIndexChanged += wddReportTypes_SelectedIndexChanged;
        }

        protected void Page_Load(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// LoadData runs on every activation but only does work on the first, so later activations
        /// keep the user's choices.
        /// </summary>
        protected override void OnStepActivated()
        {
            base.OnStepActivated();
            LoadData();
        }

        /// <summary>
        /// When the selected value matches no report, the saved-report drop-down keeps whatever it
        /// held before.
        /// </summary>
        private void wddReportTypes_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (SelectedReportType != null)
            {
                LoadDataToWDDSavedReports(SelectedReportType);
            }
        }

        #endregion

        #region Control Methods

        protected void LoadData()
        {
            if (IsFirstActivation)
            {
                LoadDataToWDDReportTypes();

                if (wddReportTypes.Items.Count > 0)
                {
                    // Example: an empty DerivedReportTypeGUID leaves -1, and so does a GUID not in
                    // the list, because FindByValue gives null and IndexOf finds nothing; either
                    // way item 0 is selected.
                    Int32 index = -1;

                    if (DerivedReportTypeGUID != Guid.Empty)
                    {
                        index = wddReportTypes.Items.IndexOf(wddReportTypes.Items.FindByValue(DerivedReportTypeGUID.ToString()));
                    }

                    wddReportTypes.SelectedIndex = index == -1 ? 0 : index;

                    // Saved reports load for the selected type, whether restored or the fallback
                    // to item 0.
                    if (SelectedReportType != null)
                    {
                        LoadDataToWDDSavedReports(SelectedReportType);                        
                    }
                }

                // Entries whose key is already in the list box, such as those added by
                // RestoreDataFromContainer, are skipped, so keys stay unique.
                Dictionary<String, String> _lstDictReport
                    = UserResultRegister.GetResult("ReportsList") as Dictionary<String, String>;

                if (_lstDictReport != null)
                {
                    foreach (KeyValuePair<String, String> _kv in _lstDictReport)
                    {
                        if (lbAssignedReportsListBox.Items.FindByValue(_kv.Key) == null)
                        lbAssignedReportsListBox.Items.Add(new System.Web.UI.WebControls.ListItem()
                        {
                            Text = _kv.Value,
                            Value = _kv.Key
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Appends to the drop-down without clearing it, which is why it is only called on first
        /// activation.
        /// </summary>
        protected void LoadDataToWDDReportTypes()
        {
            if (DerivedReportTypesList == null)
            {
                return;
            }

            List<System.Web.UI.WebControls.ListItem> listItems = new List<System.Web.UI.WebControls.ListItem> ();
            foreach (Report item in DerivedReportTypesList)
            {
                try
                {
                    string value = item.GUID.ToString();
                    string text = item.Name;

                    // Display text example: Name "Sales" with Title "Monthly" gives "Sales
                    // (Monthly)". A blank Name with Title "Monthly" gives "Monthly", and a Title
                    // equal to the Name leaves "Sales". A report with metadata but no usable Title
                    // and a blank Name is skipped.
                    if (!string.IsNullOrWhiteSpace(item.SharedMetadataXml))
                    {
                        // SingleOrDefault throws when there is more than one ReportTitle element,
                        // and Parse throws on malformed XML. The empty catch then drops just that
                        // report.
                        XElement titleNode = XDocument.Parse(item.SharedMetadataXml).Descendants(XName.Get("ReportTitle")).SingleOrDefault();
                        if (titleNode == null || !titleNode.HasAttributes || titleNode.Attribute(XName.Get("Title")) == null)
                        {
                            if (string.IsNullOrWhiteSpace(text))
                            {
                                continue;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(titleNode.Attribute(XName.Get("Title")).Value))
                        {
                            string labelText = titleNode.Attribute(XName.Get("Title")).Value;
                            if (labelText != text)
                            {
                                if (string.IsNullOrWhiteSpace(text))
                                    text = labelText;
                                else
                                    text = text + " (" + labelText + ")";
                            }
                        }
                    }

                    listItems.Add(new System.Web.UI.WebControls.ListItem(text, value));
                }
                catch { }
            }
            // Sorting by display text, not Name, is what makes drop-down positions differ from
            // DerivedReportTypesList.
            wddReportTypes.Items.AddRange(listItems.OrderBy(i => i.Text).ToArray());
        }

        /// <summary>
        /// Item values are "savedReportGuid - commandObjectId" and text is the name plus a default
        /// marker. Two reports with the same GUID and command object id would make Dictionary.Add
        /// throw.
        /// </summary>
        protected void LoadDataToWDDSavedReports(Report reportType)
        {
            //load saved reports
            SavedReportRaw[] savedReportsArray = reportType != null ? ClientExecutorHolder.Holder.Client.GetSavedReportsByTypeGUID(reportType.GUID) : null;

            if (savedReportsArray != null && savedReportsArray.Length > 0)
            {
                Dictionary<string, string> savedReportsList = new Dictionary<string, string>();
                Int32 idx = -1;

                for (int i = 0; i < savedReportsArray.Length; i++)
                {
                    SavedReportRaw savedReport = savedReportsArray[i];

                    string postFix;
                    if (savedReport.is_global_default && savedReport.is_private_default)
                    {
                        postFix = Texts.Wizard_DashboardCustomization_PrivateAndGlobalDefaulReportMarker;
                    }
                    else if (savedReport.is_private_default)
                    {
                        postFix = Texts.Wizard_DashboardCustomization_PrivateDefaulReportMarker;
                    }
                    else if (savedReport.is_global_default)
                    {
                        postFix = Texts.Wizard_DashboardCustomization_GlobalDefaulReportMarker;
                    }
                    else
                    {
                        postFix = string.Empty;
                    }
                    savedReportsList.Add(string.Format("{0} - {1}", savedReport.savedreport_guid, savedReport.commandobject_id), savedReport.savedreport_name + postFix);

                    // A match on SavedReportGUID overrides any earlier default. Otherwise the
                    // first private or global default wins, and with neither, item 0 is used.
                    // Example: [A global default, B private default, C] selects A, or C when
                    // SavedReportGUID is C's GUID.
                    if (SavedReportGUID != Guid.Empty && savedReport.savedreport_guid.Equals(SavedReportGUID))
                    {
                        idx = i;
                    }
                    else if (idx == -1 && (savedReport.is_private_default || (!savedReport.is_private_default && savedReport.is_global_default)))
                    {
                        idx = i;
                    }
                }

                wddSavedReports.DataSource = savedReportsList;
                wddSavedReports.DataBind();
                wddSavedReports.SelectedIndex = idx == -1 ? 0 : idx;
            }
            else
            {
                // Binding an empty source clears the previous type's saved reports.
                wddSavedReports.DataSource = new Dictionary<Guid, string>();
                wddSavedReports.DataBind();
            }
        }

        #endregion

        #region UI Events

        /// <summary>
        /// List box values become "typeGuid - savedReportGuid - commandObjectId" and text "TypeName
        /// - SavedReportText". A pair already listed is not added again, so StoreDataToContainer
        /// can key a dictionary on the values.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.SelectedReportType != null && wddSavedReports.SelectedItem != null)
            {
                string savedReportGUID = wddSavedReports.SelectedItem.Value;

                if (!string.IsNullOrEmpty(savedReportGUID))
                {
                    // Two or more parts are required, and only the first, the saved-report GUID,
                    // is parsed.
                    string[] result = savedReportGUID.Split(new string[] { " - " }, StringSplitOptions.RemoveEmptyEntries);

                    if (result.Length > 1)
                    {
                        this.SavedReportGUID = new Guid(result[0]);

                        string label = SelectedReportType.Name + " - " + wddSavedReports.SelectedItem.Text;
                        string value = string.Format("{0} - {1}", SelectedReportType.GUID, savedReportGUID);
                        if (lbAssignedReportsListBox.Items.FindByValue(value) == null)
                        {
                            lbAssignedReportsListBox.Items.Add(new System.Web.UI.WebControls.ListItem
                            {
                                Text = label,
                                Value = value
                            });
                        }
                    }
                }
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Selected items are copied out first, because removing from Items while enumerating
            // it would break the enumeration.
            List<System.Web.UI.WebControls.ListItem> items = lbAssignedReportsListBox.Items.Cast<System.Web.UI.WebControls.ListItem>().Where(i => i.Selected).ToList();
            foreach (System.Web.UI.WebControls.ListItem item in items)
            {
                lbAssignedReportsListBox.Items.Remove(item);
            }
        }

        #endregion

        #region IWizardStepPage Methods

        /// <summary>
        /// Writes nothing unless the step is active and a type is selected, so an inactive step
        /// leaves earlier container values untouched.
        /// </summary>
        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();
            if (IsActive && wddReportTypes.SelectedItem != null && !string.IsNullOrEmpty(wddReportTypes.SelectedItem.Value))
            {
                if (!string.IsNullOrWhiteSpace(wddReportTypes.SelectedItem?.Value))
                {
                    DerivedReportTypeGUID = new Guid(wddReportTypes.SelectedItem.Value);
                    WizardReference.SetDataToDataContainer("ReportTypeId", DerivedReportTypeGUID);
                }

                // The saved-report GUID is stored only when the value splits into at least two
                // parts; otherwise the previous container value stays.
                if (!string.IsNullOrWhiteSpace(wddSavedReports.SelectedItem?.Value))
                {
                    string[] split = wddSavedReports.SelectedItem.Value.Split(new string[] { " - " }, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length > 1)
                    {
                        SavedReportGUID = new Guid(split[0]);
                        WizardReference.SetDataToDataContainer("SavedReportTypeGuid", SavedReportGUID);
                    }
                }

                // Values are unique in the list box, so Add cannot hit a duplicate key.
                Dictionary<String, String> _lstDictReport = new Dictionary<String, String>();
                foreach (System.Web.UI.WebControls.ListItem _item in lbAssignedReportsListBox.Items)
                {
                    _lstDictReport.Add(_item.Value, _item.Text);
                }

                WizardReference.SetDataToDataContainer("ReportsList", _lstDictReport);
            }
        }

        /// <summary>
        /// Absent container entries give Guid.Empty and an empty list, which LoadData treats as "no
        /// preselection".
        /// </summary>
        public override void RestoreDataFromContainer()
        {
            base.RestoreDataFromContainer();

            Dictionary<String, String> _lstReport
                = WizardReference.GetDataFromDataContainer("ReportsList"
                ) as Dictionary<String, String> ?? new Dictionary<String, String>();
            DerivedReportTypeGUID = WizardReference.GetDataFromDataContainer("ReportTypeId") != null ? (Guid)WizardReference.GetDataFromDataContainer("ReportTypeId") : Guid.Empty;
            SavedReportGUID = WizardReference.GetDataFromDataContainer("SavedReportTypeGuid") != null ? (Guid)WizardReference.GetDataFromDataContainer("SavedReportTypeGuid") : Guid.Empty;
            // Items are added here; LoadData on first activation skips entries already in the
            // list box.
            foreach (KeyValuePair<String, String> _kv in _lstReport)
            {
                lbAssignedReportsListBox.Items.Add(new System.Web.UI.WebControls.ListItem()
                {
                    Text = _kv.Value,
                    Value = _kv.Key
                });
            }
        }

        #endregion

        protected void AssignedReports_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
