/*
 * Two wizard steps edit one SLA profile kept in the wizard's data container under
 * "CachedSLAProfile". Step 3 shows the profile's two rules, picked by LevelsMask 1 and 0, plus an
 * optional backup window, on the page's controls. It fills the controls from the cached profile on
 * first activation, and StoreDataToContainer writes them back, replacing a rule only when its
 * settings changed. Hour lists start at "CachedBackupHour", so hours and list indexes are
 * converted with modulo 24. After the wizard saves, step 3 adds or updates the profile on the
 * server, and step 4 prunes SLA details older than a chosen number of days.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using AppServer.DataContracts;
using TormeVan.Base;
using TormeVan.Controls.Wizards;
using TormeVan.CommonUI;
using TormeVan.Common;

namespace TormeVan.Controls.SLAProfileAdmin
{
    public class EditSLAProfileStep3Control : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// One panel per SLA type dropdown index, in dropdown order, so panel i is the one shown
        /// when index i is selected; index 4 is the no-requirement panel.
        /// </summary>
        Panel[] fullPanels;
        Panel[] anyPanels;
        /// <summary>
        /// Dropdown index meaning no rule; the other indexes map to calc types as index + 1, so
        /// indexes 0 to 3 stand for calc types 1 to 4.
        /// </summary>
        const int SlaTypeDropDown_NO_REQUIREMENT = 4;
        /// <summary>
        /// LevelsMask values that pick the two rules out of profile.Rules; each level holds at most
        /// one rule through ReplaceRule.
        /// </summary>
        const int ANY_LEVEL_MASK = 0,
                     FULL_LEVEL_MASK = 1;
        /// <summary>
        /// Bits 0 to 6, one per day checkbox, giving 127; new rules start with every day set.
        /// </summary>
        const int ALL_DAYS_MASK = 
                (1 << 0) | (1 << 1) | (1 << 2) | (1 << 3) | (1 << 4) | (1 << 5) | (1 << 6);

        protected Label ValidationMessage;
        protected DropDownList FullSlaTypeDropDown;
        protected Panel FullPerActiveDayPanel;
        protected RadioButtonList FullPerActiveDayAttemptTypeRadioList;
        protected Panel FullDailyPanel;
        protected RadioButtonList FullDailyAttemptTypeRadioList;
        protected CheckBoxList FullDailyDaysCheckboxList;
        protected Panel FullWeeklyPanel;
        protected DropDownList FullWeeklyStartDropdown;
        protected CheckBoxList FullWeeklyDaysCheckboxList;
        protected Panel FullMonthlyPanel;
        protected Panel FullNoRequirementPanel;
        protected DropDownList AnySlaTypeDropDown;
        protected Panel AnyPerActiveDayPanel;
        protected RadioButtonList AnyPerActiveDayAttemptTypeRadioList;
        protected Panel AnyDailyPanel;
        protected RadioButtonList AnyDailyAttemptTypeRadioList;
        protected CheckBoxList AnyDailyDaysCheckboxList;
        protected Panel AnyWeeklyPanel;
        protected DropDownList AnyWeeklyStartDropdown;
        protected CheckBoxList AnyWeeklyDaysCheckboxList;
        protected Panel AnyMonthlyPanel;
        protected Panel AnyNoRequirementPanel;
        protected CheckBox EnableBackupWindowCheckbox;
        protected DropDownList BackupWindowStartDropdown;
        protected DropDownList BackupWindowEndDropdown;
        protected Label BackupDayBeginsAtLabel;
        protected CheckBox IgnoreWindowOnWeekendsCheckbox;

        /// <summary>
        /// Builds the panel arrays here because Page_Load and both SelectedIndexChanged handlers
        /// index into them on every request.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            ((WizardFX)WizardReference).RunActionAfterSaving +=
                new EventHandler<RunActionAfterSavingEventArgs>(EditSLAProfileStep3Control_RunActionAfterSaving);
            fullPanels = new Panel[] { FullPerActiveDayPanel, FullDailyPanel, FullWeeklyPanel, FullMonthlyPanel, FullNoRequirementPanel };
            anyPanels = new Panel[] { AnyPerActiveDayPanel, AnyDailyPanel, AnyWeeklyPanel, AnyMonthlyPanel, AnyNoRequirementPanel };
        }

        /// <summary>
        /// Runs on every request, re-applying the browser-side disabled state to match the current
        /// checkbox.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            EqualizePanelHeights(fullPanels);
            EqualizePanelHeights(anyPanels);
            this.ServerSide_EnableDisableBackupWindowControls();
        }

        /// <summary>
        /// List.Find returns null when no rule has this LevelsMask, so callers treat a missing rule
        /// and a null Rules list the same way.
        /// </summary>
        private SlaProfileRule GetRule(SLAProfile profile, int levelsMask)
        {
            return (profile.Rules == null) ? null : profile.Rules.Find(rule => rule.LevelsMask == levelsMask);
        }

        protected override void OnStepActivated()
        {
            base.OnStepActivated();
            // Later activations return early, so coming back to this step keeps the user's edits
            // instead of reloading the cache.
            if (!IsFirstActivation)
                return;

            SLAProfile cachedProfile = (SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");
            if (cachedProfile == null)
                return;
            
            SlaProfileRule fullRule = this.GetRule(cachedProfile, FULL_LEVEL_MASK),
                           anyRule = this.GetRule(cachedProfile, ANY_LEVEL_MASK);

            // now, set the controls to reflect what the rules say
            SetControlsFromRule(fullRule, FullSlaTypeDropDown,
                            FullPerActiveDayAttemptTypeRadioList,
                            FullDailyDaysCheckboxList, FullDailyAttemptTypeRadioList,
                            FullWeeklyStartDropdown, FullWeeklyDaysCheckboxList);
            SetControlsFromRule(anyRule, AnySlaTypeDropDown,
                            AnyPerActiveDayAttemptTypeRadioList,
                            AnyDailyDaysCheckboxList, AnyDailyAttemptTypeRadioList,
                            AnyWeeklyStartDropdown, AnyWeeklyDaysCheckboxList);
            // and the backup window
            int backupHour = (int)WizardReference.GetDataFromDataContainer("CachedBackupHour");
            // Both lists start at the backup hour, so index n shows hour (backupHour + n) % 24.
            SetupHourList(this.BackupWindowStartDropdown, backupHour);
            SetupHourList(this.BackupWindowEndDropdown, backupHour);
            if (cachedProfile.windowstarthour != null && cachedProfile.windowendhour != null)
            {
                this.EnableBackupWindowCheckbox.Checked = true;
                // Converts a stored hour to a list index: with backupHour 18 and start hour 2, (24
                // - 18 + 2) % 24 = 8, and index 8 shows (18 + 8) % 24 = 2.
                this.BackupWindowStartDropdown.SelectedIndex = (24 - backupHour + cachedProfile.windowstarthour.Value) % 24;
                this.BackupWindowEndDropdown.SelectedIndex = (24 - backupHour + cachedProfile.windowendhour.Value) % 24;

                // Checked when the flag is null or 0; StoreDataToContainer writes 1 or null, the
                // inverse of this test.
                this.IgnoreWindowOnWeekendsCheckbox.Checked = cachedProfile.windowincludesweekends == null || cachedProfile.windowincludesweekends == 0;
            }
            else
                this.EnableBackupWindowCheckbox.Checked = false;
            this.BackupDayBeginsAtLabel.Text = string.Format(Resources.Texts.EachDayBeginsAt, FormatBackupHourTimeString(backupHour));

            this.ServerSide_EnableDisableBackupWindowControls();
            // Calls the handlers directly to show the panels for the loaded selections; they
            // ignore both arguments, so nulls are fine.
            this.FullSlaTypeDropDown_SelectedIndexChanged(null, null);  //set the display
            this.AnySlaTypeDropDown_SelectedIndexChanged(null, null);

            // can't change backup for the Default profile
            if (cachedProfile.slaprofile_guid == new Guid("A4339E07-93FE-4B1C-9040-BFDC50666CA9"))
            {
                // With this dropdown disabled, ValidateValues accepts the step even when both
                // levels say no requirement.
                this.FullSlaTypeDropDown.Enabled = false;
                this.AnySlaTypeDropDown.Enabled = false;
                this.EnableBackupWindowCheckbox.Enabled = false;
            }
        }

        /// <summary>
        /// A null rule selects no requirement and leaves the sub-controls alone. Otherwise every
        /// sub-control is filled from the one rule, not only the visible panel's, as enum value -
        /// 1: CalcType 2 selects index 1.
        /// </summary>
        private void SetControlsFromRule(SlaProfileRule profileRule,
                DropDownList slaTypeDropDown,
                RadioButtonList perAttemptAttemptTypeRadioList,
                CheckBoxList dailyDaysCheckboxList, RadioButtonList dailyAttemptTypeRadioList,
                DropDownList weeklyStartDropdown, CheckBoxList weeklyDaysCheckboxList)
        {
            if (profileRule == null)
            {   // no requirement
                slaTypeDropDown.SelectedIndex = SlaTypeDropDown_NO_REQUIREMENT;
                return;
            }
            slaTypeDropDown.SelectedIndex = (int)profileRule.CalcType - 1;
            perAttemptAttemptTypeRadioList.SelectedIndex = (int)profileRule.AttemptType - 1;
            dailyAttemptTypeRadioList.SelectedIndex = (int)profileRule.AttemptType - 1;
            weeklyStartDropdown.SelectedIndex = profileRule.WeekStartDay - 1;
            // The one DaysMask feeds both the daily and the weekly checkbox lists.
            SetDayCheckboxesFromMask(profileRule.DaysMask, dailyDaysCheckboxList);
            SetDayCheckboxesFromMask(profileRule.DaysMask, weeklyDaysCheckboxList);
        }

        public override bool ValidateValues()
        {
            // invalid only when both levels have "no requirement" and the
            // levels can be changed.
            bool valid = this.FullSlaTypeDropDown.SelectedIndex != SlaTypeDropDown_NO_REQUIREMENT ||
                         this.AnySlaTypeDropDown.SelectedIndex != SlaTypeDropDown_NO_REQUIREMENT ||
                         !this.FullSlaTypeDropDown.Enabled;

            // Hides the message again once the step is valid, so a stale error does not remain
            // after a correction.
            ValidationMessage.Visible = !valid;

            return valid;
        }

        /// <summary>
        /// Reads the cached profile, rebuilds both rules from the controls, and lets ReplaceRule
        /// touch Rules only when a rule's content changed. It then writes or clears the backup
        /// window fields and stores the profile back.
        /// </summary>
        public override void StoreDataToContainer()
        {
            SLAProfile cachedProfile = (SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");

            // get the rules, maybe
            SlaProfileRule fullRule = GetRuleFromControls(FULL_LEVEL_MASK, FullSlaTypeDropDown,
                                    FullPerActiveDayAttemptTypeRadioList,
                                    FullDailyDaysCheckboxList, FullDailyAttemptTypeRadioList,
                                    FullWeeklyStartDropdown, FullWeeklyDaysCheckboxList);
            SlaProfileRule anyRule = GetRuleFromControls(ANY_LEVEL_MASK, AnySlaTypeDropDown,
                                    AnyPerActiveDayAttemptTypeRadioList,
                                    AnyDailyDaysCheckboxList, AnyDailyAttemptTypeRadioList,
                                    AnyWeeklyStartDropdown, AnyWeeklyDaysCheckboxList);

            // now we have the rules, see if they are different or not
            ReplaceRule(cachedProfile, FULL_LEVEL_MASK, fullRule);
            ReplaceRule(cachedProfile, ANY_LEVEL_MASK, anyRule);

            // save the backup window to the profile
            if (this.EnableBackupWindowCheckbox.Checked)
            {
                int backupHour = (int)WizardReference.GetDataFromDataContainer("CachedBackupHour");
                // Inverse of the mapping in OnStepActivated: backupHour 18 and index 8 give (18 +
                // 8) % 24 = 2.
                cachedProfile.windowstarthour = (short)((backupHour + this.BackupWindowStartDropdown.SelectedIndex) % 24);
                cachedProfile.windowendhour = (short)((backupHour + this.BackupWindowEndDropdown.SelectedIndex) % 24);

                // Writes 1 when weekends are included and null otherwise, never 0.
                cachedProfile.windowincludesweekends = !this.IgnoreWindowOnWeekendsCheckbox.Checked ? (byte)1 : (byte?)null;
            }
            else
            {
                // Nulling start and end marks the window as off; OnStepActivated leaves the box
                // unchecked when either is null.
                cachedProfile.windowstarthour = null;
                cachedProfile.windowendhour = null;
                cachedProfile.windowincludesweekends = null;
            }

            // store it back
            WizardReference.SetDataToDataContainer("CachedSLAProfile", cachedProfile);
        }

        /// <summary>
        /// returns null for "no requirement" selections
        /// </summary>
        private SlaProfileRule GetRuleFromControls(int levelsMask,
                DropDownList slaTypeDropDown,
                RadioButtonList perAttemptAttemptTypeRadioList,
                CheckBoxList dailyDaysCheckboxList, RadioButtonList dailyAttemptTypeRadioList,
                DropDownList weeklyStartDropdown, CheckBoxList weeklyDaysCheckboxList)
        {
            // Returns null so that ReplaceRule removes this level's rule.
            if (slaTypeDropDown.SelectedIndex == SlaTypeDropDown_NO_REQUIREMENT)
                return null;

            // The literal 1s and ALL_DAYS_MASK serve as starting values; the switch below
            // overwrites only the fields used by the chosen type, and the rest keep them.
            SlaProfileRule profileRule = new SlaProfileRule(null, (SlaCalcType)(1 + slaTypeDropDown.SelectedIndex),
                                                       1, ALL_DAYS_MASK, levelsMask, (SlaAttemptType)1);
            // A calc type with no case here keeps the constructor's values for attempt type, days
            // and week start.
            switch (profileRule.CalcType)
            {
                case SlaCalcType.PerActiveDay:
                    profileRule.AttemptType = (SlaAttemptType)(1 + perAttemptAttemptTypeRadioList.SelectedIndex);
                    break;
                case SlaCalcType.Daily:
                    profileRule.DaysMask = GetDaysMaskFromCheckboxes(dailyDaysCheckboxList);
                    profileRule.AttemptType = (SlaAttemptType)(1 + dailyAttemptTypeRadioList.SelectedIndex);
                    break;
                case SlaCalcType.Weekly:
                    profileRule.WeekStartDay = 1 + weeklyStartDropdown.SelectedIndex;
                    profileRule.DaysMask = GetDaysMaskFromCheckboxes(weeklyDaysCheckboxList);
                    break;
            }
            return profileRule;
        }

        /// <summary>
        /// Skips identical rules, so an unchanged profile keeps its existing rule objects. A null
        /// newRule only deletes the level's rule, and the Rules list is created only when a rule
        /// must be added.
        /// </summary>
        private void ReplaceRule(SLAProfile profile, int levelsMask, SlaProfileRule newRule)
        {
            SlaProfileRule oldRule = (profile.Rules == null) ? null :
                    profile.Rules.Find(rule => rule.LevelsMask == levelsMask);
            if (this.RulesEqual(oldRule, newRule))
                return;     // nothing to do
            if (oldRule != null)
                profile.Rules.Remove(oldRule);
            if (newRule != null)
            {
                if (profile.Rules == null)
                    profile.Rules = new List<SlaProfileRule>();
                profile.Rules.Add(newRule);
            }
        }
        private bool RulesEqual(SlaProfileRule r1, SlaProfileRule r2)
        {
            // Compares the five rule settings field by field; reference equality covers the case
            // where both are null.
            return r1 == r2 ||      // objects equal or both null
                (r1 != null && r2 != null &&
                r1.AttemptType == r2.AttemptType && r1.CalcType == r2.CalcType &&
                r1.DaysMask == r2.DaysMask && r1.LevelsMask == r2.LevelsMask &&
                r1.WeekStartDay == r2.WeekStartDay);
        }

        /// <summary>
        /// Fills 24 entries starting at startHour: with startHour 22 the list reads 22:00, 23:00,
        /// Midnight, 01:00 and so on.
        /// </summary>
        private void SetupHourList(DropDownList hourDropDown, int startHour)
        {
            if (hourDropDown == null)
                return;
            hourDropDown.Items.Clear();
            for (int i = 0; i < 24; ++i)
            {
                int hour = (startHour + i) % 24;
                hourDropDown.Items.Add(FormatTimeString(hour));
            }
        }

        /// <summary>
        /// Sets bit n when checkbox n is selected: checking the first and third boxes gives 1 | 4 =
        /// 5. The list needs at least 7 items.
        /// </summary>
        private int GetDaysMaskFromCheckboxes(CheckBoxList checkboxes)
        {
            int ret = 0;
            for (int dayOfWeek = 0; dayOfWeek < 7; ++dayOfWeek)
                if (checkboxes.Items[dayOfWeek].Selected)
                    ret |= (1 << dayOfWeek);
            return ret;
        }

        /// <summary>
        /// Tests bit 0, then shifts right, so mask 5 selects checkboxes 0 and 2 and clears the
        /// rest.
        /// </summary>
        private void SetDayCheckboxesFromMask(int daysMask, CheckBoxList checkboxes)
        {
            for (int dayOfWeek = 0; dayOfWeek < 7; ++dayOfWeek)
            {
                checkboxes.Items[dayOfWeek].Selected = ((daysMask & 0x01) != 0);
                daysMask >>= 1; // shift to the next day
            }
        }

        private string FormatTimeString(int hour)
        {
            switch (hour)
            {
                case 0: return "Midnight";
                case 12: return "Noon";
                default:
                    // Hours 1 to 9 get a leading zero: 7 gives "07:00" and 15 gives "15:00".
                    return (hour < 10 /* 1 - 9 */) ? string.Format("0{0}:00", hour) : string.Format("{0}:00", hour);
            }
        }

        /// <summary>
        /// Hours after noon are shown as the day before: 18 gives "6 PM yesterday", 9 gives "9 AM
        /// today".
        /// </summary>
        private string FormatBackupHourTimeString(int hour)
        {
            return (hour == 0 ? "Midnight today" :
                   (hour < 12 ? string.Format("{0} AM today", hour) :
                   (hour == 12 ? "Noon today" :
                                    string.Format("{0} PM yesterday", hour - 12))));
        }

        void EditSLAProfileStep3Control_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            SLAProfile cachedProfile = (SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");
            // An id of -1 marks a profile not yet stored, so it is added; any other id is updated.
            if (cachedProfile.slaprofile_id == -1)
                ClientExecutorHolder.Holder.Client.AddSLAProfile(cachedProfile);
            else
                ClientExecutorHolder.Holder.Client.UpdateSLAProfile(cachedProfile);
        }

        private void ServerSide_EnableDisableBackupWindowControls()
        {
            // Disables the controls in the browser when the box is unchecked and re-enables them
            // when it is checked; the server keeps them enabled so posted selections are read.
            if (!this.EnableBackupWindowCheckbox.Checked)
            {
                this.BackupWindowStartDropdown.Attributes.Add("disabled", "disabled");
                this.BackupWindowEndDropdown.Attributes.Add("disabled", "disabled");
                // InputAttributes puts the attribute on the checkbox's inner input element rather
                // than its wrapping element.
                this.IgnoreWindowOnWeekendsCheckbox.InputAttributes.Add("disabled", "disabled");
            }
            else
            {
                this.BackupWindowStartDropdown.Attributes.Remove("disabled");
                this.BackupWindowEndDropdown.Attributes.Remove("disabled");
                this.IgnoreWindowOnWeekendsCheckbox.InputAttributes.Remove("disabled");
            }
        }

        protected void FullSlaTypeDropDown_SelectedIndexChanged(object ignored, EventArgs ignored2)
        {
            // Shows only the panel whose index matches the selection; index 4 shows the
            // no-requirement panel.
            for (int i = 0; i < fullPanels.Length; ++i)
                fullPanels[i].Visible = (i == this.FullSlaTypeDropDown.SelectedIndex);
            this.ServerSide_EnableDisableBackupWindowControls();
        }
        protected void AnySlaTypeDropDown_SelectedIndexChanged(object ignored, EventArgs ignored2)
        {
            for (int i = 0; i < fullPanels.Length; ++i)
                anyPanels[i].Visible = (i == this.AnySlaTypeDropDown.SelectedIndex);
            this.ServerSide_EnableDisableBackupWindowControls();
        }
        /// <summary>
        /// Gives every panel the same fixed height of 125 pixels.
        /// </summary>
        protected void EqualizePanelHeights(Panel[] controls)
        {
            const int PANEL_HEIGHT = 125;
            for (int i = 0; i < controls.Length; ++i)
                controls[i].Height = new Unit(PANEL_HEIGHT);
        }
    }

    /// <summary>
    /// Step 4 reads the prune day count. For the profile with the fixed GUID it disables that
    /// input, and once the wizard saves it sends the resulting cutoff date to the server.
    /// </summary>
    public class EditSLAProfileStep4Control : SelrifenBaseWizardStepPageControl
    {
        protected Label lblPrunePrevious;
        protected SpinEditControl wnePruneDays;
        protected Label lblDaysFrom;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected override void OnStepActivated()
        {
            base.OnStepActivated();
            if (!IsFirstActivation)
                return;

            SLAProfile cachedProfile = (SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");
            if (cachedProfile == null)
                return;
            // can't change pruning for the Default profile
            if (cachedProfile.slaprofile_guid == new Guid("A4339E07-93FE-4B1C-9040-BFDC50666CA9"))
                wnePruneDays.Enabled = false;
        }
        /// <summary>
        /// Subscribes to the same after-save event that step 3 uses for adding or updating the
        /// profile.
        /// </summary>
        public override void InitializeData()
        {
            ((WizardFX)WizardReference).RunActionAfterSaving +=
                    new EventHandler<RunActionAfterSavingEventArgs>(AssignClients_RunActionAfterSaving);
        }


        protected void AssignClients_RunActionAfterSaving(
            object sender, RunActionAfterSavingEventArgs e)
        {
            // Returns without pruning when IsActive is false.
            if (!this.IsActive)
                return;
            // Subtracts the spin value from local now: 30 days gives a cutoff 30 days back, and 0
            // gives the current time.
            DateTime pruneBeforeDate = DateTime.Now.AddDays(0 - this.wnePruneDays.ValueInt);
            ClientExecutorHolder.Holder.Client.PruneSlaDetails(pruneBeforeDate);
        }
    }
}
