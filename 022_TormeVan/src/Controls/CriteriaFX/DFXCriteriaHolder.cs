/*
 * Criteria holder for a dashboard tile. It finds its report and saved report through
 * DashboardFXHelper, and it loads its criteria controls from a cached saved report keyed by the
 * parent tile's ClientID. Criteria collected from the controls are written back into that cached
 * report, and RunReport then reloads the tile. A click on a chart slice posts the slice in a
 * hidden field. GotoDrillDown then finds the related report, stores its criteria in the session
 * for the current window and switches the main page to show that report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using SharedCommon.Constants;


using Newtonsoft.Json;

using TormeVan.PelroRix;
using TormeVan.Reports;

using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaControls;
using TormeVan.Controls.DashboardFX;

namespace TormeVan.Controls.CriteriaFX
{
    public class DFXCriteriaHolder : BaseCriteriaHolder
    {
        protected HiddenField clickedSliceID;
        protected HtmlGenericControl DFXItem;
        protected UpdatePanel updateCriteriaPanel;
        protected HtmlGenericControl WidgetPlace;

        protected override Control CriteriaControlsHolder { get { return WidgetPlace; } }

        private Guid _reportGUID = Guid.Empty;
        private Guid _savedReportGUID = Guid.Empty;

        private string reportCacheInstanceId = string.Empty;

        /// <summary>
        /// The getter fetches the report from the tile's type GUID on every read and ignores any
        /// value given to the setter.
        /// </summary>
        public override Report DerivedReport
        {
            get
            {
                return ClientExecutorHolder.Holder.Client.GetReportByGUID(DashboardFXHelper.GetDashboardTileTypeGUID(this), false);
            }
            set { base.DerivedReport = value; }
        }


        #region DerivedReportGUID
        /// <summary>
        /// The GUID is looked up from the tile once and then kept. Guid.Empty means "not yet looked
        /// up", so setting Guid.Empty makes the next read look it up again.
        /// </summary>
        public override Guid DerivedReportGUID
        {
            get
            {
                if (_reportGUID == Guid.Empty)
                {
                    _reportGUID = DashboardFXHelper.GetDashboardTileTypeGUID(this);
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
        /// Works the same lazy way as DerivedReportGUID, but for the tile's saved report.
        /// </summary>
        public Guid SaveReportGUID
        {
            get
            {
                if (_savedReportGUID == Guid.Empty)
                {
                    _savedReportGUID = DashboardFXHelper.GetDashboardTileSavedReportID(this);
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
            // get parent tile to retrieve savedreport
            TileMonitor parentTile = DashboardFXHelper.FindParentTile(this);
            if (parentTile != null)
            {
                // The tile's ClientID is the cache key. It must be set before GetCachedReport is
                // called just below, or the empty-string key is used.
                reportCacheInstanceId = parentTile.ClientID;
            }

            SavedReport cachedSavedReport = GetCachedReport();
            LoadCriteriaControlsByCriteriaSchema(cachedSavedReport.criteria);
            // The tile's lists show its report's criteria, which its Criteria wizard changes, as an opened saved report's
            // lists do: not the choices they last posted and stored for the window.
            foreach (var list in CriteriaControlsList.OfType<ListCriteriaControl>())
                list.PopulateCriteriaItems(true);

            // Registers an empty saved report for the derived report. If CreateEmptySavedReport
            // gives no criteria, the cached criteria are used instead.
            SavedReport emptySr = CreateEmptySavedReport(null);
            if (emptySr.criteria == null)
            {
                emptySr.criteria = cachedSavedReport.criteria;
            }
            SessionContainer.AddEmptyReport(DerivedReportGUID, emptySr);

            // Every load resets the dashboard's drill-down flag, and only a successful
            // GotoDrillDown sets it back to true.
            IsDrillDown = false;
        }

        public void clickedSliceID_ValueChanged(object sender, EventArgs e)
        {
            // An empty slice value is ignored. GotoDrillDown returns false only when the related
            // report is disallowed, and that case is raised as this exception.
            if (!string.IsNullOrEmpty(clickedSliceID.Value) && !GotoDrillDown())
            {
                throw new Exception("This feature is only available on full versions of Prism.");
            }
        }

        private bool GotoDrillDown()
        {
            /*Example*/
            /*value: Data Domain Backup Success Rate-Daily Success Trend-Client=client3-Date=10/26/2012*/
            /*we try to convert this value to: ClickedBandIndex=5;ClickedRowIndex=0;ClickedCellIndex=Date=10/26/2012*/

            var parsedDrilldownParams = DashboardFXHelper.ParseDrillDownParams(clickedSliceID.Value);
            Guid derivedReportGuid = DashboardFXHelper.GetDashboardTileTypeGUID(this);
            var criteria = GetCachedReport().criteria;

            var cache = System.Web.HttpContext.Current.Cache;
            var session = Session.SessionID;

            // The data set is cached under the session ID followed by the derived GUID. When it is
            // missing, the data is fetched with the tile's cached criteria and is not put into the
            // cache.
            DataSet dataSet = cache[session + derivedReportGuid.ToString()] as DataSet;
            dataSet = dataSet ?? ClientExecutorHolder.Holder.Client.GetReportData(derivedReportGuid, criteria).DataSet;
            Report derivedReport = ClientExecutorHolder.Holder.Client.GetReportByGUID(derivedReportGuid, false);

            var relatedReportGuid = DashboardFXHelper.GetRelatedReportGuid(derivedReport, dataSet, parsedDrilldownParams, false);

            // Guid.Empty means the slice has no related report. In that case nothing changes and
            // the method still returns true, so no exception is raised.
            if (relatedReportGuid != Guid.Empty)
            {
                System.Collections.Generic.List<Guid> disallowedReports = SharedCommon.Constants.ReportSecurity.GetDisallowedReports();
                if (disallowedReports != null && disallowedReports.Count > 0)
                    if (disallowedReports.Contains(relatedReportGuid)) return false;

                Dictionary<string, QueryCriteriaItem> relatedReportSavedCriteriaItems = null;

                relatedReportSavedCriteriaItems = DashboardFXHelper.GetRelatedReportCriteria(relatedReportGuid, criteria, derivedReport.RelationsXml, dataSet, parsedDrilldownParams, false);

                // The related report's criteria are stored twice, here under the
                // "DashboardFXSavedReport" name and below without a name.
                SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, relatedReportGuid,
                    CreateEmptySavedReport(relatedReportSavedCriteriaItems), "DashboardFXSavedReport");

                // The show action is looked up under the parent tile's view name. If no action is
                // found, the view is not switched, but the session and the navigation pane are
                // still updated.
                Action actionShowReportFX = UMPConfigurationManager.FindAction(DashboardFXHelper.FindParentTile(this).viewName,
                    "show", UserConfig.Current.Configuration);
                var userparams = new Dictionary<string, string>();
                if (actionShowReportFX != null)
                {
                    actionShowReportFX.Params = new Param[] { new Param { Name = "ReportGUID", Value = relatedReportGuid.ToString() } };
                    var mainPage = (this.Page as MainPage);
                    mainPage.ResetActiveView(new ActionStack(actionShowReportFX,
                        UMPConfigurationManager.SerializeParameters(new List<Dictionary<string, string>> { userparams })));
                }

                SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, relatedReportGuid, CreateEmptySavedReport(relatedReportSavedCriteriaItems));
                IsDrillDown = true;
                SessionContainer.EmailScheduleContainer.ClearSavedReportId();
                // Clearing the field means that clicking the same slice again posts a changed
                // value and so raises ValueChanged once more.
                this.clickedSliceID.Value = string.Empty;
                (this.Page.Master as MainMaster).MatchNavigationPaneToCurrentView(relatedReportGuid);
            }
            return true;
        }

        public bool RunReport()
        {
            // CollectCriteria has already written its result into the cached report, including
            // null. A null result therefore leaves null criteria in the cache and does not reload
            // the tile.
            var widgetCriteria = CollectCriteria();
            if (widgetCriteria != null)
            {
                GetCachedReport().criteria = widgetCriteria;
                DashboardFXHelper.FindParentTile(this).LoadData();
                return true;
            }
            else return false;
        }

        public override Dictionary<string, QueryCriteriaItem> CollectCriteria()
        {
            // The cached report always takes the collected criteria, null included, so later reads
            // of the cache see the latest post.
            var criteria = base.CollectCriteria();

            GetCachedReport().criteria = criteria;
            return criteria;
        }

        protected override SavedReport GetSavedReport()
        {
            // Looks the saved report up again by the tile's saved-report ID on each call, without
            // using the SaveReportGUID field.
            return ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(DashboardFXHelper.GetDashboardTileSavedReportID(this));
        }

        protected override SavedReport GetCachedReport()
        {
            return GetCachedReport(reportCacheInstanceId);
        }
    }
}
