/*
 * Builds one settings panel for each supported server update type of the selected backup product
 * or products. Each panel holds a schedule group drop-down, an enabled/disabled drop-down and a
 * priority drop-down, and their selections are carried through the wizard's "SavedServersData"
 * hashtable. That hashtable is keyed by update type, and each inner table uses the keys
 * "schedule_id", "priority" and "scheduledyesno". CreateChildControls rebuilds the panels on every
 * request, OnLoad then reapplies selections through SetDefaultValues, and StoreDataToContainer
 * writes them back. Drop-down IDs are derived from the update type, which is what lets creation,
 * defaulting and saving find the same controls. Action buttons read from the view configuration
 * store the current selections before they switch the frame page's active view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards
{
    public partial class EditBackupProductSchedule : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// The prefix serves as both the drop-down ID stem and the resource key for each panel
        /// title. For "Storage", the schedule drop-down ID and the title resource key are both
        /// "Wizard_Schedule_Storage".
        /// </summary>
        private const string ScheduleWizardResourcePrefix = "Wizard_Schedule";
        private const string ScheduleWizardResourceName = "Texts";

        public string ScheduleName { get; set; }
        public TypeOfWizard TypeWizardControl { get; set; }

        private ScheduleGroupView[] _scheduleGroups;

        /// <summary>
        /// The schedule groups are fetched from the client once per control instance and then
        /// reused. They supply the schedule drop-down items and the group count that decides
        /// whether a "(leave property as is)" entry is offered.
        /// </summary>
        private ScheduleGroupView[] ScheduleGroups =>
            _scheduleGroups ??
            (_scheduleGroups =
                ClientExecutorHolder.Holder.Client.GetScheduleGroupViewList(EScheduleGroupType.RunCommand));

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // "LoadWizard" works as a first-load marker. Only on the first load is a pending
            // "ScheduleId" result cleared, and the marker is then set so later loads skip this
            // step. SetDefaultValues runs on every load.
            if (WizardReference.GetDataFromDataContainer("LoadWizard") == null)
            {
                UserResultRegister.ClearResult("ScheduleId");
                WizardReference.SetDataToDataContainer("LoadWizard", WizardReference.TypeWizardControl);
            }

            SetDefaultValues();
        }

        /// <summary>
        /// Keeps a drop-down's tooltip equal to its selected text. CreateSchedulePanel attaches it
        /// to each schedule drop-down.
        /// </summary>
        protected void UpdateDropdownTooltip(object sender, EventArgs e)
        {
            DropDownList dd = (DropDownList)sender;
            dd.ToolTip = dd.SelectedItem.Text;
        }

        /// <summary>
        /// The buttons and schedule panels are dynamic, so they are rebuilt on every request. They
        /// need the same IDs each time so that ASP.NET can reattach posted values and view state to
        /// them.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateButtons();
            CreateScheduleControls();
        }

        #region ActionButtons

        /// <summary>
        /// Creates one button per action of the configured view. ButtonClick matches the clicked
        /// button back to its action by text alone, so action titles double as identifiers.
        /// </summary>
        protected void CreateButtons()
        {
            SchedulesActions.Controls.Clear();
            View viewByName = UMPConfigurationManager.GetViewByName(viewName, UserConfig.Current.Configuration);
            if (viewByName != null && viewByName.Actions != null)
            {
                foreach (Action action in viewByName.Actions)
                {
                    HtmlGenericControl htmlGenericControl = new HtmlGenericControl("div");
                    htmlGenericControl.Attributes.Add("class", "CreatedButtonConteinerStyle");
                    Button button = new Button();
                    button.Text = action.Title;
                    button.Click += ButtonClick;
                    htmlGenericControl.Controls.Add(button);
                    SchedulesActions.Controls.Add(htmlGenericControl);
                }
            }
        }

        /// <summary>
        /// Every action whose Title equals the button text is handled. If two actions share a
        /// title, both trigger a store and a view reset. Nothing happens unless the page is a
        /// FramePage.
        /// </summary>
        protected void ButtonClick(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            View viewByName = UMPConfigurationManager.GetViewByName(viewName, UserConfig.Current.Configuration);
            if (viewByName != null && viewByName.Actions != null)
            {
                foreach (Action action in viewByName.Actions)
                {
                    if (button.Text == action.Title)
                    {
                        string buffer = string.Empty;
                        if (Page is FramePage)
                        {
                            // Selections are stored before the view is reset, so the wizard data
                            // container holds them once the active view changes.
                            StoreDataToContainer();
                            (Page as FramePage).ResetActiveView(new ActionStack(action, buffer));
                        }
                    }
                }
            }
        }

        #endregion

        #region Schedule

        /// <summary>
        /// In an Add wizard, only the first selected product id is used. In an Edit wizard, the
        /// method takes the union of update types across all products in "MultiProductListDataKey",
        /// with duplicates removed. The result is then filtered to a fixed set, and "CustomUpdate"
        /// is kept only when XdmModuleEnabled is true. For example, server types
        /// {"Storage","Foo","BackupActivity"} yield ["BackupActivity","Storage"]. A null return
        /// tells callers there is nothing to build, default or save.
        /// </summary>
        private List<string> GetServerUpdateTypes()
        {
            string[] updateTypes = null;
            var selectedProducts = (int[])WizardReference.GetDataFromDataContainer("ProductId");
            // With no "ProductId" data, updateTypes stays null and null is returned below.
            if (selectedProducts != null && selectedProducts.Length > 0)
            {
                if (WizardReference.TypeWizardControl == TypeOfWizard.Add)
                {
                    // Add wizard
                    updateTypes = ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(selectedProducts[0]);
                }
                else
                {
                    // Edit wizard
                    List<BackupProduct> products =
                        (List<BackupProduct>)
                            (WizardReference.GetDataFromDataContainer("MultiProductListDataKey"));
                    List<string> updateTypesList = new List<string>();
                    foreach (BackupProduct bp in products)
                    {

                        foreach (string updateType in
                            ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(bp.ProductId))
                        {
                            // A linear Contains check keeps an update type shared by several
                            // products from appearing twice.
                            if (!updateTypesList.Contains(updateType))
                            {
                                updateTypesList.Add(updateType);
                            }
                        }
                    }
                    updateTypes = updateTypesList.ToArray();
                }
            }

            if (updateTypes == null)
                return null;

            // The order of these checks, not the server's order, decides the order in which panels
            // are created and saved.
            List<string> supportedUpdateTypes = new List<string>();

            if (updateTypes.Contains("BackupActivity"))
                supportedUpdateTypes.Add("BackupActivity");
            if (updateTypes.Contains("InProgressJobs"))
                supportedUpdateTypes.Add("InProgressJobs");
            if (updateTypes.Contains("MediaActivity"))
                supportedUpdateTypes.Add("MediaActivity");
            if (updateTypes.Contains("MediaInventory"))
                supportedUpdateTypes.Add("MediaInventory");
            if (updateTypes.Contains("Storage"))
                supportedUpdateTypes.Add("Storage");
            if (updateTypes.Contains("DisasterRecovery"))
                supportedUpdateTypes.Add("DisasterRecovery");
            if (updateTypes.Contains("PolicyUpdate"))
                supportedUpdateTypes.Add("PolicyUpdate");
            if (ModuleLicenseUtil.XdmModuleEnabled && updateTypes.Contains("CustomUpdate"))
                supportedUpdateTypes.Add("CustomUpdate");

            return supportedUpdateTypes;
        }

        /// <summary>
        /// The three ID builders give distinct IDs per type. For "Storage" they produce
        /// "Wizard_Schedule_Storage", "Wizard_Schedule_priority_Storage" and
        /// "Wizard_Schedule_Enabled_Storage". CreateSchedulePanel assigns these IDs, and
        /// SetDefaultValues, SaveSchedule and SaveProperties find controls by them, so the formats
        /// must stay in step.
        /// </summary>
        private static string GetScheduleDropDownIdByType(string updateType)
        {
            return string.Format("{0}_{1}", ScheduleWizardResourcePrefix, updateType);
        }

        private static string GetPriorityDropDownIdByType(string updateType)
        {
            return string.Format("{0}_priority_{1}", ScheduleWizardResourcePrefix, updateType);
        }

        private static string GetEnabledDropDownIdByType(string updateType)
        {
            return string.Format("{0}_Enabled_{1}", ScheduleWizardResourcePrefix, updateType);
        }

        /// <summary>
        /// Clearing the container first stops repeated calls from stacking duplicate panels. With a
        /// null type list, the container stays empty.
        /// </summary>
        private void CreateScheduleControls()
        {
            List<string> serverUpdateTypes = GetServerUpdateTypes();
            SchedulesContainer.Controls.Clear();
            if (serverUpdateTypes == null)
                return;

            foreach (string updateType in serverUpdateTypes)
            {
                Panel schedulePanel = CreateSchedulePanel(updateType);
                SchedulesContainer.Controls.Add(schedulePanel);
                // The advanced-properties toggle attributes are set inside the loop. They are
                // applied only when at least one update type exists, and showText captures the
                // label's current text.
                lblAdvancedProperties.Attributes.Add("onclick", "ToggleScheduleProperties()");
                string hideText = (string)GetGlobalResourceObject("Texts", "Wizard_Schedule_Advanced_PropertiesHide");
                lblAdvancedProperties.Attributes.Add("hideText", hideText);
                lblAdvancedProperties.Attributes.Add("showText", lblAdvancedProperties.Text);
            }
        }

        private Panel CreateSchedulePanel(string updateType)
        {
            Panel panel = new Panel();
            panel.Attributes.Add("class", "Clear ElementPane SchedulePanel");

            Label titleLable = new Label();

            // Under a Basics license, only types whose name contains "Backup" (for example
            // "BackupActivity") get the normal title style and a visible schedule drop-down. Other
            // types get the disabled title style, and their schedule drop-down is built but never
            // added to the panel. Enabled and priority drop-downs are added for every type.
            bool isBasics = SharedCommon.Constants.LicenseType.CachedIsBasics;
            if (isBasics && !updateType.Contains("Backup"))
            {
                titleLable.CssClass = "SelectScheduleTitleDisabled AlignLeft";
            }
            else
            {
                titleLable.CssClass = "SelectScheduleTitle AlignLeft";
            }

            titleLable.Text = (string)GetGlobalResourceObject("Texts",
                string.Format("{0}_{1}", ScheduleWizardResourcePrefix, updateType));
            panel.Controls.Add(titleLable);

            HtmlGenericControl divSchedule = new HtmlGenericControl("div");
            divSchedule.Attributes.Add("class", "AlignRight SelectSchedule");

            DropDownList scheduleDropDownList = new DropDownList();
            scheduleDropDownList.ID = GetScheduleDropDownIdByType(updateType);
            scheduleDropDownList.EnableViewState = true;
            FillScheduleDropDown(scheduleDropDownList);
            // The saved schedule is applied before the tooltip is set, so the tooltip shows the
            // restored selection.
            SetScheduleFromDataContainer(updateType, scheduleDropDownList);
            scheduleDropDownList.ToolTip = scheduleDropDownList.SelectedItem.Text;
            scheduleDropDownList.SelectedIndexChanged += UpdateDropdownTooltip;

            if (isBasics)
            {
                if (updateType.Contains("Backup"))
                    divSchedule.Controls.Add(scheduleDropDownList);
            }
            else
            {
                divSchedule.Controls.Add(scheduleDropDownList);
            }

            Label bulletInScheduleLable = new Label();
            bulletInScheduleLable.Style.Add("display", "block");
            divSchedule.Controls.Add(bulletInScheduleLable);

            panel.Controls.Add(divSchedule);

            Panel panelPro = new Panel();
            panelPro.CssClass = "SchedulePropertyPanel";
            //Scheduled Yes/No
            HtmlGenericControl liEnabled = new HtmlGenericControl();
            DropDownList cbEnabled = new DropDownList();

            cbEnabled.ID = GetEnabledDropDownIdByType(updateType);

            // A null enabled value means nothing was saved, so FillScheduleEnableDropDown makes no
            // explicit choice. The comparison ignores case: "True" or "true" gives true, and any
            // other text gives false.
            Hashtable savedServersData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            bool? enabled = null;
            if (savedServersData != null && savedServersData.ContainsKey(updateType))
            {
                Hashtable setting = savedServersData[updateType] as Hashtable;
                if (setting.ContainsKey("scheduledyesno"))
                {
                    enabled = string.Compare(setting["scheduledyesno"].ToString(), "true", true) == 0;
                }
            }

            FillScheduleEnableDropDown(cbEnabled, enabled);
            liEnabled.Controls.Add(cbEnabled);
            panelPro.Controls.Add(liEnabled);
            //Scheduled Yes/No

            //Priority
            Panel priorityPanel = new Panel();
            priorityPanel.CssClass = "SchedulePriorityPanel";
            HtmlGenericControl divPriority = new HtmlGenericControl("div");
            divPriority.Attributes.Add("class", "SchedulePriorityDropDown");
            DropDownList priorityDropDownList = new DropDownList();
            priorityDropDownList.ID = GetPriorityDropDownIdByType(updateType);
            priorityDropDownList.EnableViewState = true;

            ESchedulePriority? priority = null;
            if (savedServersData != null && savedServersData.ContainsKey(updateType))
            {
                Hashtable setting = savedServersData[updateType] as Hashtable;
                if (setting.ContainsKey("priority"))
                {
                    // The saved number is cast and then checked with Enum.IsDefined. An undefined
                    // value is logged and treated as absent, so the drop-down keeps its default or
                    // "(leave property as is)" selection.
                    priority = (ESchedulePriority)setting["priority"];
                    if (!Enum.IsDefined(typeof(ESchedulePriority), priority))
                    {
                        global::Common.Log.Error(string.Format("Invalid Server schedule priority: {0}", setting["priority"].ToString()));
                        priority = null;
                    }
                }
            }

            FillPriorityDropDown(priorityDropDownList, priority);
            divPriority.Controls.Add(priorityDropDownList);
            priorityPanel.Controls.Add(divPriority);
            panelPro.Controls.Add(priorityPanel);

            //Priority

            panel.Controls.Add(panelPro);

            HtmlGenericControl divClear = new HtmlGenericControl("div");
            divClear.Attributes.Add("class", "Clear");
            panel.Controls.Add(divClear);

            return panel;
        }

        /// <summary>
        /// Reads "schedule_id" from the saved settings for this type, parsing its text with
        /// int.Parse. A value of -1 means "nothing to select", so a stored -1 (the leave-as-is
        /// value written by SaveSchedule) also leaves the list on its first item.
        /// </summary>
        private void SetScheduleFromDataContainer(string updateType, DropDownList dropDownList)
        {
            int scheduleId = -1;
            Hashtable savedServersData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            if (savedServersData != null && savedServersData.ContainsKey(updateType))
            {
                var setting = savedServersData[updateType] as Hashtable;
                if (setting != null && setting.ContainsKey("schedule_id"))
                {
                    scheduleId = int.Parse(setting["schedule_id"].ToString());
                }
            }

            if (scheduleId != -1)
                SetSelectedItem(dropDownList, scheduleId);
        }

        /// <summary>
        /// Item values are bool.TrueString and bool.FalseString ("True" and "False"), so
        /// enabled.ToString() matches one of them directly. In a multi-server edit with more than
        /// one schedule group and more than one server, a "-1" item is put first and selected when
        /// nothing was saved. SaveProperties then skips "-1", which leaves any stored flag
        /// unchanged.
        /// </summary>
        private void FillScheduleEnableDropDown(DropDownList dropDownList, bool? enabled)
        {
            dropDownList.Items.Clear();

            dropDownList.Items.Add(new ListItem(
                "Enabled " + GetGlobalResourceObject("Texts", "Server_Schedule_Text").ToString(), bool.TrueString));
            dropDownList.Items.Add(new ListItem(
                "Disabled " + GetGlobalResourceObject("Texts", "Server_Schedule_Text").ToString(), bool.FalseString));

            if (enabled != null)
            {
                dropDownList.SelectedValue = enabled.ToString();
            }

            if (WizardReference is MultiServerEditWizardFX && ScheduleGroups.Count() > 1 && ((MultiServerEditWizardFX)WizardReference).ServerCount > 1)
            {                    
                dropDownList.Items.Insert(0, new ListItem("(leave property as is)", (-1).ToString()));
                if (enabled == null)
                {
                    dropDownList.SelectedValue = (-1).ToString();
                }       
            }
        }

        /// <summary>
        /// Each item shows a group name, carries the group id as its value, and shows the
        /// description on hover. The "-1" item is inserted under the same multi-server condition as
        /// the enabled list. Because it becomes the first item, it is the default selection unless
        /// SetScheduleFromDataContainer picks another.
        /// </summary>
        private void FillScheduleDropDown(DropDownList dropDownList)
        {
            dropDownList.Items.Clear();
            foreach (ScheduleGroupView sgv in ScheduleGroups)
            {
                ListItem item = new ListItem(sgv.GroupName, sgv.ScheduleGroupId.ToString());
                item.Attributes.Add("title", sgv.Description);
                dropDownList.Items.Add(item);
            }
            if (WizardReference is MultiServerEditWizardFX && ScheduleGroups.Count() > 1 && ((MultiServerEditWizardFX)WizardReference).ServerCount > 1)
            {  
                dropDownList.Items.Insert(0, new ListItem("(leave property as is)", (-1).ToString()));
            }
        }

        /// <summary>
        /// Items are bound from the enum's name/value pairs and shown as, for example, "High
        /// Priority", with the numeric value as the item value. The "-1" item is inserted after
        /// DataBind because binding replaces the item list. Unlike the schedule lists, the priority
        /// list needs only more than one server, not more than one schedule group.
        /// </summary>
        private void FillPriorityDropDown(DropDownList dropDownList, ESchedulePriority? selectValue)
        {
            dropDownList.Items.Clear();
            dropDownList.DataSource = UtilsWebUI.GetPairFromEnum(typeof(ESchedulePriority));
            dropDownList.DataTextField = "Key";
            dropDownList.DataTextFormatString = "{0} Priority";
            dropDownList.DataValueField = "Value";
            dropDownList.DataBind();
            if (selectValue != null)
            {
                dropDownList.SelectedValue = ((int)selectValue).ToString();
            }


            if (WizardReference is MultiServerEditWizardFX && ((MultiServerEditWizardFX)WizardReference).ServerCount > 1)
            {
                dropDownList.Items.Insert(0, new ListItem("(leave property as is)", (-1).ToString()));
                if (selectValue == null)
                {
                    dropDownList.SelectedValue = (-1).ToString();
                }
            }


        }

        /// <summary>
        /// Returns the enum value whose name matches the text exactly, with case-sensitive
        /// comparison.
        /// </summary>
        private int GetPriorityIdByName(string text)
        {
            var priorities = UtilsWebUI.GetPairFromEnum(typeof(global::Common.Enums.ESchedulePriority));
            return priorities.FirstOrDefault(id => id.Key == text).Value;
        }

        /// <summary>
        /// Restoring does nothing beyond reapplying the defaults and saved or posted selections.
        /// </summary>
        public override void RestoreDataFromContainer()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// For each update type, a value starts from the saved settings and is overridden by the
        /// drop-down's posted selection when that selection is non-empty and differs. The user's
        /// current choice therefore wins over stored data. For example, saved schedule_id 5 and a
        /// posted "7" give 7.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();

            List<string> serverUpdateTypes = GetServerUpdateTypes();
            if (serverUpdateTypes == null)
                return;
            Hashtable savedServersData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;

            foreach (string updateType in serverUpdateTypes)
            {
                int scheduleId = -1;
                if (savedServersData != null && savedServersData.ContainsKey(updateType))
                {
                    var setting = savedServersData[updateType] as Hashtable;
                    if (setting != null && setting.ContainsKey("schedule_id"))
                    {
                        scheduleId = int.Parse(setting["schedule_id"].ToString());
                    }
                }
                DropDownList scheduleDropDownList =
                    (FindScheduleControl(SchedulesContainer, GetScheduleDropDownIdByType(updateType))) as
                        DropDownList;
                if (scheduleDropDownList != null && !string.IsNullOrEmpty(scheduleDropDownList.SelectedValue) &&
                    scheduleDropDownList.SelectedValue != scheduleId.ToString())
                {
                    scheduleId = int.Parse(scheduleDropDownList.SelectedValue);
                }

                // A schedule name registered under "ScheduleId" is matched case-insensitively
                // against item text. It overrides the id and is cleared on a match, so it takes
                // effect only once.
                var scheduleNameFromRestClient = UserResultRegister.GetResult("ScheduleId");
                if (scheduleNameFromRestClient != null)
                {   
                    string scheduleName = scheduleNameFromRestClient.ToString();
                    if (!scheduleName.Equals(string.Empty))
                    {
                        foreach (ListItem item in scheduleDropDownList.Items)
                        {
                            if (string.Compare(item.Text, scheduleName, true) == 0)
                            {
                                scheduleId = int.Parse(item.Value);
                                UserResultRegister.ClearResult("ScheduleId");
                                break;
                            }
                        }
                    }
                }


                // The default priority comes from resource text looked up by enum name, so that
                // text must equal an ESchedulePriority name for the lookup to match.
                var priority = GetPriorityIdByName(Resources.SharedResources.SharedNames_Default_Priority);
                if (savedServersData != null && savedServersData.ContainsKey(updateType))
                {
                    var setting = savedServersData[updateType] as Hashtable;
                    if (setting != null && setting.ContainsKey("priority"))
                    {
                        priority = int.Parse(setting["priority"].ToString());
                    }
                }
                DropDownList priorityDropDownList = (FindScheduleControl(SchedulesContainer, GetPriorityDropDownIdByType(updateType))) as DropDownList;
                if (priorityDropDownList != null && !string.IsNullOrEmpty(priorityDropDownList.SelectedValue) && priorityDropDownList.SelectedValue != priority.ToString())
                {
                    priority = int.Parse(priorityDropDownList.SelectedValue);
                }
                SetSelectedItem(priorityDropDownList, priority);

                // 0 matches the "False" value when nothing is saved. For example, a saved "True"
                // gives 1, and a posted "-1" (leave as is) overrides it with -1.
                int scheduledyes = 0;
                if (savedServersData != null && savedServersData.ContainsKey(updateType))
                {
                    var setting = savedServersData[updateType] as Hashtable;
                    if (setting != null && setting.ContainsKey("scheduledyesno"))
                    {
                        scheduledyes = convertStringIntoIntForScheduleEnabled(setting["scheduledyesno"].ToString());
                    }
                }
                DropDownList displayscheduledyes = (DropDownList)FindScheduleControl(SchedulesContainer, GetEnabledDropDownIdByType(updateType));
                if (displayscheduledyes != null && !string.IsNullOrEmpty(displayscheduledyes.SelectedValue))
                {
                    var tempscheduledyes = convertStringIntoIntForScheduleEnabled(displayscheduledyes.SelectedValue);
                    if (tempscheduledyes != scheduledyes)
                        scheduledyes = tempscheduledyes;
                }
                SetSelectedItem(displayscheduledyes, scheduledyes);
            }
        }

        /// <summary>
        /// The comparison ignores case through ToLower. "True" gives 1, "False" gives 0, and any
        /// other text, such as "-1", gives -1.
        /// </summary>
        public int convertStringIntoIntForScheduleEnabled(string input)
        {
            var tempinput = input.ToLower();
            if (tempinput == "true")
                return 1;
            else if (tempinput == "false")
                return 0;
            else
                return -1;
        }


        /// <summary>
        /// The base store runs first and the schedule settings follow it. ButtonClick calls this
        /// before it changes view.
        /// </summary>
        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();
            Save();
        }

        /// <summary>
        /// Walks the same type list that built the panels, so the drop-down IDs it looks up match
        /// those created in CreateSchedulePanel.
        /// </summary>
        private void Save()
        {
            List<string> serverUpdateTypes = GetServerUpdateTypes();
            if (serverUpdateTypes == null)
                return;
            foreach (string updateType in serverUpdateTypes)
            {
                SaveSchedule(updateType);
                SaveProperties(updateType);
            }
        }

        /// <summary>
        /// Adds the key or overwrites the existing value. A null container is ignored.
        /// </summary>
        private void SaveValueToContainer(Hashtable container, string key, object value)
        {
            if (container != null)
            {
                if (!container.ContainsKey(key))
                {
                    container.Add(key, value);
                }
                else
                    container[key] = value;
            }
        }

        /// <summary>
        /// Stores the selected id as an int, so a leave-as-is selection is stored as -1. This
        /// method never creates the outer "SavedServersData" table. It creates only the per-type
        /// inner table, and only when the outer one exists.
        /// </summary>
        private void SaveSchedule(string updateType)
        {
            DropDownList scheduleDropDownList = (FindScheduleControl(SchedulesContainer, GetScheduleDropDownIdByType(updateType))) as DropDownList;
            if (scheduleDropDownList != null && scheduleDropDownList.SelectedValue != string.Empty)
            {
                int scheduleId = int.Parse(scheduleDropDownList.SelectedValue);
                Hashtable savedServersData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
                if (savedServersData != null)
                {
                    if (!savedServersData.ContainsKey(updateType))
                    {
                        savedServersData.Add(updateType, new Hashtable());
                    }
                    SaveValueToContainer(savedServersData[updateType] as Hashtable, "schedule_id", scheduleId);
                }
            }
        }

        /// <summary>
        /// Priority is stored the same way as the schedule, with -1 for leave as is. The enabled
        /// flag is written only when its value is "True" or "False", so "-1" keeps whatever flag
        /// was stored before.
        /// </summary>
        private void SaveProperties(string updateType)
        {
            DropDownList priorityDropDownList = (FindScheduleControl(SchedulesContainer, GetPriorityDropDownIdByType(updateType))) as DropDownList;
            Hashtable savedServersData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            if (savedServersData != null && priorityDropDownList != null && priorityDropDownList.SelectedValue != string.Empty)
            {
                int priority = int.Parse(priorityDropDownList.SelectedValue);
                if (!savedServersData.ContainsKey(updateType))
                {
                    savedServersData.Add(updateType, new Hashtable());
                }
                SaveValueToContainer(savedServersData[updateType] as Hashtable, "priority", priority);
            }

            DropDownList cbEnableDropDownList = (DropDownList)(FindScheduleControl(SchedulesContainer, GetEnabledDropDownIdByType(updateType)));
            savedServersData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            if (savedServersData != null)
            {
                if (!savedServersData.ContainsKey(updateType))
                {
                    savedServersData.Add(updateType, new Hashtable());
                }
                if (convertStringIntoIntForScheduleEnabled(cbEnableDropDownList.SelectedValue) != -1)
                    SaveValueToContainer(savedServersData[updateType] as Hashtable, "scheduledyesno", bool.Parse(cbEnableDropDownList.SelectedValue));                
            }

        }

        /// <summary>
        /// Searches depth-first. FindControl is tried at each level, and the method then recurses
        /// into children, because the generated drop-downs sit inside nested panels and divs under
        /// SchedulesContainer. It returns the first match, or null if the control is null or
        /// nothing matches.
        /// </summary>
        public Control FindScheduleControl(Control control, string id)
        {
            if (control == null)
                return null;
            //try to find the control at the current level
            Control ctrl = control.FindControl(id);

            if (ctrl == null)
            {
                //search the children
                foreach (Control child in control.Controls)
                {
                    ctrl = FindScheduleControl(child, id);

                    if (ctrl != null)
                        break;
                }
            }
            return ctrl;
        }

        #endregion
    }
}
