/*
 * Drives one wizard step that adds or edits a schedule group. It binds the time zone, hour,
 * weekday and month-position lists, fills them from defaults or from a schedule fetched by id, and
 * turns the controls back into a ScheduleGroup. State shared across requests lives in the wizard's
 * data container under the keys LoadWizard, ScheduleId, ScheduleType and Schedule. Only the first
 * load, when LoadWizard is null, records the wizard type and schedule id and then runs BindData
 * and SetDefaultValues. ValidateValues and StoreDataToContainer both build the schedule through
 * GetScheduleFromControl, and OnPreRender shows the panel for the checked frequency.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using TormeVan.Base;
using TormeVan.CommonUI;
using TormeVan.PelroRix;
using TormeVan.Common;
using TormeVan.Controls.Wizards;
using System.Drawing;

namespace TormeVan.Controls
{
    public partial class EditSchedule : SelrifenBaseWizardStepPageControl
    {
        #region Properties
        protected ScheduleType ScheduleType
        {
            get
            {
                // The type is kept in the wizard container so it survives postbacks. Until
                // Page_Load stores one, the step treats the schedule as a normal schedule.
                object stype = WizardReference.GetDataFromDataContainer("ScheduleType");
                if (stype == null)
                {
                    return ScheduleType.NormalSchedule;
                }
                return (ScheduleType) stype;
            }
            set
            {
                WizardReference.SetDataToDataContainer("ScheduleType", value);
            }
        }

        EScheduleFrequency Frequency
        {
            get
            {
                // The radio buttons are the only record of the chosen frequency. Each read walks
                // them in a fixed order: Monthly, Weekly, Daily, Minutes.
                if (this.rMonthly.Checked)
                    return EScheduleFrequency.Monthly;
                else if (this.rWeekly.Checked)
                    return EScheduleFrequency.Weekly;
                else if (this.rDaily.Checked)
                    return EScheduleFrequency.Daily;
                else if (this.rMinutes.Checked)
                    return EScheduleFrequency.Minutes;
                else
                {
                    // Reading with nothing checked is not side-effect free: it checks rDaily, so
                    // later reads and the saved schedule both see Daily.
                    this.rDaily.Checked = true;
                    return EScheduleFrequency.Daily;
                }
            }
            set
            {
                // Only the matching button is set checked; the others are not cleared here. A
                // value outside these four cases leaves every button unchanged.
                switch (value)
                {
                    case EScheduleFrequency.Monthly:
                        this.rMonthly.Checked = true;
                        break;
                    case EScheduleFrequency.Weekly:
                        this.rWeekly.Checked = true;
                        break;
                    case EScheduleFrequency.Daily:
                        this.rDaily.Checked = true;
                        break;
                    case EScheduleFrequency.Minutes:
                        this.rMinutes.Checked = true;
                        break;
                }
            }
        }

        public int? idSchedule
        {
            get
            {
                return WizardReference.GetDataFromDataContainer("ScheduleId") as int?;
            }
        }
        #endregion

        #region Event Handlers
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // OnInit runs before view state and posted values are applied. Binding here on every
            // request gives the lists their items before their selections are restored.
            BindData();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Running at PreRender means the frequency reflects any postback events already
            // handled in this request.
            CheckView();
        }

        protected void rblTypeOfSchedule_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        protected void CheckView()
        {
            // All four panels are hidden on the server side. The startup script then reveals one
            // of them by name on the client.
            this.Minutes.CssClass = this.Daily.CssClass = this.Weekly.CssClass = this.Monthly.CssClass = "Unvisible";
            // Every case registers under the same key "key", so only one ChangeView call is
            // emitted per request.
            switch (Frequency)
            {
                case EScheduleFrequency.Minutes:
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", "ChangeView('Minutes')", true);
                    break;
                case EScheduleFrequency.Daily:
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", "ChangeView('Daily')", true);
                    break;
                case EScheduleFrequency.Weekly:
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", "ChangeView('Weekly')", true);
                    break;
                case EScheduleFrequency.Monthly:
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", "ChangeView('Monthly')", true);
                    break;
            }
        }

        /// <summary>
        /// Loads the Timezone corresponding to the Default Timezone
        /// in the Drop Down List
        /// </summary>
        private void SelectTimeZoneDropDownList()
        {
            //first find the default timezone
            string description = UtilsWebUI.GetDefaultTimeZone(ddlTimezones.DataSource as global::Entities.TimeZone[]);
            // When no default time zone is found among the bound entries, the shared resource name
            // is used. If that text matches no item, SelectItemDropDownListByText leaves the
            // selection as it was.
            if (String.IsNullOrEmpty(description))
            {
                description = Resources.SharedResources.SharedNames_Default_ScheduleTimeZone;
            }
            //select the item in the ddl
            SelectItemDropDownListByText(ddlTimezones, description);
        }

        protected void SelectItemDropDownListByValue(DropDownList ddl, string value)
        {
            // A value that is not in the list leaves the current selection untouched; no exception
            // is raised.
            ListItem item = ddl.Items.FindByValue(value);
            if (item != null)
            {
                ddl.SelectedIndex = ddl.Items.IndexOf(item);
            }
        }

        protected void SelectItemDropDownListByText(DropDownList ddl, string text)
        {
            ListItem item = ddl.Items.FindByText(text);
            if (item != null)
            {
                ddl.SelectedIndex = ddl.Items.IndexOf(item);
            }
        }

        protected void LoadControlsFromSchedule(ScheduleGroup schedule)
        {
            this.txtName.Text = schedule.GroupName;

            bool builtInSchedule = false;
            // A schedule is treated as built-in when its name exactly matches either of these two
            // fixed names. Built-in schedules and maintenance schedules get their name box and
            // their Minutes and Daily buttons disabled below.
            if (schedule.GroupName == "Auto Monthly License: 4BC0BE17-D4E1-4467-B924-15288BF66F3B" ||
                schedule.GroupName == "Auto Monthly Telemetry: A7E95323-50D8-4488-AA39-E03F2BC5FD4F")
            {
                builtInSchedule = true;
            }

            // default(int?) is null, so the time zone is selected only when the schedule has one
            // and the list holds that id.
            if (schedule.TimezoneId != default(int?))
            {
                ListItem li = this.ddlTimezones.Items.FindByValue(schedule.TimezoneId.Value.ToString());
                if (li != null)
                {
                    this.ddlTimezones.SelectedIndex = this.ddlTimezones.Items.IndexOf(li);
                }
            }

            this.rMinutes.Enabled = (this.ScheduleType != ScheduleType.MaintenanceSchedule && !builtInSchedule);
            this.txtName.Enabled = this.rDaily.Enabled = (this.ScheduleType != ScheduleType.MaintenanceSchedule && !builtInSchedule);

            cbEnabled.Checked = schedule.IsEnabled;

            // StartMinute counts minutes from midnight. For example, 615 splits into hour 10 and
            // minute 15.
            this.wneHours.ValueInt = schedule.StartMinute / 60;
            this.wneMinutes.ValueInt = schedule.StartMinute % 60;

            Frequency = schedule.Frequency;
            switch (schedule.Frequency)
            {
                case EScheduleFrequency.Minutes:
                    this.rMinutes.Checked = true;
                    this.SelectItemDropDownListByValue(ddlMinutes, schedule.Interval.ToString());
                    break;
                case EScheduleFrequency.Daily:
                    // This loop relies on cblHours having one item per enum name after the first.
                    // If the list were longer than the enum, names[i + 1] would run past the end
                    // of the array.
                    string[] names = Enum.GetNames(typeof(EScheduleGroupHours));
                    this.rDaily.Checked = true;
                    for (int i = 0; i < this.cblHours.Items.Count; ++i)
                    {
                        // names[i + 1] skips the first enum name, which is taken to be None,
                        // so checkbox i maps to the (i+1)th flag. An hour is selected when OR-ing
                        // its flag into Hourly leaves Hourly unchanged, which means the flag is
                        // already set.
                        this.cblHours.Items[i].Selected = ((schedule.Hourly | (EScheduleGroupHours)Enum.Parse(typeof(EScheduleGroupHours), names[i + 1])) == schedule.Hourly);
                    }
                    break;
                case EScheduleFrequency.Weekly:
                    names = Enum.GetNames(typeof(EScheduleGroupWeekDays));
                    this.rWeekly.Checked = true;
                    for (int i = 0; i < this.cblDayOfWeeks.Items.Count; ++i)
                    {
                        // Weekdays use the same offset and flag test as the hours loop. Checkbox i
                        // maps to names[i + 1] and is selected when that flag is already set in
                        // Weekly.
                        this.cblDayOfWeeks.Items[i].Selected = ((schedule.Weekly | (EScheduleGroupWeekDays)Enum.Parse(typeof(EScheduleGroupWeekDays), names[i + 1])) == schedule.Weekly);
                    }
                    break;
                case EScheduleFrequency.Monthly:
                    this.rMonthly.Checked = true;
                    // A DayOfMonth of 0 marks the "weekday of the Nth week" form, so that branch
                    // fills the two drop-downs and checks the button named the.
                    if (schedule.DayOfMonth == default(int))
                    {
                        // A missing weekday (the enum's zero value) falls back to Monday, the same
                        // fallback GetScheduleFromControl uses when saving.
                        EScheduleGroupWeekDays option = schedule.WeekDayOfMonth == default(EScheduleGroupWeekDays)
                            ? EScheduleGroupWeekDays.Monday
                            : schedule.WeekDayOfMonth;
                        this.SelectItemDropDownListByValue(ddlMonthlyDayOfWeek, ((int)option).ToString());
                        // The drop-down values start one below the stored week. A stored
                        // WeekDayWeekOfMonth of 1 selects the item with value "0";
                        // GetScheduleFromControl adds the 1 back when saving.
                        this.SelectItemDropDownListByValue(ddlMonthlyWeek, ((int)schedule.WeekDayWeekOfMonth-1).ToString());
                        this.wneMonthlyDay.ValueInt = 0;
                        this.the.Checked = true;
                        this.day.Checked = false;
                        
                    }
                    else
                    {
                        this.wneMonthlyDay.ValueInt = schedule.DayOfMonth;
                    }
                    break;
            }
        }

        public override bool ValidateValues()
        {
            // Only an empty name is rejected here; the name check against other schedules happens
            // through the save call below.
            if (String.IsNullOrEmpty(txtName.Text))
            {
                this.lblWarningMessage.Text = Resources.SharedResources.ErrorMessage_Schedule_ScheduleNameEmpty;
                txtName.BorderColor = Color.Red;
                this.lblWarningMessage.Visible = true;
                return false;
            }

            ScheduleGroup sched = GetScheduleFromControl();

            // Validation itself submits the built schedule through SaveScheduleGroup. Only a
            // NameCollision result fails the step; every other result returns true.
            if (ClientExecutorHolder.Holder.Client.SaveScheduleGroup(ref sched) == EDBResult.NameCollision)
            {
                this.lblWarningMessage.Text = Resources.SharedResources.ErrorMessage_Schedule_NameCollision;
                txtName.BorderColor = Color.Red;
                this.lblWarningMessage.Visible = true;
                return false;
            }

            return true;
        }

        protected ScheduleGroup GetScheduleFromControl()
        {
            ScheduleGroup newSchedule = new ScheduleGroup();
            newSchedule.ScheduleGroupId = idSchedule;
            // Only leading spaces are removed from the name; trailing spaces are kept.
            newSchedule.GroupName = txtName.Text.TrimStart(' ');
            newSchedule.IsEnabled = cbEnabled.Checked;
            // The selected time zone value is the Id bound in BindData. int.Parse throws if the
            // selection is empty.
            newSchedule.TimezoneId = int.Parse(ddlTimezones.SelectedValue);

            // This hour-and-minute total is the default. The Daily branch replaces it with the
            // minute alone; the Weekly and Monthly branches recompute the same value.
            newSchedule.StartMinute = wneHours.ValueInt * 60 + wneMinutes.ValueInt;
            newSchedule.ScheduleType = EScheduleGroupType.RunCommand;
            newSchedule.Frequency = this.Frequency;
            newSchedule.StartDateTime = null;
            if (rMinutes.Checked)
            {
                newSchedule.Interval = Convert.ToInt32(ddlMinutes.SelectedValue);
                DateTime now = DateTime.UtcNow;
                // Only minute-interval schedules get a StartDateTime: midnight UTC of the current
                // day. All other frequencies leave it null.
                newSchedule.StartDateTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Utc);
            }
            else if (rDaily.Checked)
            {
                string[] names = Enum.GetNames(typeof(EScheduleGroupHours));
                newSchedule.Hourly = EScheduleGroupHours.None;
                for (int i = 0; i < cblHours.Items.Count; ++i)
                {
                    if (cblHours.Items[i].Selected)
                    {
                        // Checkbox i sets the flag named names[i + 1], matching the offset used
                        // when LoadControlsFromSchedule reads Hourly.
                        newSchedule.Hourly |= (EScheduleGroupHours)Enum.Parse(typeof(EScheduleGroupHours), names[i + 1]);
                    }
                }
                // For example, with hours set to 10 and minutes to 15, Daily stores 15 rather than
                // 615.
                newSchedule.StartMinute = wneMinutes.ValueInt; //For Schedule type Daily, Task has to run every hour at Start Minute time
            }
            else if (rWeekly.Checked)
            {
                newSchedule.Weekly = EScheduleGroupWeekDays.Undefined;
                string[] names = Enum.GetNames(typeof(EScheduleGroupWeekDays));
                for (int i = 0; i < cblDayOfWeeks.Items.Count; ++i)
                {
                    if (cblDayOfWeeks.Items[i].Selected)
                    {
                        newSchedule.Weekly |= (EScheduleGroupWeekDays)Enum.Parse(typeof(EScheduleGroupWeekDays), names[i + 1]);
                    }
                }
                newSchedule.StartMinute = wneHours.ValueInt * 60 + wneMinutes.ValueInt;
            }
            else if (rMonthly.Checked)
            {
                if (day.Checked)
                {
                    // The spin value is cast straight to byte, so it is expected to fit in 0–255.
                    newSchedule.DayOfMonth = (byte)(wneMonthlyDay.ValueInt);
                }
                else
                {
                    newSchedule.WeekDayOfMonth = (EScheduleGroupWeekDays)byte.Parse(ddlMonthlyDayOfWeek.SelectedValue);
                    // A zero weekday value becomes Monday, so a weekday-of-month schedule always
                    // carries a weekday.
                    if (newSchedule.WeekDayOfMonth == default(EScheduleGroupWeekDays))
                    {
                        newSchedule.WeekDayOfMonth = EScheduleGroupWeekDays.Monday;
                    }
                    
                    // An empty week selection falls back to First. Otherwise 1 is added to the
                    // drop-down value, so a value of "2" is parsed from the string "3".
                    EScheduleGroupWeekDayWeekOfMonth selectedWeek = String.IsNullOrEmpty(ddlMonthlyWeek.SelectedValue) ?
                        EScheduleGroupWeekDayWeekOfMonth.First :
                        (EScheduleGroupWeekDayWeekOfMonth)Enum.Parse(typeof(EScheduleGroupWeekDayWeekOfMonth), (int.Parse(ddlMonthlyWeek.SelectedValue) + 1).ToString());
                    
                    newSchedule.WeekDayWeekOfMonth = selectedWeek;
                }
                newSchedule.StartMinute = wneHours.ValueInt * 60 + wneMinutes.ValueInt;
            }

            return newSchedule;
        }

        public override void ClearDataContainer()
        {
            base.ClearDataContainer();
            //Clears the value associated with LoadWizard key so that next time the
            //wizard loads fresh values from the appserver and not the values
            //loaded in the earlier invocation of the control
            WizardReference.SetDataToDataContainer("LoadWizard", null);
        }

        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();
            // The schedule is rebuilt from the current control values, not read from earlier
            // validation. Its group name is registered as the result under the key ScheduleId.
            ScheduleGroup sched = GetScheduleFromControl();
            WizardReference.SetDataToDataContainer("Schedule", sched);
            UserResultRegister.SetResult("ScheduleId", sched.GroupName);
        }
        #region Page events
        // <summary>
        // Executes every time the page loads (even postbacks).
        // </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // LoadWizard is null only before the first load of this wizard run (ClearDataContainer
            // resets it). That null check keeps postbacks from rebinding the lists and overwriting
            // what the user entered.
            if (WizardReference.GetDataFromDataContainer("LoadWizard") == null)
            {
                //Set the type of wizard for future usage
                WizardReference.SetDataToDataContainer("LoadWizard", WizardReference.TypeWizardControl);

                //Handle ScheduleType if any (only within Edit)
                if (WizardReference.TypeWizardControl == TypeOfWizard.Edit)
                {
                    // The ScheduleType parameter is removed whether or not it names a defined
                    // value. That leaves the schedule id as the single remaining parameter for
                    // SingleOrDefault.
                    if (WizardReference.Params[0].Parameters.ContainsKey("ScheduleType"))
                    {
                        // IsDefined with a string checks for a matching enum name. An unknown name
                        // keeps the default NormalSchedule.
                        if (Enum.IsDefined(typeof(ScheduleType), WizardReference.Params[0].Parameters["ScheduleType"]))
                        {
                            this.ScheduleType =
                                ((ScheduleType)
                                 Enum.Parse(typeof(ScheduleType),
                                            WizardReference.Params[0].Parameters["ScheduleType"]));
                        }
                        WizardReference.Params[0].Parameters.Remove("ScheduleType");
                    }
                    string value = WizardReference.Params[0].Parameters.SingleOrDefault().Value;
                    // The id is parsed from the remaining parameter. int.Parse throws if that
                    // value is missing or is not a whole number.
                    WizardReference.SetDataToDataContainer("ScheduleId", int.Parse(value));
                }

                BindData();
                SetDefaultValues();
            }
            // Event handlers are not kept across requests, so the subscription is made again on
            // every load of a maintenance schedule.
            if (this.ScheduleType == ScheduleType.MaintenanceSchedule)
            {
                ((WizardFX)(object)this.WizardReference).RunActionAfterSaving += EditSchedule_RunActionAfterSaving;
            }
        }

        protected void EditSchedule_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // Only a non-empty object array is used. Its first element is taken to be the saved
            // ScheduleGroup and is kept in the session.
            if (e.SavedObject is object[] && ((object[])e.SavedObject).Length > 0)
            {
                SessionContainer.Schedule = (ScheduleGroup)((object[])e.SavedObject)[0];
            }
        }

        #endregion

        private void BindDataWithViewState()
        {
            // The weekday checkboxes show the enum pair keys and carry their values. The hours
            // list binds UtilsWebUI.hours with no text or value fields set.
            cblDayOfWeeks.DataSource = UtilsWebUI.GetPairFromEnum(typeof(EDaysOfWeek));
            cblDayOfWeeks.DataTextField = "Key";
            cblDayOfWeeks.DataValueField = "Value";
            cblHours.DataSource = UtilsWebUI.hours;
            cblDayOfWeeks.DataBind();
            cblHours.DataBind();
        }
        /// <summary>
        /// Bind data to the controls which needs databinding
        /// </summary>
        protected void BindData()
        {
            // Both monthly drop-downs use Key as the text and Value as the value. SetDefaultValues
            // and LoadControlsFromSchedule select by those values.
            ddlMonthlyDayOfWeek.DataSource = UtilsWebUI.GetPairFromEnum(typeof(EDaysOfWeek));
            ddlMonthlyWeek.DataSource = UtilsWebUI.GetPairFromEnum(typeof(EDayofWeekNumber));
            ddlMonthlyWeek.DataTextField = ddlMonthlyDayOfWeek.DataTextField = "Key";
            ddlMonthlyWeek.DataValueField = ddlMonthlyDayOfWeek.DataValueField = "Value";

            ddlMonthlyWeek.DataBind();
            ddlMonthlyDayOfWeek.DataBind();

            // The flag stays true unless the schedule being edited is one of the database
            // maintenance schedules. For example, editing id 7 with ids [3, 7] passes false to the
            // time zone query.
            bool readOnlyDatabaseMaintenanceTimezonesIds = true;

            int[] databaseMaintenanceScheduleIds =
                ClientExecutorHolder.Holder.Client.GetDatabaseMaintenanceScheduleIds();

            if (databaseMaintenanceScheduleIds != null)
            {
                if (this.idSchedule.HasValue)
                {
                    if (databaseMaintenanceScheduleIds.Contains(this.idSchedule.Value))
                    {
                        readOnlyDatabaseMaintenanceTimezonesIds = false;
                    }
                }
            }

            // The bound array is kept as DataSource. SelectTimeZoneDropDownList reads it back in
            // the same request to find the default time zone.
            ddlTimezones.DataSource = ClientExecutorHolder.Holder.Client.GetTimeZoneListWithParam(readOnlyDatabaseMaintenanceTimezonesIds);
            ddlTimezones.DataTextField = "FullName";
            ddlTimezones.DataValueField = "Id";
            ddlTimezones.DataBind();
            CreateAdditionalControls();
            BindDataWithViewState();
}

        /// <summary>
        /// Sets a few default values in controls
        /// </summary>
        public override void SetDefaultValues()
        {
            // The defaults are applied first so that, in Edit mode, LoadControlsFromSchedule can
            // overwrite them with the stored schedule.
            base.SetDefaultValues();
            ddlMinutes.SelectedIndex = 0;
            // Single throws unless exactly one pair has the key Monday; the same holds for First
            // in the week list.
            ddlMonthlyDayOfWeek.SelectedValue = UtilsWebUI.GetPairFromEnum(typeof(EDaysOfWeek)).Single(par => par.Key == EDaysOfWeek.Monday.ToString()).Value.ToString();
            ddlMonthlyWeek.SelectedValue = UtilsWebUI.GetPairFromEnum(typeof(EDayofWeekNumber)).Single(par => par.Key == EDayofWeekNumber.First.ToString()).Value.ToString();

            SelectTimeZoneDropDownList();

            wneMonthlyDay.Text = "1";
            wneMinutes.Text = "0";

            //If in the edit mode then fill out the controls with values from the schedule
            //loaded from the application server.
            switch (WizardReference.TypeWizardControl)
            {
                case TypeOfWizard.Add:
                    ((WizardFX)(object)WizardReference).SetFinishEnable(false);
                    break;
                // Edit enables Finish at once, because the fields are filled from an existing
                // schedule. Add leaves Finish disabled.
                case TypeOfWizard.Edit:
                    ((WizardFX)(object)WizardReference).SetFinishEnable(true);
                    // The schedule id comes from the container entry that Page_Load stored before
                    // calling this method.
                    ScheduleGroup Sched = ClientExecutorHolder.Holder.Client.GetScheduleGroupById((int)this.WizardReference.GetDataFromDataContainer("ScheduleId"));
                    LoadControlsFromSchedule(Sched);
                    break;
            }

        }

        public override bool ValidateParams(Action actionParameter, string keyValues)
        {
            base.ValidateParams(actionParameter, keyValues);
            List<SelrifenEventParam> keyValueParams = SelrifenUI.ParseActionParams(action, keyValues, new SelrifenEventParamCreator(OnParseParam));
            switch (actionParameter.Command)
            {
                case "Edit":
                    // For Edit, the first parsed parameter must carry a schedule id, and that id
                    // must match an existing schedule. Otherwise the step refuses the parameters.
                    if (keyValueParams == null ||
                        keyValueParams.Count == 0 ||
                        !(keyValueParams[0] as SelrifenEventParamEditSchedule).ScheduleId.HasValue)
                    {
                        return false; //Invalid schedule id
                    }

                    ScheduleGroup sched = ClientExecutorHolder.Holder.Client.GetScheduleGroupById((keyValueParams[0] as SelrifenEventParamEditSchedule).ScheduleId.Value);

                    if (sched == null)
                    {
                        return false; //No schedule with that id
                    }

                    break;
                // Add, and any other command, pass without further checks.
                case "Add":
                    break;
            }
            return true;
        }
    }
}
