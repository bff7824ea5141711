/*
 * Hosts one small dashboard tile for a report. During init it builds its ID from its parent's ID
 * and the report type GUID, wires the edit-settings link to open the criteria wizard and loads the
 * criteria header control. Page_Load then loads the data, takes the saved report from the
 * dashboard-settings queue in session or from the session container, stores it as a dashboard
 * report, and fills the tile's title, date range and time zone. Loading the report control is
 * skipped when a clicked slice ID was posted, and pre-render writes the report type GUID into a
 * text box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TormeVan.PelroRix;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.CommonUI;
using TormeVan.Common;
using TormeVan.Common.SessionHelper;
using TormeVan.Controls.CriteriaFX;
using Resources;

namespace TormeVan.Reports
{
    public class TileMonitor : BaseMonitor
    {
        private Guid _currentReportTypeGUID;

        private Guid _currentSavedReportGUID;

        protected TextBox DerivedReportGuid;
        protected TextBox TileInstanceID;
        protected HtmlGenericControl DFXItem;
        protected HtmlGenericControl WidgetTitle;
        protected HtmlTable TileCriteria;
        protected Label TileDateRange;
        protected Label TileTimeZone;
        protected Panel WidgetPlace;
        protected HtmlGenericControl CriteriaControlContainer;
        protected HtmlAnchor EditSettings;

        public bool HaveCriteria { get; private set; }

        public override Guid CurrentDerivedTypeGUID
        {
            get
            {
                // Falls back to the dashboard tile's type GUID while none is set; unlike the saved
                // report GUID, that fallback is looked up on every read.
                return _currentReportTypeGUID != Guid.Empty
                    ? _currentReportTypeGUID
                    : TormeVan.Controls.DashboardFX.DashboardFXHelper.GetDashboardTileTypeGUID(this);
            }
            set { _currentReportTypeGUID = value; }
        }

        public Guid CurrentSavedReportGUID
        {
            get
            {
                // Looked up once and cached; a stored Guid.Empty causes another lookup on the next
                // read.
                if (_currentSavedReportGUID == Guid.Empty)
                {
                    _currentSavedReportGUID = TormeVan.Controls.DashboardFX.DashboardFXHelper.GetDashboardTileSavedReportID(this);
                }

                return _currentSavedReportGUID;
            }
            set { _currentSavedReportGUID = value; }
        }

        public string TileTitle { get; protected set; }

        protected override Control ReportControlPanel
        {
            get { return WidgetPlace; }
        }

        protected override string RootNodeName
        {
            get { return "DisplayLayout"; }
        }

        protected override Controls.DashboardFX.DashboardFXHelper.ChartAreaAvailable ChartAreaAvailable
        {
            get { return TormeVan.Controls.DashboardFX.DashboardFXHelper.ChartAreaAvailable.Small; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Makes the ID unique per report type within the parent, e.g. parent "Dash" gives
            // "Dash_" followed by 32 hex digits; it is set before ClientID is read below, so the
            // action params and TileInstanceID use the new ID.
            ID = Parent.ID + "_" + CurrentDerivedTypeGUID.ToString("N");

            var action = new Action();
            action.ViewName = "DashboardReportCriteriaWizard";
            // ReportGuid and SavedReportGuid both receive the report type GUID.
            action.Params = new[]
            {
                new Param() {Name = "ReportGuid", Value = CurrentDerivedTypeGUID.ToString()},
                new Param() {Name = "SavedReportGuid", Value = CurrentDerivedTypeGUID.ToString()},
                new Param() {Name = "EventSource", Value = ClientID}
            };
            action.Name = "EditSettings";
            // The tile's criteria link opens the action, as a toolbar button opens its own.
            EditSettings.Attributes["onclick"] = string.Format("ToolbarButtonClick(\"\", \"{0}\", \"{1}\", null, \"False\", \"False\"); return false;",
                action.Name, UMPConfigurationManager.SerializeAnAction(action));

            TileInstanceID.Text = ClientID;

            // Clearing first leaves only the header control added below in the container.
            CriteriaControlContainer.Controls.Clear();

            // The page must be a MainPage or the cast throws; if the loaded control is not a
            // DFXCriteriaHolder, "as" yields null and nothing is added.
            var headerControl =
                ((MainPage) Page).LoadControl(ApplicationConfiguration.Instance.GetViewItemByName("DFXCriteriaContainerControl").Value) as Controls.CriteriaFX.DFXCriteriaHolder;

            if (headerControl != null)
            {
                CriteriaControlContainer.Controls.Add(headerControl);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            this.DerivedReportGuid.Text = this.CurrentDerivedTypeGUID.ToString();
        }

        protected override bool SkipLoadReportControl()
        {
            // Returns true as soon as any posted key ending in clickedSliceID has a non-empty
            // value; null or empty keys are skipped, and otherwise the base decision applies.
            foreach (var Key in Request.Form.AllKeys)
            {
                if (!String.IsNullOrEmpty(Key))
                {
                    if (Key.EndsWith("clickedSliceID"))
                    {
                        if (!string.IsNullOrEmpty(Request[Key]))
                        {
                            return true;
                        }
                    }
                }
            }

            return base.SkipLoadReportControl();
        }

        protected override SavedReport GetSavedReport()
        {
            // Tries the tile's own saved report first, then the type's default saved report; the
            // result can still be null.
            var savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(this.CurrentSavedReportGUID);

            if (savedReport == null)
            {
                savedReport =
                    ClientExecutorHolder.Holder.Client.GetDefaultSavedReportByTypeGUID(this.CurrentDerivedTypeGUID);
            }

            return savedReport;
        }

        public override bool LoadData()
        {
            if (base.LoadData())
            {
                SavedReport savedReport;
                // The session list works as a queue: each tile load removes its first GUID, and
                // the key is dropped when the list empties. With three GUIDs, the first three tile
                // loads take the saved report from the server and the fourth falls back to the
                // session container.
                if (Session["DashboardSettings"] != null)
                {
                    List<Guid> dash = (List<Guid>) Session["DashboardSettings"];

                    if (dash.Count > 0)
                    {
                        dash.RemoveAt(0);
                    }

                    if (dash.Count == 0)
                    {
                        Session.Remove("DashboardSettings");
                    }

                    savedReport = GetSavedReport();
                }
                else
                {
                    savedReport =
                        SessionContainer.GetSavedReport(CurrentWindowGuid, CurrentDerivedTypeGUID, this.ClientID);
                }

                // savedReport may be null when no saved report is found.
                if (savedReport != null)
                {
                    // Flags the report as a dashboard report and stores it in the session under
                    // this tile's client ID, so each tile keeps its own copy.
                    savedReport.isDashboard = true;
                    SessionHelper.Container.AddUpdateSavedReport(CurrentWindowGuid, savedReport.reportderivedtype_guid,
                        savedReport, this.ClientID);

                    WidgetTitle.InnerText = TileTitle = savedReport.savedreport_name;
                }
                // False when no saved report was found or it has no criteria, which keeps the
                // criteria lookups below from touching null.
                this.HaveCriteria = savedReport != null && savedReport.criteria != null && savedReport.criteria.Count > 0;

                // A report without a date range (the Zones Administration grid) has none to show.
                if (HaveCriteria && savedReport.criteria.ContainsKey("DateRangeType"))
                {
                    LoadReportDateInformation(savedReport.criteria);
                    TileCriteria.Visible = true;
                }
                else
                {
                    TileCriteria.Visible = false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Method to set default criteria
        /// </summary>
        /// <param name="savedReport">Saved report</param>
        private static void SetDefaultCriteria(SavedReport savedReport)
        {
            // For each error-set criterion present, replaces its first value with the configured
            // default mask parsed as an int; an empty config value leaves it unchanged, and
            // non-numeric text makes int.Parse throw.
            if (savedReport.criteria.ContainsKey("ErrorSet_AlwaysGreen"))
            {
                var defaultErrorsetAlwaysGreen = ClientExecutorHolder.Holder.Client.GetConfigParam("SfAlwaysGreenDefaultMask", false);
                if(!string.IsNullOrEmpty(defaultErrorsetAlwaysGreen))
                    savedReport.criteria["ErrorSet_AlwaysGreen"].Values[0] = int.Parse(defaultErrorsetAlwaysGreen);
            }  
            if (savedReport.criteria.ContainsKey("ErrorSet_AlwaysRed"))
            {
                var defaultErrorsetAlwaysRed = ClientExecutorHolder.Holder.Client.GetConfigParam("SfAlwaysRedDefaultMask", false);
                if (!string.IsNullOrEmpty(defaultErrorsetAlwaysRed))
                    savedReport.criteria["ErrorSet_AlwaysRed"].Values[0] = int.Parse(defaultErrorsetAlwaysRed);
            }          
        }

        private void LoadReportDateInformation(Dictionary<string, QueryCriteriaItem> criteria)
        {
            // Only the first value of each date criterion is read.
            var dateRangeType = criteria["DateRangeType"].Values[0].ToString();
            switch (dateRangeType)
            {
                case "Custom":
                    var fromDatetime = criteria["FromDatetime"].Values[0].ToString();
                    var toDatetime = criteria["ToDatetime"].Values[0].ToString();
                    // Drops everything from the first space on, so a stored time part is not
                    // shown.
                    fromDatetime = fromDatetime.Split(' ')[0];
                    toDatetime = toDatetime.Split(' ')[0];
                    TileDateRange.Text = string.Format(SharedResources.TileReportDateRangeFormat.ToString(),
                        fromDatetime, toDatetime);
                    break;
                case "LastXDays":
                    var lastDays = criteria["DurationDays"].Values[0].ToString();

                    TileDateRange.Text = string.Format(SharedResources.TileReportDateRangeFormatLastXDays.ToString(),
                        lastDays);
                    break;
                case "LastXHours":
                    var lastHours = criteria["DurationHours"].Values[0].ToString();

                    TileDateRange.Text = string.Format(SharedResources.TileReportDateRangeFormatLastXHours.ToString(),
                        lastHours);
                    break;
                default:
                    // Any other type is matched by value against the predefined date range list;
                    // an empty or unmatched type leaves the date label as it was.
                    if (!string.IsNullOrEmpty(dateRangeType))
                    {
                        foreach (var qsRangeListItem in ApplicationConfiguration.Instance.GetBRSFDateRangeList())
                        {
                            if (qsRangeListItem.Value == dateRangeType)
                            {
                                TileDateRange.Text = string.Format(
                                    SharedResources.TileReportDateRangeFormatPredefined.ToString(),
                                    qsRangeListItem.Text);
                                // This break exits only the foreach; the switch's own break
                                // follows.
                                break;
                            }
                        }
                    }
                    break;
            }

            if (criteria.ContainsKey("TimeZone"))
            {
                var timeZones = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems("TimeZone",
                    "IncludeBackupServerTimezone", String.Empty, null);

                // An empty time zone value falls back to the default time zone resource.
                var timeZone = String.IsNullOrEmpty(criteria["TimeZone"].Values[0].ToString())
                    ? SharedResources.DefaultTimeZone.ToString()
                    : criteria["TimeZone"].Values[0].ToString();

                string timeZoneText = String.Empty;

                // Int32.Parse throws on non-numeric text, and First throws when no lookup item has
                // the parsed id.
                timeZoneText =
                    timeZones.First(item => (item.Id == Int32.Parse(timeZone))).Name;

                TileTimeZone.Visible = true;
                TileTimeZone.Text = string.Format(SharedResources.TileReportTimeZoneFormat.ToString(), timeZoneText);
            }
            else
            {
                TileTimeZone.Visible = false;
            }
        }
    }
}
