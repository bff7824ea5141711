/*
 * Binds the drop-downs of this backup-server wizard step and writes the chosen values back into
 * the "SavedServersData" hashtable in the wizard's data container. Page_Load rebuilds the DUS list
 * on every load. The other lists are filled only when empty, and they are preselected from that
 * hashtable at that point. The fallback for a new server (no "hostnode_id") is a fixed default,
 * and a multi-server edit gets "(leave property as is)" entries. StoreDataToContainer runs
 * StoreLogLevel first because that method creates the hashtable when it is missing, and Save
 * indexes it directly. In edit wizards, a changed log level is recorded under "DynamicControls",
 * and OnPreRender uses that record to restyle the list.
 */
#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using System.Web.UI.HtmlControls;
using System.Linq;
#endregion

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// Wizard step for setting the host DUS, log level, collection period, chunk size,
    /// server group and in-progress job handling of backup servers.
    /// </summary>
    public partial class EditServerSettings : SelrifenBaseWizardStepPageControl
    {
        #region Private
        /// <summary>
        /// Set from the selected days-back value in ddlDaysBack_TextChanged and cached under
        /// "updatedays".
        /// </summary>
        private string updateDaysDefault = string.Empty;
        private string chunkSizeHours = string.Empty;
        /// <summary>
        /// Cached under "run_in_progress_with_backup" by RunInProgress_TextChanged; the shown code
        /// never reassigns it.
        /// </summary>
        private string runInProgressWithBackupDefault = "1";
        private ServerGroup[] _serverGroups;
        #region Properties

        /// <summary>
        /// Fetched from the client on first access and reused afterwards, so the service is called
        /// at most once per control instance.
        /// </summary>
        private ServerGroup[] ServerGroups
        {
            get
            {
                if (_serverGroups == null)
                {
                    _serverGroups = ClientExecutorHolder.Holder.Client.GetServerGroupList();
                }
                return _serverGroups;
            }
        }

        #endregion

        #endregion

        #region Event Handling
        /// <summary>
        /// Runs in PreRender, after load and postback events, so it sees the change record written
        /// during this request's StoreDataToContainer.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (WizardReference.TypeWizardControl == TypeOfWizard.Edit)
            {
                SelectChangedControls();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Recorded only when absent, so the wizard type from the first load is kept on later
            // loads.
            if (WizardReference.GetDataFromDataContainer("LoadWizard") == null)
            {
                WizardReference.SetDataToDataContainer("LoadWizard", WizardReference.TypeWizardControl);
            }
            lblSelectDUS.Text = Resources.Texts.Wizard_SelectDUSServer;
            lblDCSWarningMessage.Text = Resources.Texts.Wizard_Add_Server_DCSChange;

            // Binds the DUS list first and reapplies the stored host node when that list had no
            // prior selection.
            SetDefaultValues();

            // Each of these returns early once its list has items, so stored values are
            // preselected only on the first fill; later selections come from posted state.
            BindLogLevel();
            BindCollectionDaysBack();
            BindChunkSizes();
            BindServerGroups();
            BindRunInProgressWithBackup();
            // A changed backup product forces the in-progress list to be re-evaluated even though
            // it already has items. This covers its selection, enabled state and visibility. The
            // flag is then cleared so the re-evaluation happens once per change.
            if (BackupProductChanged())
            {
                SetRunInProgressWithBackupFlag();
                ResetBackupProductChangedFlag();
            }
            if (WizardReference.TypeWizardControl == TypeOfWizard.Edit)
            {
                ddlLogging.Attributes.Add("onchange", "DropDownListSelect(this, null);");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The server-side handler marks the log level list as changed when its selection
            // changes on postback.
            ddlLogging.SelectedIndexChanged += new EventHandler(ddlLogging_SelectedIndexChanged);
        }
        #endregion

        #region Save/Load Data
        /// <summary>
        /// Order matters: StoreLogLevel creates "SavedServersData" if missing before Save indexes
        /// it. If Save throws for a missing DUS, the period, chunk size, group and in-progress
        /// values are not stored.
        /// </summary>
        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();
            StoreLogLevel();
            Save();
            SavePeriod();
            SaveChunkSize();
            SaveServerGroup();
            SaveRunInProgresssWithBackup();
        }

        public override void RestoreDataFromContainer()
        {
            base.RestoreDataFromContainer();

            // Only the log level is reselected here; the other lists take their selection from the
            // stored values when they are first bound.
            Hashtable values = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            if (values != null)
            {
                object priority = values["debuglevel"];
                if (priority != null)
                {
                    ListItem selectedItem = ddlLogging.Items.FindByValue(priority.ToString());
                    if (selectedItem != null)
                    {
                        ddlLogging.SelectedIndex = ddlLogging.Items.IndexOf(selectedItem);
                    }
                }
            }
        }

        private bool BackupProductChanged()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            // True only when the key exists and holds a boxed true; a stored value that is not a
            // bool makes the cast throw.
            return savedServerData != null && savedServerData.ContainsKey("backup_product_changed") && (bool)savedServerData["backup_product_changed"];
        }

        private void ResetBackupProductChangedFlag()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            // SaveValueToContainer ignores a missing hashtable, so no key is created in that case.
            SaveValueToContainer(savedServerData, "backup_product_changed", false);
        }

        private void StoreLogLevel()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            if (savedServerData == null)
            {
                savedServerData = new Hashtable();
                WizardReference.SetDataToDataContainer("SavedServersData", savedServerData);
            }

            // An empty selection counts as 0; choosing "(leave property as is)" gives -1.
            int currentVal = string.IsNullOrEmpty(ddlLogging.SelectedValue) ? 0 : int.Parse(ddlLogging.SelectedValue);

            // update dynamic control list for edit wizards
            if (WizardReference.TypeWizardControl == TypeOfWizard.Edit)
            {
                var dynamicControls = WizardReference.GetDataFromDataContainer("DynamicControls") as Hashtable;
                if (dynamicControls == null)
                {
                    dynamicControls = new Hashtable();
                    WizardReference.SetDataToDataContainer("DynamicControls", dynamicControls);
                }
                // A missing stored level counts as 0. For example, with a stored level of 2,
                // choosing 3 records 3 for ddlLogging. Switching back to 2 on a later store
                // updates that entry to 2 rather than removing it, so the list stays marked.
                var existingPriority = savedServerData.ContainsKey("debuglevel") ? int.Parse(savedServerData["debuglevel"].ToString()) : 0;

                if (existingPriority != currentVal)
                {
                    if (!dynamicControls.ContainsKey(ddlLogging.ID))
                    {
                        dynamicControls.Add(ddlLogging.ID, currentVal);
                    }
                    else
                    {
                        dynamicControls[ddlLogging.ID] = currentVal;
                    }
                }
            }

            // The level is stored for every wizard type, after the change check so the comparison
            // uses the previous value.
            if (!savedServerData.ContainsKey("debuglevel"))
            {
                savedServerData.Add("debuglevel", currentVal);
            }
            else
            {
                savedServerData["debuglevel"] = currentVal;
            }
        }

        private void SelectChangedControls()
        {
            var dynamicControls = WizardReference.GetDataFromDataContainer("DynamicControls") as Hashtable;
            if (dynamicControls != null && dynamicControls.ContainsKey(ddlLogging.ID))
            {
                // Replaces any existing classes with "Changed", unlike the SelectedIndexChanged
                // handler, which prepends it.
                ddlLogging.CssClass = "Changed";
            }
        }

        private void SavePeriod()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            int daysBack;
            // Only positive day counts are written; "(leave property as is)" (-1) leaves any
            // stored "updatedays" untouched.
            if (int.TryParse(ddlDaysBack.SelectedItem.Value, out daysBack) && daysBack > 0)
            {
                SaveValueToContainer(savedServerData, "updatedays", daysBack);
            }
        }

        private void SaveChunkSize()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            int chunkSize;
            // Positive hours are stored as given. -2 "(use global default)" stores the key with a
            // null value. -1 "(leave property as is)" writes nothing.
            if (int.TryParse(ddlChunkSize.SelectedItem.Value, out chunkSize))
            {
                if (chunkSize > 0)
                {
                    SaveValueToContainer(savedServerData, "backup_collect_chunksize_hours", chunkSize);
                }
                else if(chunkSize == -2)
                {
                    SaveValueToContainer(savedServerData, "backup_collect_chunksize_hours", null);
                }
            }
        }

        private void SaveServerGroup()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            int serverGroupId;
            // Any parsed value is written, including 0 for Unassigned and -1 for "(leave property
            // as is)".
            if (int.TryParse(ddlServerGroup.SelectedItem.Value, out serverGroupId))
            {
                SaveValueToContainer(savedServerData, "servergroup_id", serverGroupId);
            }
        }

        private void SaveRunInProgresssWithBackup()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            int runInProgress;
            // Stores 1 (run), 0 (do not run) or -1 (leave as is) exactly as selected.
            if (int.TryParse(ddlRunInProgressAfterBackup.SelectedItem.Value, out runInProgress))
            {
                SaveValueToContainer(savedServerData, "run_in_progress_with_backup", runInProgress);
            }
        }

        /// <summary>
        /// Adds the key or overwrites its value; a null hashtable makes this a no-op.
        /// </summary>
        private void SaveValueToContainer(Hashtable container, string key, object value)
        {
            if(container != null)
            {
                if(!container.ContainsKey(key))
                {
                    container.Add(key, value);
                }else
                {
                    container[key] = value;
                }
            }
        }

        private void Save()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;

            int outData;
            // The host DUS is required: an empty or non-numeric value aborts the store with an
            // ApplicationException. The inserted "-1" entry parses, so it is stored as -1.
            if (int.TryParse(wddDusList.SelectedValue, out outData) == false)
                throw new ApplicationException(string.Format("Failed to save server. {0}", Resources.Texts.Wizard_Add_Server_RequiredDUS));

            if (!savedServerData.ContainsKey("hostnode_id"))
                savedServerData.Add("hostnode_id", outData);
            else
                savedServerData["hostnode_id"] = outData;
        }
        #endregion

        #region Initial values
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();

            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
                      
            // Returns the DUS selection held before the list was rebound, or -1 if there was none.
            int preselectedDusId = BindDUSServers();

            if (savedServerData != null)
            {
                // The stored host node is applied only when the rebind kept no earlier selection.
                // A value missing from the list makes IndexOf yield -1.
                if (savedServerData.ContainsKey("hostnode_id") && preselectedDusId == -1)
                {
                    wddDusList.SelectedIndex = wddDusList.Items.IndexOf(wddDusList.Items.FindByValue(savedServerData["hostnode_id"].ToString()));
                }
            }
        }
        #endregion

        #region Utility methods
        /// <summary>
        /// The indexer adds the key or overwrites it.
        /// </summary>
        private void SaveToCache(string value, Dictionary<string, string> cache, string cacheItem)
        {
            cache[cacheItem] = value;
        }

        /// <summary>
        /// Unlike the other binders, this rebinds on every call so the list follows the current
        /// product ids. Without "ProductId" in the container it leaves the list untouched and
        /// returns -1.
        /// </summary>
        private int BindDUSServers()
        {
            if(WizardReference.GetDataFromDataContainer("ProductId") == null)
            {
                return -1;
            }
            int existingSelection = -1;
            if (wddDusList.Items.Count > 0 && wddDusList.SelectedIndex != -1)
            {
                // Captured before DataBind replaces the items; int.Parse throws on a non-numeric
                // selected value.
                existingSelection = int.Parse(wddDusList.SelectedValue);
            }

            int[] productIds = (int[])WizardReference.GetDataFromDataContainer("ProductId");

            DUS[] dusList = ClientExecutorHolder.Holder.Client.GetDUSListForProducts(productIds);
            foreach (DUS dus in dusList)
            {
                // Trims the names on the returned DUS objects themselves before they are bound as
                // display text.
                dus.DUSName = dus.DUSName.Trim();
            }
            wddDusList.DataSource = dusList;
            wddDusList.DataValueField = "Id";
            wddDusList.DataTextField = "DUSName";
            wddDusList.DataBind();

            // The earlier choice is restored only if that id is still offered by the new product
            // set.
            if (existingSelection != -1 && wddDusList.Items.FindByValue(existingSelection.ToString()) != null)
            {
                SetSelectedItem(wddDusList, existingSelection);
            }


            // The leave-as-is entry is offered only for a multi-server edit covering more than one
            // server when there is more than one DUS. It is inserted after binding so it sits at
            // index 0.
            if ((WizardReference is MultiServerEditWizardFX) && (dusList.Length > 1) && ((WizardReference as MultiServerEditWizardFX).ServerCount > 1))
            {
                wddDusList.Items.Insert(0, new ListItem("(leave property as is)", (-1).ToString()));
            }

            // Returned even when that id was dropped by the rebind, which stops SetDefaultValues
            // from reapplying the stored host node.
            return existingSelection;
        }

        private void BindLogLevel()
        {
            if (ddlLogging.Items.Count > 0)
            {
                return; // only add items once
            }

            // Each pair carries the enum member name as Key (display text) and its numeric value
            // as Value.
            List<KeyValuePair<string, int>> pairs = UtilsWebUI.GetPairFromEnum(typeof(TormeVan.CommonUI.EDebugLevel));

            ddlLogging.DataSource = pairs;
            ddlLogging.DataTextField = "Key";
            ddlLogging.DataValueField = "Value";
            ddlLogging.DataBind();

            SetDefaultLogLevel();
        }

        private void BindCollectionDaysBack()
        {
            if (ddlDaysBack.Items.Count > 0)
            {
                return; // only add items once
            }
            ddlDaysBack.Items.Add(new ListItem("(leave property as is)", (-1).ToString()));
            // Resulting values are "-1" followed by "1" to "8".
            for (int i = 1; i <= 8; i++)
            {
                ddlDaysBack.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
            ddlDaysBack.DataTextField = "Key";
            ddlDaysBack.DataValueField = "Value";
            ddlDaysBack.DataBind();

            SetDaysBack();
        }

        private void BindChunkSizes()
        {
            if (ddlChunkSize.Items.Count > 0)
            {
                return; // only add items once
            }
            ddlChunkSize.Items.Add(new ListItem("(leave property as is)", (-1).ToString()));
            ddlChunkSize.Items.Add(new ListItem("(use global default)", (-2).ToString()));
            // Values are -1, -2, then 1 to 12 hours, followed by 24, 36, 48, 60 and 72 (i * 12 for
            // i = 2..6).
            for (int i = 1; i <= 12; i++)
            {
                ddlChunkSize.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
            for (int i = 2; i <= 6; i++)
            {
                ddlChunkSize.Items.Add(new ListItem((i * 12).ToString(), (i * 12).ToString()));
            }
            ddlChunkSize.DataTextField = "Key";
            ddlChunkSize.DataValueField = "Value";
            ddlChunkSize.DataBind();

            SetChunkSize();
        }

        private void BindServerGroups()
        {
            if (ddlServerGroup.Items.Count > 0)
            {
                return; // only add items once
            }

            // The leave-as-is entry appears only when a multi-server wizard edits more than one
            // server; "Unassigned" always has value 0.
            if ((WizardReference is MultiServerEditWizardFX) && ((WizardReference as MultiServerEditWizardFX).ServerCount > 1))
            {
                ddlServerGroup.Items.Add(new ListItem("(leave property as is)", (-1).ToString()));
            }
            ddlServerGroup.Items.Add(new ListItem("Unassigned", "0"));

            foreach (var sg in ServerGroups)
            {
                var item = new ListItem(sg.Name, sg.ID.ToString());
                // The group description is shown as the item's tooltip.
                item.Attributes.Add("title", sg.Desc);
                ddlServerGroup.Items.Add(item);
            }
            ddlServerGroup.DataTextField = "Key";
            ddlServerGroup.DataValueField = "Value";
            ddlServerGroup.DataBind();

            SetServerGroup();
        }

        private void BindRunInProgressWithBackup()
        {
            if (ddlRunInProgressAfterBackup.Items.Count > 0)
            {
                return; // only add items once
            }
            ddlRunInProgressAfterBackup.Items.Add(new ListItem("(leave property as is)", (-1).ToString()));
            ddlRunInProgressAfterBackup.Items.Add(new ListItem("Run In Progress Jobs", 1.ToString()));
            ddlRunInProgressAfterBackup.Items.Add(new ListItem("Do not run In Progress Jobs", 0.ToString()));
            ddlRunInProgressAfterBackup.DataTextField = "Key";
            ddlRunInProgressAfterBackup.DataValueField = "Value";
            ddlRunInProgressAfterBackup.DataBind();

            SetRunInProgressWithBackupFlag();
        }

        private void SetDefaultLogLevel()
        {
            // The hashtable is null on a first add, leaving the selection on the first enum item.
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            if (savedServerData != null)
            {
                // edit existing server
                object priority = savedServerData["debuglevel"];
                if (priority != null)
                {
                    ListItem selectedItem = ddlLogging.Items.FindByValue(priority.ToString());
                    if (selectedItem != null)
                    {
                        ddlLogging.SelectedIndex = ddlLogging.Items.IndexOf(selectedItem);
                    }
                }
            }
            // Inserted after preselection, so the stored level is matched only against the enum
            // items.
            if ((WizardReference is MultiServerEditWizardFX) && ((WizardReference as MultiServerEditWizardFX).ServerCount > 1))
            {
                ddlLogging.Items.Insert(0, new ListItem("(leave property as is)", (-1).ToString()));
            }
        }

        private void SetChunkSize()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            ListItem selectedItem;
            // A new server (no "hostnode_id") gets -2, the global default.
            if (!savedServerData.ContainsKey("hostnode_id"))
            {
                // new server
                selectedItem = ddlChunkSize.Items.FindByValue((-2).ToString());
            }
            else if (savedServerData.ContainsKey("backup_collect_chunksize_hours"))
            {
                int dcsValue;
                // Non-positive or unparsable stored values fall back to -2. For example, the null
                // that SaveChunkSize writes for the global default converts to an empty string,
                // fails to parse, and reselects -2.
                if (int.TryParse(Convert.ToString(savedServerData["backup_collect_chunksize_hours"]), out dcsValue) && dcsValue > 0)
                {
                    selectedItem = ddlChunkSize.Items.FindByValue(dcsValue.ToString());
                }
                else
                {
                    selectedItem = ddlChunkSize.Items.FindByValue((-2).ToString());
                }
            }
            else if (WizardReference is MultiServerEditWizardFX)
            {
                selectedItem = ddlChunkSize.Items.FindByValue("(leave property as is)");
            }
            else
            {
                selectedItem = ddlChunkSize.Items.FindByValue((-2).ToString());
            }
            ddlChunkSize.SelectedIndex = ddlChunkSize.Items.IndexOf(selectedItem);
        }

        private void SetRunInProgressWithBackupFlag()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            ListItem selectedItem;

            // Support depends on whether any current product reports the "InProgressJobs" update
            // type.
            var isSupported = GetSupportInProgressWithBackupBasedOnUI();

            var defaultValue = 1;

            // A new server (no "hostnode_id") gets 1, which runs in-progress jobs.
            if (!savedServerData.ContainsKey("hostnode_id"))
            {
                // new server
                selectedItem = ddlRunInProgressAfterBackup.Items.FindByValue(defaultValue.ToString());
            }
            else if (savedServerData.ContainsKey("run_in_progress_with_backup"))
            {
                // When the products do not support in-progress jobs, "1" is selected regardless of
                // the stored value.
                selectedItem = ddlRunInProgressAfterBackup.Items.FindByValue(isSupported ? savedServerData["run_in_progress_with_backup"].ToString() : "1");
            }
            else if (WizardReference is MultiServerEditWizardFX)
            {
                // Multi-server edits with no stored value default to leave-as-is (-1).
                selectedItem = ddlRunInProgressAfterBackup.Items.FindByValue((-1).ToString());
            }
            else
            {
                selectedItem = ddlRunInProgressAfterBackup.Items.FindByValue(defaultValue.ToString());
            }
            // A selectedItem of null gives index -1, which clears the selection.
            ddlRunInProgressAfterBackup.SelectedIndex = ddlRunInProgressAfterBackup.Items.IndexOf(selectedItem);

            // When unsupported, the list is disabled and hidden together with its label.
            ddlRunInProgressAfterBackup.Enabled = isSupported;
            RunInProgressAfterBackupLabel.Visible = ddlRunInProgressAfterBackup.Visible = isSupported;
        }

        private void SetServerGroup()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            // Defaults to Unassigned; a stored id that is no longer listed yields index -1, which
            // clears the selection.
            ListItem selectedItem = ddlServerGroup.Items.FindByValue("0");
            if (savedServerData.ContainsKey("servergroup_id"))
            {
                int currentVal;
                if (int.TryParse(savedServerData["servergroup_id"].ToString(), out currentVal))
                {
                    selectedItem = ddlServerGroup.Items.FindByValue(currentVal.ToString());
                }
            }
            else if (WizardReference is MultiServerEditWizardFX)
            {
                selectedItem = ddlServerGroup.Items.FindByValue((-1).ToString());
            }
            ddlServerGroup.SelectedIndex = ddlServerGroup.Items.IndexOf(selectedItem);
        }

        private void SetDaysBack()
        {
            Hashtable savedServerData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            ListItem selectedItem;
            // A new server starts at 3 days; a stored non-positive or unparsable value also falls
            // back to 3.
            if (!savedServerData.ContainsKey("hostnode_id"))
            {
                // new server
                selectedItem = ddlDaysBack.Items.FindByValue("3");
            }
            else if (savedServerData.ContainsKey("updatedays"))
            {
                int currentVal;
                if (int.TryParse(savedServerData["updatedays"].ToString(), out currentVal) && currentVal > 0)
                {
                    selectedItem = ddlDaysBack.Items.FindByValue(currentVal.ToString());
                }
                else
                {
                    selectedItem = ddlDaysBack.Items.FindByValue("3");
                }
            }
            else if (WizardReference is MultiServerEditWizardFX)
            {
                selectedItem = ddlDaysBack.Items.FindByValue("(leave property as is)");
            }
            else
            {
                selectedItem = ddlDaysBack.Items.FindByValue("3");
            }
            ddlDaysBack.SelectedIndex = ddlDaysBack.Items.IndexOf(selectedItem);
        }
        #endregion

        #region Event Handling
        protected void ddlDaysBack_TextChanged(object sender, EventArgs e)
        {
            // A DropDownList's Text is its selected value, such as "5" or "-1".
            updateDaysDefault = ddlDaysBack.Text;
            // Cached in the session options for this browser window, keyed by CurrentWindowGuid.
            SaveToCache(updateDaysDefault, SessionContainer.WizardOptions(CurrentWindowGuid), "updatedays");
        }

        protected void ChunkSizeBox_TextChanged(object sender, EventArgs e)
        {
            SaveToCache(chunkSizeHours, SessionContainer.WizardOptions(CurrentWindowGuid), "backup_collect_chunksize_hours");
        }

        protected void ServerGroupBox_TextChanged(object sender, EventArgs e)
        {
            SaveToCache(chunkSizeHours, SessionContainer.WizardOptions(CurrentWindowGuid), "servergroup_id");
        }

        protected void RunInProgress_TextChanged(object sender, EventArgs e)
        {
            SaveToCache(runInProgressWithBackupDefault, SessionContainer.WizardOptions(CurrentWindowGuid), "run_in_progress_with_backup");
        }

        void ddlLogging_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only in edit wizards, and only once: "Changed" is prepended while the existing
            // classes are kept.
            if (WizardReference.TypeWizardControl == TypeOfWizard.Edit && !(sender as DropDownList).CssClass.Contains("Changed"))
            {
                (sender as DropDownList).CssClass = "Changed " + (sender as DropDownList).CssClass;
            }
        }

        private bool GetSupportInProgressWithBackupBasedOnUI()
        {
            // Matches "InProgressJobs" case-insensitively; with no product ids the result is null
            // and support is false.
            string[] updateTypes = GetServersUpdateTypes();

            if (updateTypes != null)
            {
                foreach (string updateType in updateTypes)
                {
                    if (string.Compare(updateType, "InProgressJobs", true) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //returns the update types supported by any of the selected products
        private string[] GetServersUpdateTypes()
        {
            string[] updateTypes = null;
            // May be null before products are chosen; the method then returns null.
            int[] productIds = (int[])WizardReference.GetDataFromDataContainer("ProductId");

			if (productIds != null && productIds.Length > 0)
			{
				// In the add wizard only the first product id is consulted, and "CustomUpdate" is
				// dropped unless ModuleLicenseUtil.XdmModuleEnabled is set.
				if (WizardReference.TypeWizardControl == TypeOfWizard.Add)
				{
					int productId = productIds[0];
					updateTypes = ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(productId);

					var ut = updateTypes.ToList();
					if (!ModuleLicenseUtil.XdmModuleEnabled)
					{
						if (ut.Contains("CustomUpdate"))
							ut.Remove("CustomUpdate");
					}

					updateTypes = ut.ToArray();
				}
				else // multi servers
				{
					// Other wizard types build the union of update types across the products in
					// "MultiProductListDataKey". "CustomUpdate" is excluded when the module is
					// disabled.
					List<BackupProduct> _multiServerProductList = (List<BackupProduct>)WizardReference.GetDataFromDataContainer("MultiProductListDataKey");
					var supportedUpdateTypes = new List<string>(4);
					foreach (BackupProduct bp in _multiServerProductList)
					{
						var currentProduct = ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(bp.ProductId);

						foreach (var ut in currentProduct)
						{
							if (ut == "CustomUpdate" && ModuleLicenseUtil.XdmModuleEnabled == false)
							{
								if (supportedUpdateTypes.Contains(ut))
								{
									supportedUpdateTypes.Remove(ut);
								}
							}
							else if (!supportedUpdateTypes.Contains(ut))
							{
								supportedUpdateTypes.Add(ut);
							}
						}

						//all possibilites are in list, no reason to continue;
						if (supportedUpdateTypes.Count == 4)
							break;
					}
					// The loop stops early once four distinct types have been collected.
					updateTypes = supportedUpdateTypes.ToArray();
				}
			}
            return updateTypes;
        }
        #endregion
    }

}
