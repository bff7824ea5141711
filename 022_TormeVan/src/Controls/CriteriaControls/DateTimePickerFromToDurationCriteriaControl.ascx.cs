/*
 * Lets the user choose a report time window in one of three ways: a predefined range, an explicit
 * from–to date span with optional times, or the last N days or hours. It also offers an optional
 * time zone and a backup-server-time display flag. BindCriteria fills the time-zone and range
 * lists, restores saved criteria into the controls, then applies mode visibility.
 * PopulateCriteriaItems reads the controls back into five core criteria items named through
 * CriteriaKeyNamePairs, plus optional and fixed-name extras. The two methods mirror each other:
 * the stored DateRangeType values "Custom", "LastXDays" and "LastXHours" correspond to the list
 * values "FromTo", "Days" and "Hours". dateCriteriaChecker_Server checks the same inputs on
 * postback and outlines failing fields in red.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using Resources;
using TormeVan.CommonUI;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using TormeVan.Common;
using System.Linq;
using System.Web.UI.HtmlControls;

namespace TormeVan.Controls.CriteriaControls
{
    /// <summary>
    /// Date time picker from to duration criteria control.
    /// </summary>
    public partial class DateTimePickerFromToDurationCriteriaControl : BaseCriteriaControl
    {
        #region |     Overrides     |

        //Need to register javascript here rather than in the .ascx or UpdatePanel won't pick up changes during postback
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
                // The jQuery selectors match on ids ending in startDate and endDate, so they find
                // the pickers even after ASP.NET prefixes their client IDs with the naming
                // containers.
                ScriptManager.RegisterStartupScript(this, GetType(), "calendarinit", "$('[id$=startDate]').datepicker({ showOn: 'button', buttonImage: 'images/calendar.png', buttonImageOnly: true }); $('[id$=endDate]').datepicker({ showOn: 'button', buttonImage: 'images/calendar.png', buttonImageOnly: true });", true);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both pickers share the configured short date pattern, so the text they show and
            // parse agrees with the ToShortDateString output used when building criteria.
            startDatePicker.DateFormat = endDatePicker.DateFormat = ApplicationConfiguration.Instance.GetShortDatePattern();
            ScriptManager.RegisterStartupScript(this, GetType(), "InitDateOptions", "InitDateOptions();", true);

            // The hour-range inputs are only revealed here, never hidden, so their visibility
            // otherwise comes from the markup.
            if (IncludeTimeSelector)
                customHourRangeContainer.Visible = true;

            this.backupServerTimeDisplay.Visible = IncludeDisplayBackupServerTimeCheckbox;
        }

        #endregion |     Overrides     |

        #region |     Public Methods     |

        /// <summary>
        /// Populates the criteria items.
        /// </summary>
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            // Every branch below fills the five core items, and predefined, days and hours choices
            // store placeholder values for the fields they do not use, so a saved report always
            // carries all five.
            QueryCriteriaItem fromDateCriteriaItem = new QueryCriteriaItem();
            QueryCriteriaItem toDateCriteriaItem = new QueryCriteriaItem();
            QueryCriteriaItem durationDays = new QueryCriteriaItem();
            QueryCriteriaItem durationHours = new QueryCriteriaItem();
            QueryCriteriaItem dateRangeTypeCriteriaItem = new QueryCriteriaItem();

            // The defaults come from shared resource strings and int.Parse throws if a resource is
            // not an integer; they fill the duration a branch does not use.
            int durationDaysDefault = int.Parse(SharedResources.Criteria_LastNDaysDefault.ToString());
            int durationHoursDefault = int.Parse(SharedResources.Criteria_LastXHoursDefault.ToString());

            // The dictionary is replaced before any validation, so if a FormatException is thrown
            // below, CriteriaItems is left empty rather than holding the previous values.
            CriteriaItems = new Dictionary<string, QueryCriteriaItem>();

            // Removes any ErrorStyle class left by an earlier failed populate, so only this call's
            // failures stay highlighted.
            startDatePicker.CssClass = startDatePicker.CssClass.Replace("ErrorStyle", string.Empty);
            endDatePicker.CssClass = endDatePicker.CssClass.Replace("ErrorStyle", string.Empty);
            lastNDays.CssClass = lastNDays.CssClass.Replace("ErrorStyle", string.Empty);
            lastNHours.CssClass = lastNHours.CssClass.Replace("ErrorStyle", string.Empty);

            // DateOptions indexes from 0 up to this bound are the predefined ranges: 0–2 normally,
            // 0–5 when the previous-period options are included.
            int rangeStartIndex = 2;

            if (IncludePrevX)
                rangeStartIndex = 5;

            if (Advanced == "DurationDaysOnly")
            {
                // A bound of -1 makes the index test below always false, and the days radio is
                // forced on, so this mode always ends in the LastXDays branch.
                rangeStartIndex = -1; // only Days option
                rbLastDays.Checked = true;
            }

            // For a predefined range, from and to are only placeholders set to now; the meaning is
            // carried by DateRangeType, which stores the list value itself, for example
            // "PreviousWeek".
            if (DateOptions.SelectedIndex >= 0 && DateOptions.SelectedIndex <= rangeStartIndex)
            {
                fromDateCriteriaItem.Values = new List<object> { DateTime.Now };
                toDateCriteriaItem.Values = new List<object> { DateTime.Now };
                durationDays.Values = new List<object> { durationDaysDefault };
                durationHours.Values = new List<object> { durationHoursDefault };
                dateRangeTypeCriteriaItem.Values = new List<object> { DateOptions.SelectedValue };
            }
            else if (rbFromTo.Checked)
            {
                // Only the date part is used here; any time comes from the hour text boxes when
                // times are enabled.
                DateTime fromDate = startDatePicker.Value;
                DateTime toDate = endDatePicker.Value;

                if (ValidateCriterion)
                {
                    // A MinValue date is treated as missing, and a start after the end is
                    // rejected; checking happens only when ValidateCriterion is set.
                    if (fromDate == DateTime.MinValue || toDate == DateTime.MinValue || fromDate > toDate)
                    {
                        isValid = false;

                        startDatePicker.CssClass += string.Format(" {0}", "ErrorStyle");
                        endDatePicker.CssClass += string.Format(" {0}", "ErrorStyle");
                        fromToError.Text = "Invalid value";

                        // The pickers are marked and the message text is set before throwing, so
                        // the caller's page still shows which fields failed.
                        throw new FormatException("Invalid date range. Please enter date range in yyyy-mm-dd format.");
                    }
                }

                string fromDateString = fromDate.ToShortDateString();
                string toDateString = toDate.ToShortDateString();

                // With times enabled, the hour text is appended to the short date and the result
                // is reparsed. If no end hour is given, the end becomes midnight at the start of
                // the next day, so a span ending on day D covers all of day D.
                if (cbTimeEnable.Checked)
                {
                    // For example, a start date plus "08:30:00" becomes "<short date> 08:30:00",
                    // which TryParse turns into that date at 08:30.
                    fromDateString = fromDateString + " " + startHourEdit.Text;

                    if (String.IsNullOrWhiteSpace(endHourEdit.Text))
                        toDateString = toDate.AddDays(1).ToShortDateString();
                    else
                        toDateString = toDateString + " " + endHourEdit.Text;
                }

                // convert to datetime
                if (DateTime.TryParse(fromDateString, out fromDate) == false)
                {
                    // TryParse fails only on the combined string, and the dates were already
                    // picker values, so the message blames the typed hour text.
                    throw new FormatException("The 'from' time format '" + startHourEdit.Text + "' is invalid. Please enter the time in HH:MM:SS format.");
                }

                // convert to datetime
                if (DateTime.TryParse(toDateString, out toDate) == false)
                {
                    throw new FormatException("The 'to' time format '" + endHourEdit.Text + "' is invalid. Please enter the time in HH:MM:SS format.");
                }

                fromDateCriteriaItem.Values = new List<object> { fromDate };
                toDateCriteriaItem.Values = new List<object> { toDate };
                durationDays.Values = new List<object> { durationDaysDefault };
                durationHours.Values = new List<object> { durationHoursDefault };
                // "Custom" is the value LoadCriteria maps back to the "FromTo" option to restore
                // the pickers and times.
                dateRangeTypeCriteriaItem.Values = new List<object> { "Custom" };
            }
            else if (rbLastDays.Checked)
            {
                // An empty box is marked invalid and styled, but only when ValidateCriterion is
                // set; the days value itself is read as an integer below.
                if(ValidateCriterion && string.IsNullOrEmpty(lastNDays.Text))
                {
                    isValid = false;
                    lastNDays.CssClass += string.Format(" {0}", "ErrorStyle");
                }

                fromDateCriteriaItem.Values = new List<object> { DateTime.Now };
                toDateCriteriaItem.Values = new List<object> { DateTime.Now };
                durationDays.Values = new List<object> { int.Parse(lastNDays.Text) };
                durationHours.Values = new List<object> { durationHoursDefault };
                dateRangeTypeCriteriaItem.Values = new List<object> { "LastXDays" };
            }
            else if (rbLastHours.Checked)
            {
                // Same rule as the days branch, applied to the hours box.
                if (ValidateCriterion && string.IsNullOrEmpty(lastNHours.Text))
                {
                    isValid = false;
                    lastNHours.CssClass += string.Format(" {0}", "ErrorStyle");
                }

                fromDateCriteriaItem.Values = new List<object> { DateTime.Now };
                toDateCriteriaItem.Values = new List<object> { DateTime.Now };
                durationDays.Values = new List<object> { durationDaysDefault };
                durationHours.Values = new List<object> { int.Parse(lastNHours.Text) };
                dateRangeTypeCriteriaItem.Values = new List<object> { "LastXHours" };
            }
            else
            {
                // Reached only when the selected index is past the predefined range and none of
                // the three radios is checked.
                throw new NotImplementedException("Error selected criterion is not yet implemented.");
            }

            // Add other criteria
            fromDateCriteriaItem.Name = CriteriaKeyNamePairs["FromDatetime"];
            // CriteriaKeyNamePairs must contain all five core keys; a missing one makes the
            // indexer throw KeyNotFoundException.
            toDateCriteriaItem.Name = CriteriaKeyNamePairs["ToDatetime"];
            durationDays.Name = CriteriaKeyNamePairs["DurationDays"];
            durationHours.Name = CriteriaKeyNamePairs["DurationHours"];
            dateRangeTypeCriteriaItem.Name = CriteriaKeyNamePairs["DateRangeType"];

            // The mapped names are the dictionary keys, so if two keys map to the same name,
            // Dictionary.Add throws ArgumentException.
            CriteriaItems.Add(CriteriaKeyNamePairs["FromDatetime"], fromDateCriteriaItem);
            CriteriaItems.Add(CriteriaKeyNamePairs["ToDatetime"], toDateCriteriaItem);
            CriteriaItems.Add(CriteriaKeyNamePairs["DurationDays"], durationDays);
            CriteriaItems.Add(CriteriaKeyNamePairs["DurationHours"], durationHours);
            CriteriaItems.Add(CriteriaKeyNamePairs["DateRangeType"], dateRangeTypeCriteriaItem);

            // The time zone is included only when the mapping names it, and is stored as the
            // integer Id of the selected lookup item.
            if (CriteriaKeyNamePairs.ContainsKey("TimeZone"))
            {
                QueryCriteriaItem timeZoneCriteriaItem = new QueryCriteriaItem();
                timeZoneCriteriaItem.Values = new List<object> { int.Parse(this.TimeZone.SelectedValue) };
                timeZoneCriteriaItem.Name = CriteriaKeyNamePairs["TimeZone"];
                CriteriaItems.Add(CriteriaKeyNamePairs["TimeZone"], timeZoneCriteriaItem);
            }

            // When mapped, this flag is always stored as true; no control on this page sets it.
            if (CriteriaKeyNamePairs.ContainsKey("WithoutBackupDayShifting"))
            {
                QueryCriteriaItem shiftBackupDayCriteriaItem = new QueryCriteriaItem();
                shiftBackupDayCriteriaItem.Values = new List<object> { true };
                shiftBackupDayCriteriaItem.Name = CriteriaKeyNamePairs["WithoutBackupDayShifting"];
                CriteriaItems.Add(CriteriaKeyNamePairs["WithoutBackupDayShifting"], shiftBackupDayCriteriaItem);
            }


            // The mapping key only switches this item on; the item itself is stored under the
            // fixed name "DisplayInBackupServerTime", which LoadCriteria reads back under the same
            // name.
            if (CriteriaKeyNamePairs.ContainsKey("BackupServerTimeDisplayProperty"))
            {
                QueryCriteriaItem timeCrit = new QueryCriteriaItem();
                timeCrit.Values = new List<object> { this.cbDisplayInBackupServerTime.Checked };
                timeCrit.Name = "DisplayInBackupServerTime";
                CriteriaItems.Add("DisplayInBackupServerTime", timeCrit);
            }


            // Always stored under the fixed name "TimeEnable", whether or not a time range was
            // used, so LoadCriteria can restore the checkbox.
            QueryCriteriaItem timeEnableCriteriaItem = new QueryCriteriaItem();
            timeEnableCriteriaItem.Values = new List<object> { cbTimeEnable.Checked };
            timeEnableCriteriaItem.Name = "TimeEnable";
            CriteriaItems.Add("TimeEnable", timeEnableCriteriaItem);
        }

        /// <summary>
        /// Populates the drop down lists.
        /// </summary>
        public void PopulateDropDownLists()
        {
            // The early return also skips rebinding DateOptions, so both lists are filled only on
            // the first call while they keep their items.
            if(TimeZone.Items.Count > 0)
                return; // Already loaded once

            // The array from the lookup call is copied into a list before iterating. The extra
            // argument is passed only when IncludeBackupServerTime is set.
            foreach (LookupItem item in new List<LookupItem>(ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems("TimeZone", IncludeBackupServerTime ? "IncludeBackupServerTimezone" : string.Empty, string.Empty, null)))
            {
                // With BackupServerTimeOnly, only the lookup item whose Id is "200" is added to
                // the list.
                if (this.BackupServerTimeOnly && item.Id.ToString() != "200")
                {
                    continue;
                }
                ListItem current = new ListItem();
                current.Text = item.Name;
                current.Value = item.Id.ToString();
                // The title attribute repeats the name, so long entries show in full as a tooltip.
                current.Attributes.Add("title", item.Name);
                TimeZone.Items.Add(current);
            }

            // This preselection applies on first load; LoadCriteria may then replace it with a
            // saved time zone.
            if (IncludeBackupServerTime)
                TimeZone.SelectedValue = "200";

            // The time-zone row is hidden only for a custom report whose selection is "200"; every
            // other case shows it.
            timeZoneContainer.Visible = !IsCustomReport || (TimeZone.SelectedValue != "200");

            IEnumerable<ApplicationConfiguration.DateRange> dateRanges;

            if (IncludePrevX)
                dateRanges = ApplicationConfiguration.Instance.GetDateOptionList();
            else dateRanges = ApplicationConfiguration.Instance.GetDateNoPrevOptionList();

            // Ranges that list the current CriteriaMode among their NotAccessibleModes are
            // removed; a null list means the range is allowed in every mode.
            if (!string.IsNullOrEmpty(this.CriteriaMode))
                dateRanges = dateRanges.Where(item => (item.NotAccessibleModes == null || !item.NotAccessibleModes.Contains(CriteriaMode)));

            // If Advanced="DurationDaysOnly" show only days
            if (Advanced == "DurationDaysOnly")
            {
                dateRanges = dateRanges.Where(x => x.Value == "Days");
            }

            // The Where filters above are deferred, so they run when DataBind enumerates this
            // source.
            DateOptions.DataSource = dateRanges;
            DateOptions.DataTextField = "Text";
            DateOptions.DataValueField = ValueAlias;
            DateOptions.DataBind();
        }

        /// <summary>
        /// Loads the criteria.
        /// </summary>
        public override void LoadCriteria()
        {
            // Stale error classes are cleared first, because restoring saved values should not
            // show earlier failures.
            startDatePicker.CssClass = startDatePicker.CssClass.Replace("ErrorStyle", string.Empty);
            endDatePicker.CssClass = endDatePicker.CssClass.Replace("ErrorStyle", string.Empty);
            lastNDays.CssClass = lastNDays.CssClass.Replace("ErrorStyle", string.Empty);
            lastNHours.CssClass = lastNHours.CssClass.Replace("ErrorStyle", string.Empty);

            DateTime fromDate = DateTime.MinValue;
            DateTime toDate = DateTime.MinValue;
            string durationDays = string.Empty;
            string durationHours = string.Empty;
            string dateRangeType = string.Empty;
            bool timeEnable = false;

            IEnumerable<ApplicationConfiguration.DateRange> dateRanges;

            if (IncludePrevX)
                dateRanges = ApplicationConfiguration.Instance.GetDateOptionList();
            else dateRanges = ApplicationConfiguration.Instance.GetDateNoPrevOptionList();

            // The fallback range is the first accessible one flagged as default, otherwise the
            // first accessible range. First throws InvalidOperationException if no range is
            // accessible in the current mode.
            ApplicationConfiguration.DateRange defaultSelectedDateRanges = dateRanges.FirstOrDefault(item => item.IsDefault &&
                                                                                                            (CriteriaMode == null || item.NotAccessibleModes == null || !item.NotAccessibleModes.Contains(CriteriaMode)));
            if (defaultSelectedDateRanges == null)
                defaultSelectedDateRanges = dateRanges.First(item => CriteriaMode == null || item.NotAccessibleModes == null || !item.NotAccessibleModes.Contains(CriteriaMode));

            // With no saved items, every field keeps the defaults set above, so a new report opens
            // on the default range and the resource durations.
            if (this.CriteriaItems != null && this.CriteriaItems.Count > 0)
            {
                string fromDateKey = CriteriaKeyNamePairs["FromDatetime"];
                string toDateKey = CriteriaKeyNamePairs["ToDatetime"];
                string durationDaysKey = CriteriaKeyNamePairs["DurationDays"];
                string durationHoursKey = CriteriaKeyNamePairs["DurationHours"];
                string dateRangeTypeKey = CriteriaKeyNamePairs["DateRangeType"];
                // PopulateCriteriaItems stores this item under the fixed name, mapped or not.
                string timeEnableKey = "TimeEnable";

                QueryCriteriaItem fromDateCriteriaItem;
                QueryCriteriaItem toDateCriteriaItem;
                QueryCriteriaItem durationDaysCriteriaItem;
                QueryCriteriaItem durationHoursCriteriaItem;
                QueryCriteriaItem dateRangeTypeCriteriaItem;
                QueryCriteriaItem timeEnableCriteriaItem;

                // A from value is restored only if it is a DateTime. Any other type leaves
                // MinValue, which the Custom case would then put into the picker.
                if (this.CriteriaItems.TryGetValue(fromDateKey, out fromDateCriteriaItem) && fromDateCriteriaItem != null && fromDateCriteriaItem.Values != null && fromDateCriteriaItem.Values.Count > 0 && fromDateCriteriaItem.Values[0] != null)
                {
                    object fromDateObject = fromDateCriteriaItem.Values[0];
                    if (!string.IsNullOrEmpty(fromDateObject.ToString()) && fromDateObject is DateTime)
                        fromDate = (DateTime)fromDateObject;
                }

                if (this.CriteriaItems.TryGetValue(toDateKey, out toDateCriteriaItem) && toDateCriteriaItem != null && toDateCriteriaItem.Values != null && toDateCriteriaItem.Values.Count > 0 && toDateCriteriaItem.Values[0] != null)
                {
                    object toDateObject = toDateCriteriaItem.Values[0];
                    if (!string.IsNullOrEmpty(toDateObject.ToString()) && toDateObject is DateTime)
                        toDate = (DateTime)toDateObject;
                }

                // Durations are kept as strings because they go straight back into the text boxes.
                if (this.CriteriaItems.TryGetValue(durationDaysKey, out durationDaysCriteriaItem) && durationDaysCriteriaItem != null && durationDaysCriteriaItem.Values != null && durationDaysCriteriaItem.Values.Count > 0 && durationDaysCriteriaItem.Values[0] != null)
                    durationDays = durationDaysCriteriaItem.Values[0].ToString();

                if (this.CriteriaItems.TryGetValue(durationHoursKey, out durationHoursCriteriaItem) && durationHoursCriteriaItem != null && durationHoursCriteriaItem.Values != null && durationHoursCriteriaItem.Values.Count > 0 && durationHoursCriteriaItem.Values[0] != null)
                    durationHours = durationHoursCriteriaItem.Values[0].ToString();

                if (this.CriteriaItems.TryGetValue(dateRangeTypeKey, out dateRangeTypeCriteriaItem) && dateRangeTypeCriteriaItem != null && dateRangeTypeCriteriaItem.Values != null && dateRangeTypeCriteriaItem.Values.Count > 0 && dateRangeTypeCriteriaItem.Values[0] != null)
                    dateRangeType = dateRangeTypeCriteriaItem.Values[0].ToString();

                // The time zone is restored only when mapped. It is set through the list's
                // SelectedValue, so PopulateDropDownLists must run first for the saved value to
                // match an item.
                if(CriteriaKeyNamePairs.ContainsKey("TimeZone"))
                {
                    string timeZoneKey = CriteriaKeyNamePairs["TimeZone"];
                    QueryCriteriaItem timeZoneCriteriaItem;
                    if (this.CriteriaItems.TryGetValue(timeZoneKey, out timeZoneCriteriaItem) && timeZoneCriteriaItem != null && timeZoneCriteriaItem.Values != null && timeZoneCriteriaItem.Values.Count > 0 && timeZoneCriteriaItem.Values[0] != null)
                        this.TimeZone.SelectedValue = timeZoneCriteriaItem.Values[0].ToString();
                }

                if (this.CriteriaItems.TryGetValue(timeEnableKey, out timeEnableCriteriaItem) && timeEnableCriteriaItem != null && timeEnableCriteriaItem.Values != null && timeEnableCriteriaItem.Values.Count > 0 && timeEnableCriteriaItem.Values[0] != null)
                {
                    // Convert.ToBoolean accepts "True" or "False" in any case; other text throws
                    // FormatException.
                    var enableValue = timeEnableCriteriaItem.Values[0].ToString();
                    if (enableValue.Length > 0)
                        timeEnable = Convert.ToBoolean(enableValue);
                }
            }

            // Whitespace-only values count as missing and fall back to the shared resource
            // defaults.
            if (durationDays.Trim() == string.Empty)
                durationDays = SharedResources.Criteria_LastNDaysDefault.ToString();

            if (durationHours.Trim() == string.Empty)
                durationHours = SharedResources.Criteria_LastXHoursDefault.ToString();

            // Without a saved type, the range chosen above decides which option is selected.
            if (dateRangeType.Trim() == string.Empty)
                dateRangeType = defaultSelectedDateRanges.Value;

            // All radios are cleared so that only the matching case below turns one on; predefined
            // ranges leave all three off.
            rbFromTo.Checked = rbLastDays.Checked = rbLastHours.Checked = false;

            // This switch reverses PopulateCriteriaItems. Predefined values select themselves,
            // "Custom" selects "FromTo", "LastXDays" selects "Days", and "LastXHours" selects
            // "Hours".
            switch (dateRangeType)
            {
                case "PredefinedToday":
                case "PredefinedMonth":
                case "PreviousQuarter":
                case "PredefinedWeek":
                case "PreviousDay":
                case "PreviousWeek":
                case "PreviousMonth":
                    DateOptions.SelectedValue = dateRangeType;
                    break;

                case "Custom":
                    DateOptions.SelectedValue = "FromTo";

                    startDatePicker.Value = fromDate;
                    endDatePicker.Value = toDate;
                    rbFromTo.Checked = true;

                    // TimeOfDay formats as hh:mm:ss, so 14:30 becomes "14:30:00", the form the
                    // populate step appends and reparses.
                    this.startHourEdit.Text = fromDate.TimeOfDay.ToString();
                    this.endHourEdit.Text = toDate.TimeOfDay.ToString();

                    this.cbTimeEnable.Checked = timeEnable;

                    break;

                case "LastXDays":
                    DateOptions.SelectedValue = "Days";
                    rbLastDays.Checked = true;
                    break;

                case "LastXHours":
                    DateOptions.SelectedValue = "Hours";
                    rbLastHours.Checked = true;
                    break;

                // Any other configured range value is selected as it is. An empty type leaves the
                // current selection untouched.
                default:
                    if (!string.IsNullOrEmpty(dateRangeType))
                        DateOptions.SelectedValue = dateRangeType;
                    break;
            }

            // Both boxes are always filled, so switching to days or hours later shows a sensible
            // starting value.
            lastNDays.Text = durationDays;
            lastNHours.Text = durationHours;

            // The checkbox is reset to unchecked first, so a report without the stored flag does
            // not keep an earlier state.
            if(this.IncludeDisplayBackupServerTimeCheckbox)
            {
                QueryCriteriaItem timeCrit = null;
                this.cbDisplayInBackupServerTime.Checked = false;
                if (this.CriteriaItems != null && this.CriteriaItems.TryGetValue("DisplayInBackupServerTime", out timeCrit) && timeCrit != null && timeCrit.Values != null && timeCrit.Values.Count > 0 && timeCrit.Values[0] != null)
                    if(!string.IsNullOrEmpty(timeCrit.Values[0].ToString()))
                        this.cbDisplayInBackupServerTime.Checked = Convert.ToBoolean(timeCrit.Values[0]);
            }
        }

        /// <summary>
        /// In "DaysOnly" mode the hours row is hidden. The time-zone list stays visible but is only
        /// enabled when a TimeZone mapping exists.
        /// </summary>
        public void ApplyModeFilter()
        {
            this.lastNHoursContainer.Visible = !(CriteriaMode == "DaysOnly");

            this.TimeZone.Enabled = (CriteriaKeyNamePairs.ContainsKey("TimeZone")); 
        }
        /// <summary>
        /// Binds the criteria.
        /// </summary>
        public override void BindCriteria()
        {
            // The lists must be bound before LoadCriteria sets their SelectedValue, and mode
            // filtering runs last so it overrides any visibility set while loading.
            this.PopulateDropDownLists();
            this.LoadCriteria();
            this.ApplyModeFilter();
        }

        #endregion |     Public Methods     |

        #region |     Event Handlers     |

        /// <summary>
        /// Server-side check on the selected range option. Hours must be 1–72 and days 1–365. For
        /// "FromTo", both texts must parse and the end may not precede the start.
        /// </summary>
        protected void dateCriteriaChecker_Server(object source, ServerValidateEventArgs args)
        {
            string value = DateOptions.SelectedValue;
            string errorValue = "Invalid value";

            switch (value)
            {
                case "Hours":
                    int hours;
                    
                    // TryParse failing, zero, negative or more than 72 all fail. For example, "0"
                    // or "100" is rejected, while "72" passes.
                    if(!int.TryParse(lastNHours.Text, out hours) || hours <= 0 || hours > 72) // 72 Hours - 3 Days meaning 3 days workflows only
                    {
                        lastNHours.Style.Add("border", "1px solid red");
                        hoursError.Text = errorValue;
                        args.IsValid = false;
                    }
                    // Each checked case returns here, so the reset below runs only for predefined
                    // or other options.
                    return;
                case "Days":
                    int days;

                    if(!int.TryParse(lastNDays.Text, out days) || days <= 0 || days > 365)
                    {
                        lastNDays.Style.Add("border", "1px solid red");
                        daysError.Text = errorValue;
                        args.IsValid = false;
                    }
                    return;
                case "FromTo":
                    DateTime fromDate;
                    DateTime toDate;

                    // If the start fails to parse, fromDate is MinValue, so the end comparison
                    // cannot fail because of it; the start is flagged separately below.
                    bool fromDateIsValid = DateTime.TryParse(startDatePicker.Text, out fromDate);


                    if(!DateTime.TryParse(endDatePicker.Text, out toDate) || toDate < fromDate)
                    { 
                            endDatePicker.Style.Add("border", "1px solid red");
                            fromToError.Text = errorValue;
                        args.IsValid = false;
                    }

                    if (!fromDateIsValid)
                    {
                        startDatePicker.Style.Add("border", "1px solid red");
                        fromToError.Text = errorValue;
                        args.IsValid = false;
                    }

                    return;
                default:
                    break;
            }

            // For predefined ranges, the borders and messages from any earlier failure are cleared
            // and the input is accepted.
            lastNHours.Style.Remove("border");
            lastNDays.Style.Remove("border");
            startDatePicker.Style.Remove("border");
            endDatePicker.Style.Remove("border");
            hoursError.Text = daysError.Text = fromToError.Text = "";
            args.IsValid = true;

        }
        #endregion |     Event Handlers     |
    }
}
