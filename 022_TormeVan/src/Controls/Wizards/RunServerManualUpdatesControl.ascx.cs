/*
 * Starts manual updates on a set of servers chosen earlier in the wizard, optionally limited to a
 * date range. Each time the step is activated, the wizard parameters are regrouped into command
 * type → server ids, and on the first activation the date, time zone, checkbox and timeout fields
 * get their defaults. When the step is stored, the checks run in a fixed order, and custom dates
 * are converted from the chosen zone to UTC. RunMultipleServerUpdates is then called once per
 * command type, and failing per-server results are grouped by result code into one exception
 * message. The two checkbox handlers keep at least one end of the range enabled.
 */
using TormeVan.PelroRix;
using TormeVan.Base;
using TormeVan.Common;
using TormeVan.CommonUI;

using Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TormeVan.Controls.Wizards {
    /// <summary>
    /// Provides UI logic for force refresh selected servers
    /// </summary>
    public partial class RunServerManualUpdatesControl : SelrifenBaseWizardStepPageControl {
        /// <summary>
        /// Keys read from each wizard parameter set by GetUserSelection.
        /// </summary>
        private readonly string serverIdParameterName = "ServerId";
        private readonly string commandTypeParamaterName = "CommandType";
        /// <summary>
        /// Formats used to prefill the date and time boxes; ValidUserInput and GetUserInput parse
        /// them back with DateTime.TryParse.
        /// </summary>
        private readonly string dateFormat = "yyyy-MM-dd";
        private readonly string timeFormat = "HH:mm:ss";

        private readonly string styleDisplayKey = "display";

        /// <summary>
        /// Command type to server ids; null when the wizard has no parameters. Rebuilt on every
        /// step activation.
        /// </summary>
        IDictionary<string, List<int>> updateServers = null;
        /// <summary>
        /// Reloaded on every activation so that timeZoneList.SelectedIndex indexes this array in
        /// the same order it was bound on first activation.
        /// </summary>
        private TimeZoneInfo[] timeZones;
        /// <summary>
        /// Set by GetUserInput: null for the default range, otherwise the custom bounds converted
        /// to UTC.
        /// </summary>
        private DateTime? fromDate;
        private DateTime? toDate;

        protected void Page_Load(object sender, EventArgs e) {

        }

        protected void DateRangeRadioButtonList_SelectedIndexChanged(object sender, EventArgs e) {
            // "custom" shows the date range panel; any other value hides it. Both Visible and the
            // display style are set.
            if (DateRangeRadioButtonList.SelectedValue == "custom") {
                customSettings.Visible = true;
                customSettings.Style[styleDisplayKey] = "inline-block";
            } else {
                customSettings.Visible = false;
                customSettings.Style[styleDisplayKey] = "none";
            }
        }

        protected void CBFromDateTimeEnable_CheckedChanged(object sender, EventArgs e) {

            startDatePicker.Enabled = CBFromDateTimeEnable.Checked;
            startTimeEdit.Enabled = CBFromDateTimeEnable.Checked;

            //if From and To are null, force checkbox To to true to clean up previous value
            if (!CBFromDateTimeEnable.Checked && !CBToDateTimeEnable.Checked) {
                CBToDateTimeEnable.Checked = true;
                CBToDateTimeEnable_CheckedChanged(null,null);
            }
            
        }

        protected void CBToDateTimeEnable_CheckedChanged(object sender, EventArgs e) {
            endDatePicker.Enabled = CBToDateTimeEnable.Checked;
            endTimeEdit.Enabled = CBToDateTimeEnable.Checked;

            //if From and To are null, force checkbox From to true to clean up previous value
            if (!CBFromDateTimeEnable.Checked && !CBToDateTimeEnable.Checked) {
                CBFromDateTimeEnable.Checked = true;
                CBFromDateTimeEnable_CheckedChanged(null, null);
            }
        }

        /// <summary>
        /// Store the setting to the Data Container class
        /// </summary>
        public override void StoreDataToContainer() {
            //if no error, close the window (step)
            bool closeWizard = false;

            // The && short-circuits, so GetUserInput only runs on input that passed validation.
            // ValidControl depends on the fromDate and toDate values that GetUserInput just set.
            if (ValidUserSelection() && ValidUserInput() && GetUserInput() && ValidControl()) {
                closeWizard = true;

                //if toDate is > utcNow, stop refresh until Now. Set to null
                if (toDate > DateTime.UtcNow) {
                    toDate = null;
                }

                //call service to update, iterate through related-commands
                var serverCommandResults = new Dictionary<string, Dictionary<int, EDBResult>>();
                // First pass: one service call per command type that has servers. Results are kept
                // by type for the second pass.
                foreach (var updateType in updateServers.Keys) {
                    if (updateServers[updateType] != null && updateServers[updateType].Count > 0) {

                        //Added the following if statements so that fromDate and toDate would not return from the post
                        //with a bad value and return an error to the UI
                        if (!CBFromDateTimeEnable.Checked) {
                            fromDate = null;
                        }
                        if (!CBToDateTimeEnable.Checked) {
                            toDate = null;
                        }

                        Dictionary<int, EDBResult> result = null;
						// The timeout is sent as the raw text of the box, not the integer parsed
						// in ValidUserInput.
						result = ClientExecutorHolder.Holder.Client.RunMultipleServerUpdates(updateType, updateServers[updateType].ToArray(), fromDate, toDate, wneTimeoutOverride.Text);
						serverCommandResults[updateType] = result;
                    }
                }

                var sbErrorMessage = new StringBuilder();
                bool thrown = false;

                // Failing result code to the distinct server ids that returned it. Duplicates
                // across command types are skipped so each id is listed once per code.
                var errorResultForLog = new Dictionary<EDBResult, List<int>>();

                foreach (var updateType in updateServers.Keys) {
                    if (updateServers[updateType] != null && updateServers[updateType].Count > 0) {
                        // Second pass over the same command types the first pass called, so each
                        // has an entry in serverCommandResults.
                        foreach (int serverId in serverCommandResults[updateType].Keys) {
                            var result = serverCommandResults[updateType][serverId];

                            switch (result) {
                                case EDBResult.OK:
                                    //success! Can move to next one
                                    break;
                                case EDBResult.ServerAlreadyInQueue:                                    
                                    // In the case of EDBResult.ServerAlreadyInQueue, we don't want to trow an error here because it causes the
                                    // ManualUpdateAckHolder component to think an error happened and it stops the frequent check for
                                    //ACK and keeps the old DUS dialog (with the OK button) open
                                    break;
                                // Any result other than OK or ServerAlreadyInQueue marks the step
                                // as failed.
                                default:
                                    thrown = true;

                                    if (errorResultForLog.ContainsKey(result)) {
                                        if (!errorResultForLog[result].Contains(serverId)) {
                                            errorResultForLog[result].Add(serverId);
                                        }
                                    } else {
                                        var serverIds = new List<int>();
                                        errorResultForLog[result] = serverIds;
                                        serverIds.Add(serverId);
                                    }
                                    break;
                            }
                        }
                    }
                }

                if (errorResultForLog.Count > 0) {
                    foreach (var result in errorResultForLog.Keys) {
                        // Only these two codes add a line of text. Other failing codes still cause
                        // the throw below, with no line of their own.
                        if (result == EDBResult.DUSNotEnabled) {
                            sbErrorMessage.Append(String.Format("Updates could not be started.  Data Collection Server is either not running or not assigned for server IDs: {0}\n\n", String.Join(", ", errorResultForLog[result])));
                        }
                        if (result == EDBResult.InsertFailed) {
                            sbErrorMessage.Append(String.Format("Failed to insert requests in database for the following Server IDs: {0}\n\n", String.Join(", ", errorResultForLog[result])));
                        }
                    }
                }

                // The throw skips the CloseWizard assignment, so the wizard stays open on failure.
                if (thrown) {
                    // In the case of EDBResult.ServerAlreadyInQueue, we don't want to trow an error here because it causes the
                    // ManualUpdateAckHolder component to think an error happened and it stops the frequent check for
                    // ACK and keeps the old DUS dialog (with the OK button) open
                    throw new Exception(sbErrorMessage.ToString());
                }

            }
            ((WizardFX)WizardReference).CloseWizard = closeWizard;
        }

        protected override void OnStepActivated() {
            // Selection and zone list are refreshed on every activation, not only the first, so
            // later postbacks see current values.
            updateServers = GetUserSelection();

            timeZones = TimeZoneInfo.GetSystemTimeZones().ToArray();

            ResetErrorMessage();
            // Defaults are set only once, so values the user typed survive later activations.
            if (IsFirstActivation) {
                //how the page after posting - check for requirement
                //refresh controls
                base.OnStepActivated();

                //Default date/time 
                var nowUtc = DateTime.UtcNow;
                // The default From is seven days before now and the default To is now, both in
                // UTC, matching the UTC zone selected below.
                var yesterdayUtc = nowUtc.AddDays(-7);

                startDatePicker.Text = yesterdayUtc.ToString(dateFormat);
                startTimeEdit.Text = yesterdayUtc.ToString(timeFormat);
                endDatePicker.Text = nowUtc.ToString(dateFormat);
                endTimeEdit.Text = nowUtc.ToString(timeFormat);

                timeZoneList.DataSource = timeZones;
                timeZoneList.DataBind();
                // FindUtcIndex gives -1 when the system list has no UTC entry.
                timeZoneList.SelectedIndex = FindUtcIndex(timeZones);

                customSettings.Style.Add(styleDisplayKey, "none");
                // From starts enabled and To disabled. Because From is checked, neither handler
                // call below triggers the other.
                CBFromDateTimeEnable.Checked = true;
                CBToDateTimeEnable.Checked = false;

                CBFromDateTimeEnable_CheckedChanged(null, null);
                CBToDateTimeEnable_CheckedChanged(null, null);

                string timeout = ConfigUtils.GetConfigParam("UmpCommandMinutesBeforeTimeout", false);
                // An empty config value falls back to "240".
                if (timeout == "") timeout = "240";
                wneTimeoutOverride.Text = timeout;
            }
        }

        /// <summary>
        /// Get the selected servers from the the wizard
        /// </summary>
        private IDictionary<string, List<int>> GetUserSelection() {
            IDictionary<string, List<int>> serverUpdateCommands = null;
            int serverId = -1;
            if (WizardReference.Params != null) {
                serverUpdateCommands = new Dictionary<string, List<int>>();

                // Sets with an empty command type or a server id that does not parse are logged
                // and skipped. A repeated id for the same type is added again.
                for (int index = 0; index < WizardReference.Params.Count; index++) {
                    var commandType = WizardReference.Params[index].Parameters[commandTypeParamaterName];
                    if (!string.IsNullOrEmpty(commandType)) {
                        if (int.TryParse(WizardReference.Params[index].Parameters[serverIdParameterName], out serverId)) {
                            if (!serverUpdateCommands.ContainsKey(commandType)) {
                                serverUpdateCommands.Add(commandType, new List<int>());
                            }
                            if (serverUpdateCommands[commandType] != null) {
                                serverUpdateCommands[commandType].Add(serverId);
                            } else {
                                Log.Error(string.Format("Manual Server Update: failed to create entry for server id:{0} on update type:{1}", serverId.ToString(), commandType));
                            }
                        } else {
                            Log.Error(string.Format("Manual Server Update: invalid server id:{0} on update type:{1}", WizardReference.Params[index].Parameters[serverIdParameterName], commandType));
                        }
                    } else {
                        Log.Error(string.Format("Manual Server Update: invalid update type:{0}", commandType));
                    }
                }

            } else {
                Log.Error("Manual Server Update: No server selection found");
                errorMessage.Text += string.Format("No selection found.{0}", Environment.NewLine);
            }
            return serverUpdateCommands;
        }

        /// <summary>
        /// search for UTC zone
        /// </summary>
        /// <param name="timeZonesInfo"></param>
        /// <returns></returns>
        private int FindUtcIndex(TimeZoneInfo[] timeZonesInfo) {
            int index = -1;
            if (timeZonesInfo != null) {

                for (int loop = 0; loop < timeZonesInfo.Length; loop++) {
                    // Ids are compared rather than instances; the loop stops at the first match.
                    if (timeZonesInfo[loop].Id == TimeZoneInfo.Utc.Id) {
                        index = loop;
                        break;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Check the user selection
        /// </summary>
        /// <returns></returns>
        private bool ValidUserSelection() {
            bool valid = true;

            if (updateServers == null || updateServers.Count < 1) {
                errorMessage.Text += string.Format("No selection found.{0}", Environment.NewLine);
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Check user input
        /// </summary>
        private bool ValidUserInput() {
            bool valid = true;
            int timeout;
            // en-US Currency style accepts forms such as "1,000" or "$240" besides plain digits.
            if (!int.TryParse(wneTimeoutOverride.Text, System.Globalization.NumberStyles.Currency, 
                              System.Globalization.CultureInfo.GetCultureInfo("en-US"), out timeout)) {
                errorMessage.Text += string.Format("Timeout Override Value is invalid: {0}", wneTimeoutOverride.Text);
                valid = false;
            }

            // Date text is only checked for a custom range, and it is checked again in
            // GetUserInput.
            if (DateRangeRadioButtonList.SelectedValue == "custom") {
                string inputString = string.Format("{0} {1}", startDatePicker.Text, startTimeEdit.Text);
                DateTime result = new DateTime();
                if (!DateTime.TryParse(inputString, out result)) {
                    valid = false;
                    errorMessage.Text += string.Format("From date:'{1}' is not in correct format. Please update.{0}", Environment.NewLine, inputString);
                }

                inputString = string.Format("{0} {1}", endDatePicker.Text, endTimeEdit.Text);
                if (!DateTime.TryParse(inputString, out result)) {
                    valid = false;
                    errorMessage.Text += string.Format("To date:'{1}' is not in correct format. Please update.{0}", Environment.NewLine, inputString);
                }
            }
            return valid;
        }

        /// <summary>
        /// Get the user input and convert to UTC
        /// </summary>
        private bool GetUserInput() {
            bool valid = true;

            // Only "default" clears the range; any other selected value is treated as custom.
            if (DateRangeRadioButtonList.SelectedValue == "default") {
                toDate = fromDate = null;
            } else {

                //convert the entered time to UTC
                string inputString = string.Format("{0} {1}", startDatePicker.Text, startTimeEdit.Text);
                DateTime result = new DateTime();
                if (!DateTime.TryParse(inputString, out result)) {
                    errorMessage.Text += string.Format("From date:'{1}' is not in correct format. Please update.{0}", Environment.NewLine, inputString);
                    valid = false;
                }

                inputString = string.Format("{0} {1}", endDatePicker.Text, endTimeEdit.Text);
                DateTime result2 = new DateTime();
                if (!DateTime.TryParse(inputString, out result2)) {
                    errorMessage.Text += string.Format("To date:'{1}' is not in correct format. Please update.{0}", Environment.NewLine, inputString);
                    valid = false;
                }

                //convert to UTC time
                if (valid) {
                    // The zone is taken from timeZones at the list's selected index and falls back
                    // to UTC when nothing valid is selected. For example, 10:00 entered for a zone
                    // at UTC+2 becomes 08:00 UTC.
                    var zone = (timeZoneList != null && timeZoneList.SelectedIndex != -1 && timeZones != null && timeZones.Length > timeZoneList.SelectedIndex ?
                                   (TimeZoneInfo)timeZones[timeZoneList.SelectedIndex] : TimeZoneInfo.Utc);
                    fromDate = TimeZoneInfo.ConvertTimeToUtc(result, zone);
                    toDate = TimeZoneInfo.ConvertTimeToUtc(result2, zone);
                }
            }

            return valid;
        }

        /// <summary>
        /// Conduct extra validation test
        /// </summary>
        private bool ValidControl() {
            bool valid = true;

            // Both bounds are set by GetUserInput on this path, so the lifted comparisons see real
            // values.
            if (DateRangeRadioButtonList.SelectedValue == "custom") {

                var nowUtc = DateTime.UtcNow;
                // Equal bounds are rejected as well, since From must be strictly before To.
                if (fromDate >= toDate) {
                    errorMessage.Text += string.Format("From date need to be before To date.{0}", Environment.NewLine);
                    valid = false;
                }
                // Only From is checked against now; a To in the future is later cleared to null in
                // StoreDataToContainer.
                if (fromDate > nowUtc) {
                    errorMessage.Text += string.Format("From date need to be before current UTC time.{0}", Environment.NewLine);
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Reset erroMessage to empty
        /// </summary>
        private void ResetErrorMessage() {
            errorMessage.Text = string.Empty;
        }
    }
}
