/*
 * Runs one wizard step in which the user picks values for a list criterion from a paged grid of
 * checkboxes. The candidate values come from the criterion's own fixed list, or from a server
 * lookup filtered by the text box and by the selections of the criteria it depends on. They are
 * kept in DataItem._sourceData. The checked state of every row, across all pages, lives in a bool
 * array in session keyed by the step's InfoKey. Paging, filtering, select-all and manual-add each
 * write the visible page's checkboxes into that array, and UpdateItemsSelection then copies the
 * array into DataItem's selector data; all steps share one container in the wizard's data store,
 * so a step can read its dependencies' selections and show a summary of every visible criterion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Resources;
using TormeVan.Base;
using TormeVan.Controls.CriteriaControls;
using TormeVan.CommonUI;
using Common;
using TextBox = System.Web.UI.WebControls.TextBox;

namespace TormeVan.Controls.Wizards
{
    public partial class ListCriteriaSelector : SelrifenBaseWizardStepPageControl
    {
        string infoKey;
        /// <summary>
        /// Cached entry of the comma-separated StepsMap view parameter at this step's index; for
        /// example "a,b,c" with StepIndex 1 gives "b". It stays null when the parameter is missing
        /// or too short, so the lookup is retried on each access, and the session key then becomes
        /// the bare prefix.
        /// </summary>
        public string InfoKey
        {
            get
            {
                if (string.IsNullOrEmpty(infoKey))
                {
                    Param spaParam = WizardReference.GetViewParameterByName("StepsMap");

                    if (spaParam != null && !string.IsNullOrEmpty(spaParam.Value))
                    {
                        string[] steps = spaParam.Value.Split(',');
                        if (steps.Length > StepIndex)
                        {
                            infoKey = steps[StepIndex];
                        }
                    }
                }
                return infoKey;
            }
        }

        /// <summary>
        /// One container shared by every selector step of the wizard, created on first access and
        /// kept in the wizard's DataContainer. ReloadSourceData and RefreshDependency look up other
        /// criteria in it by name.
        /// </summary>
        protected ListCriteriaInfoForWizardContainer CriteriaInfoContainer
        {
            get
            {
                if (!WizardReference.DataContainer.ContainsKey("ListCriteriaInfoContainer"))
                {
                    WizardReference.DataContainer.Add("ListCriteriaInfoContainer", new ListCriteriaInfoForWizardContainer());
                }

                return (WizardReference.DataContainer["ListCriteriaInfoContainer"] as ListCriteriaInfoForWizardContainer);

            }
        }

        /// <summary>
        /// Prefix of the session key that holds the per-row checked states; InfoKey is appended so
        /// that each step keeps a separate array.
        /// </summary>
        private const string CONST_CRITERIA_GRID_VIEW_CS = "CriteriaGridViewCheckState";

        /// <summary>
        /// All and None force every row checked or unchecked; Selected derives each row from
        /// DataItem's current selector data.
        /// </summary>
        protected enum LoadStates { All, None, Selected }

        private ListCriteriaInfoContainerItem _dataItem;
        public ListCriteriaInfoContainerItem DataItem
        {
            get { return _dataItem; }
            set { _dataItem = value; }
        }

        /// <summary>
        /// Binds the source values to the grid and allocates a new session checkbox array of the
        /// same length. Index i is the i-th entry in enumeration order, which is the order the grid
        /// rows are bound in. It ends with UpdateItemsSelection so that the selector data reflects
        /// the states just set.
        /// </summary>
        protected void LoadDataToSourceListBox(LoadStates state)
        {
            var data = new Dictionary<object, string>(DataItem._sourceData);

            if (data == null)
                data = new Dictionary<object, string>();

            CriteriaListGridView.DataSource = data;
            CriteriaListGridView.DataBind();
            CriteriaListGridView.Visible = true;

            var stateKey = CONST_CRITERIA_GRID_VIEW_CS + InfoKey;

            // Set session - state on the Datasource change.
            HttpContext.Current.Session[stateKey] = new bool[data.Count];

            switch (state)
            {
                case LoadStates.All:
                case LoadStates.None:
                    {
                        // All and None differ only in this flag. The session array covers every
                        // page, while the Rows loop reaches only the rows of the page being shown.
                        bool s = state == LoadStates.All;
                        for (int i = 0; i < data.Count; i++)
                        {
                            ((bool[])(HttpContext.Current.Session[stateKey]))[i] = s;
                        }
                        foreach (GridViewRow row in CriteriaListGridView.Rows)
                        {
                            (row.FindControl("CriteriaCheckBox") as CheckBox).Checked = s;
                        }

                        break;
                    }
                case LoadStates.Selected:
                    {
                        // The array was just allocated, so every entry starts false; each one is
                        // then set from whether its key is present in _selectorData.
                        bool[] checkedStates = (bool[])(HttpContext.Current.Session[stateKey]);

                        int i = 0;
                        foreach (KeyValuePair<object, string> objectStringPair in data)
                        {
                            if (DataItem._selectorData.Count > 0)
                            {
                                if (DataItem._selectorData.ContainsKey(objectStringPair.Key))
                                {
                                    checkedStates[i] = true;
                                }
                                else
                                {
                                    checkedStates[i] = false;
                                }
                            }
                            else
                            {
                                checkedStates[i] = false;
                            }
                            i++;
                        }

                        // update check boxes states with checkedStates on the page
                        int startRecord;
                        int endRecord;
                        // Maps the current page to array positions. Example: PageSize 10,
                        // PageIndex 2 and 25 values give start 20 and end 29, clamped to 24, so
                        // the five rows on the page take entries 20 to 24. With no data the end is
                        // -1 and the loop does nothing.
                        startRecord = CriteriaListGridView.PageIndex * CriteriaListGridView.PageSize;
                        endRecord = startRecord + CriteriaListGridView.PageSize - 1;
                        if (endRecord > (data.Count - 1))
                        {
                            endRecord = (data.Count - 1);
                        }

                        for (int k = 0; k <= (endRecord - startRecord); k++)
                        {
                            (CriteriaListGridView.Rows[k].FindControl("CriteriaCheckBox") as CheckBox).Checked = checkedStates[startRecord + k];
                        }

                        break;
                    }
                default:
                    throw new System.NotImplementedException("LoadDataToSourceListBox unsupported state");
            }

            // Writes the page's checkboxes back into the array, then adds or removes every source
            // key in DataItem's selector data to match.
            UpdateItemsSelection();
        }

        /// <summary>
        /// When this handler runs, PageIndex still holds the page being left, so that page's
        /// checkbox states are saved into the session array first. Without this step, changes made
        /// on that page would be lost when the grid rebinds. After rebinding to the new page index,
        /// the new page's checkboxes are restored from the array.
        /// </summary>
        protected void CriteriaListGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            var stateKey = CONST_CRITERIA_GRID_VIEW_CS + InfoKey;
            bool[] checkedStates = (bool[])(HttpContext.Current.Session[stateKey]);

            var data = new Dictionary<object, string>(DataItem._sourceData);
            if (data == null)
                data = new Dictionary<object, string>();

            int startRecord;
            int endRecord;
            startRecord = CriteriaListGridView.PageIndex * CriteriaListGridView.PageSize;
            endRecord = startRecord + CriteriaListGridView.PageSize - 1;
            if (endRecord > (data.Count - 1))
            {
                endRecord = (data.Count - 1);
            }

            for (int i = 0; i <= (endRecord - startRecord); i++)
            {
                bool state = (CriteriaListGridView.Rows[i].FindControl("CriteriaCheckBox") as CheckBox).Checked;
                checkedStates[startRecord + i] = state;
            }

            CriteriaListGridView.DataSource = data;
            // PageIndex must be set before DataBind so that the grid renders the requested page's
            // rows.
            CriteriaListGridView.PageIndex = e.NewPageIndex;
            CriteriaListGridView.DataBind();
            CriteriaListGridView.Visible = true;

            // update check boxes states with checkedStates on the page
            startRecord = CriteriaListGridView.PageIndex * CriteriaListGridView.PageSize;
            endRecord = startRecord + CriteriaListGridView.PageSize - 1;
            if (endRecord > (data.Count - 1))
            {
                endRecord = (data.Count - 1);
            }
            for (int i = 0; i <= (endRecord - startRecord); i++)
            {

                (CriteriaListGridView.Rows[i].FindControl("CriteriaCheckBox") as CheckBox).Checked = checkedStates[startRecord + i];
            }
        }

        /// <summary>
        /// Refetches the candidate values and stores them as DataItem's source data. It then clears
        /// the reload flag set by Dependence_Changed and rebinds the grid in the given state.
        /// </summary>
        protected void ReloadSourceData(LoadStates state)
        {
            Dictionary<string, Entities.QueryCriteriaItem> dependencyCriteriaItems = null;
            // Each dependency with a non-empty selection becomes a query criterion that carries
            // its selected values and its In/Not In negation. Dependencies with nothing selected
            // are left out, so they do not restrict the lookup.
            if (DataItem._criteriaInfo.Dependencies != null && DataItem._criteriaInfo.Dependencies.Count > 0)
            {
                dependencyCriteriaItems = new Dictionary<string, Entities.QueryCriteriaItem>();
                foreach (var dName in DataItem._criteriaInfo.Dependencies)
                {
                    var depend = CriteriaInfoContainer.GetDataItemByName(dName);
                    if (depend != null && depend._selectorData != null && depend._selectorData.Count > 0)
                    {

                        ListCriteriaInfo dependCriteriaInfo = new ListCriteriaInfo(null, null, null) { IsNegated = depend._isNegated };
                        dependCriteriaInfo.AddData(depend._selectorData);
                        dependencyCriteriaItems.Add(dName, dependCriteriaInfo.ConvertToQueryCriteriaItem());
                    }
                }
            }

            var data = new Dictionary<object, string>();


            // Get Data from SRV
            Entities.LookupItem[] lookup = null;
            // A criterion with a fixed AvailableValues list is filtered locally. Otherwise the
            // server lookup receives the criteria name, the qualifier, the trimmed filter text and
            // the dependency criteria. When neither applies, the source becomes empty.
            if (DataItem._criteriaInfo != null)
            {
                if (DataItem._criteriaInfo.AvailableValues != null)
                {
                    lookup = GetAvailableValues();
                }
                else if (!string.IsNullOrEmpty(DataItem._criteriaInfo.CriteriaName))
                {
                    lookup = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(DataItem._criteriaInfo.CriteriaName,
                        DataItem._criteriaInfo.Qualifier, FilterTextBox.Text.Trim(), dependencyCriteriaItems);
                }
            }
            if (lookup != null)
            {
                foreach (var val in lookup)
                {
                    // Each key is the numeric Id, or the Name when the Id is 0, and the first item
                    // with a given key wins. Example: {Id 0, Name "x"} and {Id 7, Name "y"} give
                    // the keys "x" and 7.
                    object key = val.Id == 0 ? (val.Name as object) : val.Id;
                    if (!data.ContainsKey(key))
                        data.Add(key, val.Name);
                }
            }

            DataItem._sourceData = data;
            DataItem._needsReloadSourceData = false;

            LoadDataToSourceListBox(state);
        }

        /// <summary>
        /// Keeps the values whose Name begins with the untrimmed filter text, compared
        /// case-sensitively; an empty filter keeps them all.
        /// </summary>
        private Entities.LookupItem[] GetAvailableValues()
        {
            return DataItem._criteriaInfo.AvailableValues.Where(val => val.Name.StartsWith(FilterTextBox.Text)).ToArray();
        }

        protected void ClearSource()
        {
            DataItem._sourceData = new Dictionary<object, string>();
        }

        protected void ClearSelector()
        {
            DataItem.ClearSelectorData();
        }

        /// <summary>
        /// Registers this control with the shared container and sets up the step from its
        /// criterion. The In/Not In cell shows only when empty selection is allowed, the listed
        /// titles get no Select All box, and the zone assignment criterion gets no radio buttons.
        /// Both radio buttons share one handler, so a change to either one updates the negation.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            CriteriaInfoContainer.RegisterControl(this);
            trInNotIn.Visible = DataItem._criteriaInfo.AllowEmptySelection;

            SelectAll.CheckedChanged += new EventHandler(SelectAll_CheckedChanged);

            if (DataItem._criteriaInfo.CriteriaTitle == "Assets" || DataItem._criteriaInfo.CriteriaTitle == "Media Servers" ||
                DataItem._criteriaInfo.CriteriaTitle == "Media Libraries" || DataItem._criteriaInfo.CriteriaTitle == "Virtual Machines" ||
                    DataItem._criteriaInfo.CriteriaTitle == "Policy Names" || DataItem._criteriaInfo.CriteriaTitle == "Storage Units" ||
                    DataItem._criteriaInfo.CriteriaTitle == "Storage Groups")
            {
                SelectAll.Visible = false;
            }
            if (DataItem._criteriaInfo.CriteriaTitle == "Assign to Zone(s)")
            {
                RadioButtonIn.Visible = false;
                RadioButtonNotIn.Visible = false;
            }

            RadioButtonIn.CheckedChanged += new EventHandler(RadioButtonIn_CheckedChanged);
            RadioButtonNotIn.CheckedChanged += new EventHandler(RadioButtonIn_CheckedChanged);
        }

        /// <summary>
        /// The summary and warning are rebuilt on every render, after postback handlers have
        /// changed the selections.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            RefreshDependency();
        }

        /// <summary>
        /// Passes the client ids of the two hidden fields to the client-side scroll helpers. The
        /// first script is bound to scroll events on every div; the second runs only on postback.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var scrollPosCtrl = ScrollPos.ClientID;
            var scrollElemCtrl = ScrollElem.ClientID;
            
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SetScrollPosition",
                  string.Format(@"$(function() {{$('div').on('scroll', function(event) {{Selrifen.Utils.SetScrollPosition(this, '{0}', '{1}');}}); }});", scrollPosCtrl, scrollElemCtrl), true);
            

            if (this.Page.IsPostBack)
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ScrollToPosition",
                    string.Format(@"Selrifen.Utils.ScrollToPosition('{0}', '{1}');", scrollPosCtrl, scrollElemCtrl), true);
        }

        /// <summary>
        /// A null DataItem stops the step with an exception. On first activation, the stored
        /// negation is copied into the radio buttons. The source is reloaded in Selected state,
        /// keeping the current selection checked, either on first activation or when a dependency
        /// change has flagged it.
        /// </summary>
        protected override void OnStepActivated()
        {
            base.OnStepActivated();

            if (DataItem == null)
                throw new Exception("Null data item");

            if (IsFirstActivation)
            {
                RadioButtonIn.Checked = !DataItem._isNegated;
                RadioButtonNotIn.Checked = DataItem._isNegated;
            }

            if (IsFirstActivation || (DataItem._needsReloadSourceData))
            {
                ReloadSourceData(LoadStates.Selected);
            }

            (WizardReference as WizardFX).ReloadedUpdatePanelID = DataItem._criteriaInfo.UpdateCriteriaPanelID;
        }

        /// <summary>
        /// Adds one summary entry for each criterion in the container that is not hidden. Each
        /// entry is headed by its title, optional qualifier and mode, for example "Assets - X:
        /// Excluding", followed by its selected names in sorted order; criteria with nothing
        /// selected still get a header. It then shows a warning listing titles whenever
        /// DataItem.GetAffectedDependentItems returns any items.
        /// </summary>
        private void RefreshDependency()
        {

            if (CriteriaInfoContainer != null && CriteriaInfoContainer._dataInfo != null && CriteriaInfoContainer._dataInfo.Count > 0)
            {
                foreach (var depend in CriteriaInfoContainer._dataInfo)
                {
                    if (!depend.Value._criteriaInfo.IsHidden)
                    {
                        Common.CategorySelectedValues selectedValues = new Common.CategorySelectedValues();
                        string csQualifire = string.IsNullOrEmpty(depend.Value._criteriaInfo.Qualifier)
                                                  ? string.Empty
                                                  : " - " + depend.Value._criteriaInfo.Qualifier;
                        selectedValues.Header = depend.Value._criteriaInfo.CriteriaTitle + csQualifire;
                        selectedValues.Header +=
                            depend.Value._isNegated ? ": Excluding" : ": Including";

                        if (depend.Value._selectorData.Count > 0)
                        {
                            selectedValues.Values = new List<string>(depend.Value._selectorData.Values);
                            selectedValues.Values.Sort();
                        }

                        SelectedValuesList.Data.Add(selectedValues);
                    }
                }
            }

            if (DataItem != null)
            {
                List<ListCriteriaInfoContainerItem> affectedDependentItems = new List<ListCriteriaInfoContainerItem>();

                DataItem.GetAffectedDependentItems(ref affectedDependentItems);
                if (affectedDependentItems.Count > 0)
                {
                    WarningMsgLabel.Visible = true;
                    WarningMsgLabel.Text =
                        string.Format(Resources.Texts.Wizard_ListCriteriaSelector_WarnNote,
                                      string.Join(", ", affectedDependentItems.ConvertAll(item => item._criteriaInfo.CriteriaTitle).ToArray())
                                      );
                }
                else if (string.IsNullOrEmpty(WarningMsgLabel.Text))
                {
                    // The label is hidden only while it has no text, so a not-found message set by
                    // ManualAddButton_Click stays visible.
                    WarningMsgLabel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Indexes the source values by trimmed lower-case name and maps each name to every
        /// position where it occurs; for example "Srv1" at 0 and " srv1 " at 3 give "srv1" -&gt;
        /// [0, 3]. Blank names are logged and skipped but still advance the position, so positions
        /// stay aligned with the session checkbox array.
        /// </summary>
        private IDictionary<string, List<int>> GetRowIndexByName()
        {
            IDictionary<string, List<int>> row_index = new Dictionary<string, List<int>>();

            if (null != DataItem._sourceData)
            {
                int ind = 0;
                foreach (var key in DataItem._sourceData.Keys)
                {
                    string name = DataItem._sourceData[key];
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        global::Common.Log.Info(string.Format("Found empty name for key:'{0}'", key.ToString()));
                    }
                    else
                    {
                        name = name.Trim().ToLower();
                        if (!row_index.ContainsKey(name))
                        {
                            List<int> list = new List<int>();
                            if (null != list)
                            {
                                list.Add(ind);
                                row_index.Add(name, list);
                            }
                            else
                            {
                                global::Common.Log.Error(string.Format("Failed to create row index list for {0} in ListCriteriaSelector", name));
                            }

                        }
                        else
                            row_index[name].Add(ind);
                    }

                    ind++;
                }
            }
            return row_index;
        }

        /// <summary>
        /// Checks the values whose names the user typed as a comma-separated list, matched after
        /// trimming and without regard to case. It only adds checks and never clears one.
        /// </summary>
        protected void ManualAddButton_Click(object sender, EventArgs e)
        {
            StringBuilder ignored_names = new StringBuilder();
            string[] nameArr;
            string manualAddItemsString = NamesTextBox.Text;
            if (!string.IsNullOrEmpty(manualAddItemsString) && null != DataItem._sourceData)
            {
                nameArr = manualAddItemsString.Split(new char[] { ',' });
                if (nameArr != null)
                {
                    IDictionary<string, List<int>> row_index = GetRowIndexByName();

                    int name_count = 0;
                    // Bounds of the visible page, used to find which matched positions also have a
                    // checkbox shown on screen.
                    int StartRecord = (CriteriaListGridView.PageIndex * CriteriaListGridView.PageSize);
                    int EndRecord = StartRecord + CriteriaListGridView.PageSize - 1;
                    if (EndRecord > (DataItem._sourceData.Count - 1))
                    {
                        EndRecord = (DataItem._sourceData.Count - 1);
                    }

                    bool[] checkedStates =
                        ((bool[])(HttpContext.Current.Session[CONST_CRITERIA_GRID_VIEW_CS + InfoKey]));

                    foreach (var name in nameArr)
                    {
                        if (string.IsNullOrWhiteSpace(name))
                            continue;

                        string lowcase_name = name.Trim().ToLower();
                        if (row_index.ContainsKey(lowcase_name))
                        {
                            if (null != row_index[lowcase_name])
                            {

                                foreach (int ind in row_index[lowcase_name])
                                {
                                    // Both the array and the visible checkbox are set.
                                    // UpdateItemsSelection below copies the visible page's
                                    // checkboxes back over the array, so setting only the array
                                    // would be undone for rows on this page.
                                    checkedStates[ind] = true;
                                    if (StartRecord <= ind && ind <= EndRecord)
                                        (CriteriaListGridView.Rows[ind - StartRecord].FindControl("CriteriaCheckBox") as CheckBox).Checked = true;
                                }
                            }
                        }
                        else
                        {
                            // Unmatched names are collected into one HTML-encoded warning.
                            // Example: the input "a, x, y" with only "a" present produces the lead
                            // sentence followed by " x, y".
                            if (!string.IsNullOrEmpty(lowcase_name))
                            {
                                if (name_count == 0)
                                {
                                    ignored_names.Append(@"Following value(s) not found in list will not be added to selection:");
                                }
                                else
                                {
                                    ignored_names.Append(@",");
                                }
                                ignored_names.Append(string.Format(@" {0}", HttpUtility.HtmlEncode(lowcase_name)));
                                name_count++;
                            }
                        }
                    }
                }

                UpdateItemsSelection();
            }

            // Replaces any earlier warning text, and an empty result hides the label.
            WarningMsgLabel.Text = ignored_names.ToString();
            if (string.IsNullOrEmpty(WarningMsgLabel.Text))
            {
                WarningMsgLabel.Visible = false;
            }
            else
            {
                WarningMsgLabel.Visible = true;
            }
        }
        /// <summary>
        /// Not In is selected exactly when In is not, so the negation flag is the inverse of
        /// RadioButtonIn.
        /// </summary>
        private void RadioButtonIn_CheckedChanged(object sender, System.EventArgs e)
        {
            DataItem.ChangeNegate(!RadioButtonIn.Checked);
        }

        /// <summary>
        /// Refetches the source with the current filter before checking or unchecking every row.
        /// Through LoadDataToSourceListBox, it then adds or removes every fetched key in the
        /// selection.
        /// </summary>
        protected void SelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (SelectAll.Checked)
                ReloadSourceData(LoadStates.All);
            else
                ReloadSourceData(LoadStates.None);
        }

        protected void FilterButton_Click(object sender, EventArgs e)
        {
            ReloadSourceData(LoadStates.Selected);
        }

        /// <summary>
        /// Takes the None path: every value in the refreshed source is unchecked and removed from
        /// the selection.
        /// </summary>
        protected void ClearButton_Click(object sender, EventArgs e)
        {
            SelectAll.Checked = false;
            SelectAll_CheckedChanged(null, null);
        }

        /// <summary>
        /// Handles a change to a criterion this one depends on. The old source is always dropped,
        /// and a reload is flagged for the next activation. The selection is also cleared on an Add
        /// while the dependency holds exactly one value or is negated, on a Remove while it is
        /// non-empty and not negated, or on a negation change while it is non-empty. For example,
        /// an Add that leaves a non-negated dependency with three values keeps this selection.
        /// </summary>
        public void Dependence_Changed(ChangesType changesType, ListCriteriaInfoContainerItem dataItemDepend)
        {
            ClearSource();

            if (((changesType == ChangesType.Add) && (dataItemDepend._selectorData.Count == 1 || dataItemDepend._isNegated))
                || (changesType == ChangesType.Remove && dataItemDepend._selectorData.Count > 0 && !dataItemDepend._isNegated)
                || (changesType == ChangesType.ChangeNegate && dataItemDepend._selectorData.Count > 0))
            {
                ClearSelector();
            }

            DataItem._needsReloadSourceData = true;
        }

        /// <summary>
        /// Adds DataItem to items once, only when it has a selection, and then lets DataItem add
        /// its own affected items. Nothing is added when the selection is empty, and a null list is
        /// rejected.
        /// </summary>
        public void GetAffectedDependentItems(ref List<ListCriteriaInfoContainerItem> items)
        {
            if (items == null)
                throw new ArgumentNullException();

            if (DataItem._selectorData.Count > 0)
            {
                if (!items.Contains(DataItem))
                    items.Add(DataItem);

                DataItem.GetAffectedDependentItems(ref items);
            }
        }

        protected void ApplySelectionButton_Click(object sender, EventArgs e)
        {
            UpdateItemsSelection();
        }

        /// <summary>
        /// Saves the visible page's checkboxes into the session array. It then walks every source
        /// value in enumeration order, adding checked keys to DataItem's selector data and removing
        /// unchecked ones. Selector keys that are absent from the current source are left as they
        /// are.
        /// </summary>
        public override void UpdateItemsSelection()
        {
            var data = new Dictionary<object, string>(DataItem._sourceData);

            if (data == null)
                data = new Dictionary<object, string>();

            int startRecord;
            int endRecord;
            startRecord = CriteriaListGridView.PageIndex * CriteriaListGridView.PageSize;
            endRecord = startRecord + CriteriaListGridView.PageSize - 1;
            if (endRecord > (data.Count - 1))
            {
                endRecord = (data.Count - 1);
            }

            // save states of the checkboxes on pages
            var stateKey = CONST_CRITERIA_GRID_VIEW_CS + InfoKey;
            bool[] checkedStates = (bool[])(HttpContext.Current.Session[stateKey]);
            for (int i = 0; i <= (endRecord - startRecord); i++)
            {
                bool state = (CriteriaListGridView.Rows[i].FindControl("CriteriaCheckBox") as CheckBox).Checked;
                checkedStates[startRecord + i] = state;
            }

            if (data.Count > 0)
            {
                int i = 0;
                foreach (KeyValuePair<object, string> objectStringPair in data)
                {
                    bool state = ((bool[])(HttpContext.Current.Session[stateKey]))[i];
                    object key = objectStringPair.Key;
                    if (state)
                    {
                        DataItem.AddSelectorItem(key, objectStringPair.Value);
                    }
                    else
                    {
                        DataItem.RemoveSelectorItem(key);
                    }

                    i++;
                }
            }
        }

    }
}
