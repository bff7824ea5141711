/*
 * Dashboard criteria holder driven by two text boxes. drillp_reportId gives the integer ID of a
 * saved report, from which the derived-report and saved-report GUIDs are looked up, and
 * drillp_slice gives the clicked slice. NewDrilldownExecute runs GotoDrillDown, which applies a
 * zone filter from the query string and gets the report data from the cache or the service. It
 * then lines up the row index, finds the related report, stores its criteria in the session and
 * switches the main page to that report. Collected criteria go into the cached report under
 * reportCacheInstanceId, which this class never changes from the empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using System.Data;
using TormeVan.PelroRix;
using SharedCommon.Constants;


using TormeVan.Controls.CriteriaControls;
using TormeVan.Controls.DashboardFX;
using TormeVan.CommonUI;
using TormeVan.Reports;


namespace TormeVan.Controls.CriteriaFX
{
    public class NewDashboardCriteriaHolder : BaseCriteriaHolder
    {
        protected TextBox drillp_reportId;
        protected TextBox drillp_slice;
        protected Button NewDrilldownExecute;
        protected Label NewDrilldownMessage;
        protected HiddenField clickedSliceID;
        protected HtmlGenericControl DFXItem;
        protected UpdatePanel updateCriteriaPanel;
        protected HtmlGenericControl WidgetPlace;

        protected override Control CriteriaControlsHolder { get { return WidgetPlace; } }

        private Guid _reportGUID = Guid.Empty;
        private Guid _savedReportGUID = Guid.Empty;

        private string reportCacheInstanceId = string.Empty;


        /// <summary>
        /// Each read parses drillp_reportId and makes two service calls. Int32.Parse throws if the
        /// text box is empty or not numeric.
        /// </summary>
        public override Report DerivedReport
        {
            get
            {
                return ClientExecutorHolder.Holder.Client.GetReportByGUID(FindReportDerivedTypeGuidByIdSavedReport(), false);
            }
            set { base.DerivedReport = value; }
        }

        private Guid FindReportDerivedTypeGuidByIdSavedReport()
        {
            return FindReportDerivedTypeGuidByIdSavedReport(Int32.Parse(drillp_reportId.Text));
        }

        private Guid FindReportDerivedTypeGuidByIdSavedReport(Int32 idSavedReport)
        {
            return ClientExecutorHolder.Holder.Client.GetSavedReportById(idSavedReport).reportderivedtype_guid;
        }

        private SavedReport FindSavedReport(Int32 idSavedReport)
        {
            return ClientExecutorHolder.Holder.Client.GetSavedReportById(idSavedReport);
        }


        #region DerivedReportGUID
        /// <summary>
        /// The GUID is looked up once from the saved report named by drillp_reportId and then kept.
        /// Guid.Empty means "not yet looked up".
        /// </summary>
        public override Guid DerivedReportGUID
        {
            get
            {
                if (_reportGUID == Guid.Empty)
                {
                    _reportGUID = FindReportDerivedTypeGuidByIdSavedReport();
                }
                return _reportGUID;
            }
            set
            {
                _reportGUID = value;
            }
        }
        #endregion

        /// <summary>
        /// The GUID is looked up once from the same text box through its own service call and then
        /// kept.
        /// </summary>
        public Guid SaveReportGUID
        {
            get
            {
                if (_savedReportGUID == Guid.Empty)
                {
                    _savedReportGUID = FindSavedReport(Int32.Parse(drillp_reportId.Text)).savedreport_guid;
                }
                return _savedReportGUID;
            }
            set
            {
                _savedReportGUID = value;
            }
        }

        /// <summary>
        /// This property can only be written. Each write goes straight to the dashboard that
        /// contains this control.
        /// </summary>
        private bool IsDrillDown
        {
            set
            {
                DashboardFXHelper.FindDashboard(this).IsDrillDown = value;
            }
        }

        protected override string UpdateCriteriaPanelID { get { return updateCriteriaPanel.ClientID; } }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This handler does nothing. In this holder a drill-down starts only from the
        /// NewDrilldownExecute button.
        /// </summary>
        public void clickedSliceID_ValueChanged(object sender, EventArgs e)
        {
        }

        private void GotoDrillDown(string sliceID, Int32 idSavedReport)
        {
            /*Example*/
            /*value: Data Domain Backup Success Rate-Daily Success Trend-Client=client3-Date=10/26/2012*/
            /*we try to convert this value to: ClickedBandIndex=5;ClickedRowIndex=0;ClickedCellIndex=Date=10/26/2012*/

            var parsedDrilldownParams = DashboardFXHelper.ParseDrillDownParams(sliceID);
            var currentSavedReport = ClientExecutorHolder.Holder.Client.GetSavedReportById(idSavedReport);


            Guid derivedReportGuid = currentSavedReport.reportderivedtype_guid;


            // Filter zone 
            string[] zones = (Request.QueryString["zones"] ?? "").Split(',').Where(x => !string.IsNullOrEmpty(x)).ToArray();
            if (zones.Length > 0)
            {
                List<object> ziList = new List<object>();
                foreach (string zone in zones)
                {
                    int zoneId;
                    if (Int32.TryParse(zone, out zoneId))
                        ziList.Add(zoneId);
                }

                // Replaces any existing "Zones" entry. If no zone ID parses, the entry still goes
                // in, with an empty value list.
                QueryCriteriaItem zoneCriteria = new QueryCriteriaItem() { Name = "Zones", Qualifier = "", Values = new List<object>(ziList.ToArray()) };
                currentSavedReport.criteria["Zones"] = zoneCriteria;
            }



            // These criteria include the zone override and are used both to fetch the data and to
            // build the related report's criteria.
            var criteria = currentSavedReport.criteria;

            var cache = System.Web.HttpContext.Current.Cache;
            var session = Session.SessionID;

            // Same cache key as the tile holder: the session ID followed by the derived GUID. Data
            // fetched on a miss is not put into the cache.
            DataSet dataSet = cache[session + derivedReportGuid.ToString()] as DataSet;
            dataSet = dataSet ?? ClientExecutorHolder.Holder.Client.GetReportData(derivedReportGuid, criteria).DataSet;
            Report derivedReport = ClientExecutorHolder.Holder.Client.GetReportByGUID(derivedReportGuid, false);

            // The slice's band index chooses the table. An index beyond the tables in the data set
            // throws.
            var dataTab = dataSet.Tables[parsedDrilldownParams.BandIndex];
            var rowCount = dataTab.Rows.Count;
            // If the first column holds dates and the first date is later than the second, the
            // rows are in descending order. The clicked index then counts from the other end: with
            // 10 rows, index 2 becomes 10 - 2 - 1 = 7. Only the first two rows are compared.
            if (rowCount > 1 && dataTab.Rows[0][0] is DateTime && (DateTime) (dataTab.Rows[0][0]) > (DateTime)dataTab.Rows[1][0])
            {
                // reverse rows are returned
                parsedDrilldownParams.RowIndex = rowCount - parsedDrilldownParams.RowIndex - 1;
            }

            var relatedReportGuid = DashboardFXHelper.GetRelatedReportGuid(derivedReport, dataSet, parsedDrilldownParams, false);

            // A slice with no related report leaves the page as it is.
            if (relatedReportGuid != Guid.Empty)
            {
                List<Guid> disallowedReports = SharedCommon.Constants.ReportSecurity.GetDisallowedReports();
                if (disallowedReports != null && disallowedReports.Count > 0)
                    if (disallowedReports.Contains(relatedReportGuid)) return;

                Dictionary<string, QueryCriteriaItem> relatedReportSavedCriteriaItems = null;

                relatedReportSavedCriteriaItems = DashboardFXHelper.GetRelatedReportCriteria(relatedReportGuid, criteria, derivedReport.RelationsXml, dataSet, parsedDrilldownParams, false);

                SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, relatedReportGuid,
                    CreateEmptySavedReport(relatedReportSavedCriteriaItems), "DashboardFXSavedReport");

                // The show action comes from a fixed view name, not from the parent tile's view.
                Action actionShowReportFX = UMPConfigurationManager.FindAction("HealthCheckDashboardView_Tile_1",
                    "show", UserConfig.Current.Configuration);
                var userparams = new Dictionary<string, string>();
                if (actionShowReportFX != null)
                {
                    actionShowReportFX.Params = new Param[] { new Param { Name = "ReportGUID", Value = relatedReportGuid.ToString() } };
                    var mainPage = (this.Page as MainPage);
                    mainPage.ResetActiveView(new ActionStack(actionShowReportFX,
                        UMPConfigurationManager.SerializeParameters(new List<Dictionary<string, string>> { userparams })));
                }

                // Stored a second time without a name, after the view has been switched, as the
                // tile holder also does.
                SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, relatedReportGuid, CreateEmptySavedReport(relatedReportSavedCriteriaItems));
                IsDrillDown = true;
                SessionContainer.EmailScheduleContainer.ClearSavedReportId();
                this.clickedSliceID.Value = string.Empty;
                (this.Page.Master as MainMaster).MatchNavigationPaneToCurrentView(relatedReportGuid);
            }
        }


        public override Dictionary<string, QueryCriteriaItem> CollectCriteria()
        {
            // The cached report always takes the collected criteria, null included.
            var criteria = base.CollectCriteria();

            GetCachedReport().criteria = criteria;
            return criteria;
        }

        protected override SavedReport GetSavedReport()
        {
            // Looks the saved report up by the tile's saved-report ID and not by drillp_reportId.
            return ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(DashboardFXHelper.GetDashboardTileSavedReportID(this));
        }

        protected override SavedReport GetCachedReport()
        {
            return GetCachedReport(reportCacheInstanceId);
        }

        protected void NewDrilldownExecute_Click(object sender, EventArgs e)
        {
            // Both values come from the posted text boxes. Int32.Parse throws if the ID text is
            // empty or not numeric.
            GotoDrillDown(drillp_slice.Text, Int32.Parse(drillp_reportId.Text));
        }
    }
}
