/*
 * Drives the criteria panel of a dashboard report inside an ASP.NET user control. It loads the
 * criteria widgets for the current derived report, binds them from a SavedReport cached in the
 * session, collects edited values back into that cache, and hands the derived report to the page's
 * ReportMonitor. The derived report GUID is resolved lazily from the enclosing Dashboard or the
 * session, and DerivedReport is refetched whenever that GUID is set. OnInit recreates and, on
 * criteria-panel postbacks, collects the widgets. Page_Load then lets LoadData choose between a
 * drill-down click, an emailed ticket, a return from a drill-down and a plain redisplay, and
 * OnPreRender formats the header and makes sure a cached report exists for the next request.
 * Drill-down navigation pushes the parent GUID on a stack kept in clientData, and
 * ReturnFromDrillDown pops it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using TormeVan.PelroRix;
using TormeVan.Common.SessionHelper;
using TormeVan.Controls.CriteriaControls;
using TormeVan.Controls.CriteriaFX;
using TormeVan.Controls.DashboardFX;
using Dashboard = TormeVan.Controls.DashboardFX.Dashboard;
using TormeVan.Reports;
using Common;
using Resources;
using TormeVan.CommonUI;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using SharedCommon.Constants;

namespace TormeVan.Controls.CriteriaFX
{  
    public partial class CriteriaHolder : BaseCriteriaHolder
    {
        /// <summary>
        /// Serializable snapshot of a few SavedReport fields, written as JSON under the contract
        /// name "SavedReport" into the CurrentSavedReport element. Setters are private, so the
        /// public surface of the type cannot change the values after the constructor has filled
        /// them.
        /// </summary>
        [DataContract(Name = "SavedReport")]
        [Serializable]
        public class SavedReportBasicData
        {
            [DataMember]
            public int savedreport_id { get; private set; }

            [DataMember]
            public Guid savedreport_guid { get; private set; }

            [DataMember]
            public string savedreport_name { get; private set; }

            [DataMember]
            public int reportderivedtype_id { get; private set; }

            [DataMember]
            public Guid reportderivedtype_guid { get; private set; }

            [DataMember]
            public int AccessSettings { get; private set; }

            [DataMember]
            public bool isGlobalDefault { get; private set; }

            [DataMember]
            public bool isPrivateDefault { get; private set; }

            /// <summary>
            /// Copies exactly the eight DataMember properties. Criteria, annotation and every other
            /// SavedReport field are left out, so the JSON carries only identity, derived type,
            /// access settings and the two default flags. A null savedReport fails on the first
            /// member access.
            /// </summary>
            public SavedReportBasicData(SavedReport savedReport)
            {
                savedreport_id = savedReport.savedreport_id;
                savedreport_guid = savedReport.savedreport_guid;
                savedreport_name = savedReport.savedreport_name;
                reportderivedtype_id = savedReport.reportderivedtype_id;
                reportderivedtype_guid = savedReport.reportderivedtype_guid;
                AccessSettings = savedReport.AccessSettings;
                isGlobalDefault = savedReport.isGlobalDefault;
                isPrivateDefault = savedReport.isPrivateDefault;             
            }

            /// <summary>
            /// Shared by SetReportTitleAndImpactsMessage, DisplayReport and SetReportHeaderStyles
            /// to fill CurrentSavedReport.
            /// </summary>
            public static string ToJSON(SavedReport savedReport)
            {
                return CommonUI.JsonUtils.ToJSON(new SavedReportBasicData(savedReport));
            }
        }

        private string _reportTitle = null;
        /// <summary>
        /// Guid.Empty here means unresolved, which makes the DerivedReportGUID getter try its
        /// fallbacks again.
        /// </summary>
        private Guid _derivedReportGUID = Guid.Empty;

        /// <summary>
        /// Filled on first use by the Dashboard property.
        /// </summary>
        private Dashboard _dashboard;
      
        #region protected members

        /// <summary>
        /// Per-request reference to the stack stored in clientData; always read it through
        /// DrillDownStack, which creates and links it.
        /// </summary>
        protected Stack<Guid> _drillDownStack = null;
        /// <summary>
        /// Tri-state caches: null until the matching property is first read, then fixed for this
        /// control instance.
        /// </summary>
        private bool? _isNewDesign = null;
        private bool? _isGridNewDesign = null;
        private bool? _isFavoriteReportsEnabled = null;

        #endregion

        #region protected properties

        /// <summary>
        /// Resolves the GUID in order: the private field, then the Dashboard's
        /// DerivedReportGUID_DashboardFX (skipped when no dashboard is found), then the session's
        /// DerivedReportGuid_NotWindowSafe. A non-empty result is kept for later reads. If all
        /// three are empty the getter returns Guid.Empty and repeats the lookup next time.
        /// </summary>
        public override Guid DerivedReportGUID
        {
            get
            {
                if (_derivedReportGUID == Guid.Empty)
                {
                    _derivedReportGUID = Dashboard != null ? Dashboard.DerivedReportGUID_DashboardFX : Guid.Empty;

                    if (_derivedReportGUID == Guid.Empty)
                        _derivedReportGUID = SessionContainer.DerivedReportGuid_NotWindowSafe;

                }
                return _derivedReportGUID;
            }
            // Writes through to the Dashboard, so a dashboard must be found before this setter is
            // used. It then clears DerivedReport, so the next read fetches the report for the new
            // GUID.
            set
            {
                _derivedReportGUID = value;

                Dashboard.DerivedReportGUID_DashboardFX = _derivedReportGUID;

                // since DerivedReportGUID is defined in the base class, setting it here means
                // we should force the base class's DerivedReport to refresh
                DerivedReport = null; 
            }
        }

        /// <summary>
        /// Fetched from the client by DerivedReportGUID on first read and cached in the base class.
        /// Assigning null, as the GUID setter does, forces a new fetch. GetIsNewDesign assigns a
        /// report fetched with the second argument true after it re-saves a custom report type.
        /// </summary>
        public override Report DerivedReport
        {
            get
            {
                if (base.DerivedReport == null)
                    base.DerivedReport = ClientExecutorHolder.Holder.Client.GetReportByGUID(DerivedReportGUID, false);
                return base.DerivedReport;
            }
            set
            {
                base.DerivedReport = value;
            }            
        }

        /// <summary>
        /// Found once through DashboardFXHelper.FindDashboard(this). If the search returns null,
        /// nothing is cached and the search runs again on the next access.
        /// </summary>
        private Dashboard Dashboard
        {
            get
            {
                if (_dashboard == null)
                    _dashboard = DashboardFXHelper.FindDashboard(this);
                return _dashboard;
            }
        }

        /// <summary>
        /// The stack lives in clientData under "drillDownStack" and is created empty on first use.
        /// GotoDrillDown and the ticket branch of GetSavedReport push the parent GUID, LoadData
        /// peeks at it, and ReturnFromDrillDown pops it.
        /// </summary>
        private Stack<Guid> DrillDownStack
        {
            get
            {
                if (_drillDownStack == null)
                {
                    if (!clientData.ContainsKey("drillDownStack"))
                        clientData["drillDownStack"] = new Stack<Guid>();
                    _drillDownStack = clientData["drillDownStack"] as Stack<Guid>;
                }

                return _drillDownStack;
            }
        }

        /// <summary>
        /// Computed once by GetIsNewDesign. That method can load XML, call the client and even
        /// re-save a custom report type, so the cached value keeps that work to one run per control
        /// instance.
        /// </summary>
        public bool IsNewDesign
        { 
            get
            {
                if (!_isNewDesign.HasValue)
                {
                    _isNewDesign = GetIsNewDesign();
                }
                return _isNewDesign.Value;
            }           
        } 

        public bool IsGridNewDesign
        {
            get
            {
                if (!_isGridNewDesign.HasValue)
                {
                    _isGridNewDesign = GetIsGridNewDesign();
                }
                return _isGridNewDesign.Value;
            }
        }

        /// <summary>
        /// True only when the config parameter "GridNewDesign" parses as the boolean true. A
        /// missing value, an unparsable one such as "yes", or "false" all give false. This is
        /// unlike GetIsNewDesign, where a missing value enables the new design.
        /// </summary>
        private bool GetIsGridNewDesign()
        {
            string newDesignConfigValue = "GridNewDesign";
            bool isNewDesign;
            string configValue = ClientExecutorHolder.Holder.Client.GetConfigParam(newDesignConfigValue, false);
            if (Boolean.TryParse(configValue, out isNewDesign) && isNewDesign)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsFavoriteReportsEnabled
        {
            get
            {
                if (!_isFavoriteReportsEnabled.HasValue)
                {
                    _isFavoriteReportsEnabled = GetIsFavoriteReportsEnabled();
                }
                return _isFavoriteReportsEnabled.Value;
            }
        }

        /// <summary>
        /// Same rule as GetIsGridNewDesign, applied to the "FavoriteReports" parameter: only a
        /// value that parses as true enables the feature.
        /// </summary>
        private bool GetIsFavoriteReportsEnabled()
        {
            string favoriteReportsConfigValue = "FavoriteReports";
            bool IsFavoriteReportsEnabled;
            string configValue = ClientExecutorHolder.Holder.Client.GetConfigParam(favoriteReportsConfigValue, false);
            if (Boolean.TryParse(configValue, out IsFavoriteReportsEnabled) && IsFavoriteReportsEnabled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region private properties
        /// <summary>
        /// The flag is stored on the Dashboard rather than on this control, so it is shared with
        /// other code that reaches the same dashboard, and it needs a dashboard to be found.
        /// </summary>
        private bool IsDrillDown
        {
            get { return Dashboard.IsDrillDown; }
            set { Dashboard.IsDrillDown = value; }
        }

        /// <summary>
        /// True when the user has come back from a wizard whose action buffer holds
        /// "SavedReportID". DisplayReport uses this to postpone binding and running until
        /// Page.LoadComplete.
        /// </summary>
        private bool NewReportLoading
        {
            get
            {
                return (SessionContainer.ReturnFromWizard != null && 
                    SessionContainer.ReturnFromWizard.Buffer.ContainsKey("SavedReportID"));
            }
        }
        #endregion
        #region protected properties
        /// <summary>
        /// The base class places the criteria widgets in WidgetPlace, and BindCriteriaControls
        /// walks that container's children.
        /// </summary>
        protected override Control CriteriaControlsHolder
        {
            get { return WidgetPlace; }
        }

        protected override string UpdateCriteriaPanelID
        {
            get { return updateCriteriaPanel.ClientID; }
        }

        #endregion

        /// <summary>
        /// Lower-cased once, so callers can test postback sources with lower-case ids such as
        /// "runreportbutton" through Contains. The value is cached after the first non-empty read.
        /// </summary>
        protected string EventTarget
        {
            get 
            {
                if (String.IsNullOrEmpty(_eventTarget) && this.Page.Request.Form["__EVENTTARGET"] != null)
                    _eventTarget = this.Page.Request.Form["__EVENTTARGET"].ToLower();
                return _eventTarget;
            }
        }
        private string _eventTarget;

        /// <summary>
        /// True only from SaveReportButton_Click until the end of the same request's OnPreRender.
        /// </summary>
        public bool IsSaveReportEvent { get; private set; }

        /// <summary>
        /// Set in OnPreRender from the view name of the navigation action registered for this
        /// window.
        /// </summary>
        public string CurrentViewName { get; private set; }

        /// <summary>
        /// Set by LoadCriteriaControlsForReport. NeedRecollectCriteria reads it to avoid collecting
        /// the new-design widgets a second time in the same request.
        /// </summary>
        private bool IsCriteriaCollected { get; set; }

        /// <summary>
        /// Assigned at the end of OnInit from the cached report; the cache refresh in
        /// GetIsNewDesign reads it.
        /// </summary>
        public int SavedReportId { get; set; }

        public bool IsSavedReportFavorite { get; set; }
        protected override void OnInit(EventArgs e)
        {
            // Reset before base.OnInit, so only SaveReportButton_Click can set it for this
            // request.
            IsSaveReportEvent = false;
            base.OnInit(e);

            // Wired during init so the dropdown's change event can be raised on a postback.
            RelatedReportsDropDown.SelectedIndexChanged += new EventHandler(RelatedReportsDropDown_SelectedIndexChanged);

            //to make compability between new messaging protocal and NHWR
            if (!UserConfig.Current.CurrentAction.ContainsKey(CurrentWindowGuid))
            {
                // When no action is registered for this window, the one stored under Guid.Empty is
                // copied over. If neither exists, OnInit stops here and skips loading widgets,
                // collecting criteria and the saved-report bookkeeping below.
                if (UserConfig.Current.CurrentAction.ContainsKey(Guid.Empty))
                {
                    UserConfig.Current.CurrentAction[CurrentWindowGuid] = UserConfig.Current.CurrentAction[Guid.Empty];
                }
                else
                {
                    return;
                }
            }
            ActionStack action = UserConfig.Current.CurrentAction[CurrentWindowGuid];
            if (action != null)
            {
                // The "isFirst" marker makes only the first init for an action set
                // AllowRunConcerningAction. LoadData also requires this marker before it returns
                // from a drill-down after a refresh.
                if (!action.Buffer.ContainsKey("isFirst"))
                {
                    Dashboard.AllowRunConcerningAction = true;                 
                    action.Buffer.Add("isFirst", true);
                }
            }

            // Widgets are recreated only on async postbacks. On a criteria-panel postback they are
            // collected at once, so the cached report holds the posted values before any event
            // handler runs.
            LoadCriteriaControlsForReport();
            if (EventTarget.Contains("updatecriteriapanel"))
                CollectCriteria();

            SavedReport savedReport = GetCachedReport();

            // For the clear button, the cached criteria are replaced by CollectCriteria(true)
            // before ClearCriteriaButton_Click loads the default template.
            if (EventTarget.Contains("clearcriteriabutton"))
                savedReport.criteria = CollectCriteria(true);

            if (savedReport != null && savedReport.criteria != null)
            {
                // Stores the drill-down-mapped subset of the cached criteria in the session. The
                // email schedule is refreshed only when the client has not marked the criteria as
                // changed; OnPreRender resets the hidden flag to "0" on every render.
                SaveCriteriaForDrillDown(savedReport.criteria, DerivedReport);

                if (criteriaChangedFlag.Value != "1")
                    SaveReportForEmailSchedule(SavedReportID, savedReport.commandobject_id);
            }
               

            // Exposes the cached report's id and its favorite state to other code through public
            // properties.
            SavedReportId = savedReport.savedreport_id; 
            IsSavedReportFavorite = ClientExecutorHolder.Holder.Client.IsSavedReportFavorite(SavedReportId);
           
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            
            // Must run first: it throws when no report is cached and it sets the header texts that
            // the title check below relies on.
            SetReportHeaderStyles();
			// Cleared on every render, so the next postback counts as a criteria change only if
			// the client sets the flag to "1" again.
			criteriaChangedFlag.Value = "0";

            if (IsDrillDown)
            {
                ReportImpactsMessage.Visible = false;
            }

            // The title is appended only when the text does not already end with it. For example,
            // "Storage : " gains the title once, and a later render that finds "Storage : Title"
            // leaves it alone.
            string reportTitle = GetReportTitle();
            if (!ReportTypeHolder.InnerText.EndsWith(reportTitle))
                ReportTypeHolder.InnerText += reportTitle;

            DisplayedCriteriaHolder.Style.Add(HtmlTextWriterStyle.Display, "none");

            // Makes sure a cached report exists for the next request; CreateAndCacheSavedReport
            // never overwrites one that is already cached.
            CreateAndCacheSavedReport();
            IsSaveReportEvent = false;
            CurrentViewName = CommonUI.UserNavigationRegister.GetAction(CurrentWindowGuid).Action.ViewName;

            // With right-hand navigation buttons the date range floats left with no top margin.
            // Without them the impacts message is hidden and SelrifenApp is started on the top
            // toolbar.
            if (Dashboard.HasRightNavButtons)
            {
                TileDateRangeContainer.Style["float"] = "left"; 
                TileDateRangeContainer.Style["margin-top"] = "0px"; 
            } else
            {
                ReportImpactsMessage.Visible = false;
                // Each script gets a new random key because ScriptManager skips a second
                // registration with the same type and key; this way every SelrifenApp call below
                // is emitted.
                ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), string.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1)", TopToolbarContainer.ClientID), true);
            }
            if (IsNewDesign)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), string.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1)", SelrifenAppFeature.ClientID), true);
                ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), string.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1)", TileDateRangeContainer.ClientID), true);
            }
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), string.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1)", FavoritesStarDiv.ClientID), true);

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string strTarget = EventTarget;
            // LoadData is skipped for postbacks from the list, open, run, save and refresh
            // controls, whose own handlers or later steps deal with the report. A related-reports
            // dropdown postback runs LoadData only while OnRelatedReportSelected is set during
            // that dropdown's navigation.
            if (!strTarget.Contains("updatereportlist") &&
                !strTarget.Contains("openreportbutton") &&
                !strTarget.Contains("runreportbutton") &&  
                !strTarget.Contains("savecriteriabutton") && 
                !strTarget.Contains("savereportsavebutton") &&
                !strTarget.Contains("refreshButton") &&
                (!strTarget.Contains("relatedreportsdropdown") || SessionContainer.OnRelatedReportSelected))
            {
                LoadData(strTarget);
            }
            // Rebuilt on every request, whichever branch ran above.
            LoadRelatedReportsDropDown();
        }

        private bool GetIsNewDesign()
        {
             // True only when the CriteriaShema element carries NewCriteriaDesign equal to "true",
             // compared without regard to case.
             Func<XmlDocument, bool> isNewCriteria = delegate (XmlDocument sharedMetadataXmlDoc)
             {
                 XmlNode newDesignAtt = sharedMetadataXmlDoc.SelectSingleNode("//CriteriaShema/@NewCriteriaDesign");
                 return (null != newDesignAtt) && (string.Compare("true", newDesignAtt.InnerText, StringComparison.OrdinalIgnoreCase) == 0);
             };

            // The mere presence of a "CriteriaPanelNewDesign" request parameter forces the new
            // design, whatever its value and whatever the metadata says.
            if ((from string key in Request.Params.Keys select key).Contains("CriteriaPanelNewDesign"))
                return true;
            bool showNewDesign = false;
            if (this.DerivedReport != null && !string.IsNullOrEmpty(this.DerivedReport.SharedMetadataXml))
            {
                XmlDocument sharedMetadataXmlDoc = new XmlDocument();
                if (sharedMetadataXmlDoc != null)
                {
                    sharedMetadataXmlDoc.LoadXml(this.DerivedReport.SharedMetadataXml);

                    showNewDesign = isNewCriteria(sharedMetadataXmlDoc);

                    if(false == showNewDesign)
                    {
                        if (null != this.DerivedReport && this.DerivedReport.Name == "Custom SQL")
                        {
                            XmlNode titleParam = sharedMetadataXmlDoc.SelectSingleNode("//ReportTitle/@Title");
                            if (string.Compare("Custom Report", titleParam?.InnerText, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                //This is custom report. For a custom report, there is a possibility that the 
                                //MetadataXml has been upgraded, but the corresponding SharedMetadataXml did not update
                                //until a change has been made. So we may have to check and reload the SharedMetatada here.

                                //In-memory update
                                CustomReportType rtYpe = ClientExecutorHolder.Holder.Client.GetCustomReportTypeById(this.DerivedReport.Id);
                                // The custom report type is saved first and DerivedReport is
                                // fetched again afterwards, so the SharedMetadataXml parsed below
                                // comes from the report as it stands after the save.
                                ClientExecutorHolder.Holder.Client.SaveCustomReportType(rtYpe, false);
                                this.DerivedReport = ClientExecutorHolder.Holder.Client.GetReportByGUID(this.DerivedReportGUID, true);

                                sharedMetadataXmlDoc = new XmlDocument();
                                sharedMetadataXmlDoc.LoadXml(this.DerivedReport.SharedMetadataXml);
                                showNewDesign = isNewCriteria(sharedMetadataXmlDoc);

                                if (showNewDesign)
                                {
                                    //Update cache SavedReportDict to make it effective in the Nav Tree
                                    SessionHelper.Container.ClearSavedReports(CurrentWindowGuid, DerivedReportGUID);
                                    // Clearing the window's cached saved reports and caching the
                                    // freshly fetched one makes the navigation tree pick up the
                                    // new state. It uses SavedReportId, which OnInit assigns.
                                    SavedReport savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportById(this.SavedReportId);
                                    CacheSavedReport(savedReport, DerivedReportGUID, true);
                                }
                            }
                        }
                    }
                }
            }

            if (showNewDesign) {
                // Maps a derived report GUID to the config parameter that can switch its new
                // design off. Several reports share one parameter, for example three use
                // "CriteriaPanelNewDesign" and three use "SocksProxyViews". Keys must be unique,
                // because the collection initializer calls Add, which throws on a repeated key.
                Dictionary<Guid, string> savedGuidConfig = new Dictionary<Guid, string>()
                {
                    {Guid.Parse("D70CFFF9-A194-42BF-B243-73393C385FDD"), "CriteriaPanelNewDesign"},
                    {ReportGUIDs.OperationsBackupServers, "CriteriaPanelNewDesign"},
                    {ReportGUIDs.OperationsBackupServersProperties, "CriteriaPanelNewDesign" },
                    {ReportGUIDs.OperationsDataCollection, "CriteriaPanelNewDesignForDataCollection"},
                    {ReportGUIDs.StorageOccupancyClients, "CriteriaPanelNewDesignForCapacityClient"},
                    {ReportGUIDs.StorageOccupancyServers, "CriteriaPanelNewDesignForCapacityServer"},
                    {ReportGUIDs.HealthCheckBackupActivity, "CriteriaPanelNewDesignBackupActivity"},
                    {ReportGUIDs.SocksProxyServers, "SocksProxyViews"},
                    {ReportGUIDs.SocksProxyRules, "SocksProxyViews"},
                    {ReportGUIDs.SocksProxyRuleGroups, "SocksProxyViews"},
                    {ReportGUIDs.StorageForecastingLineChart, "CriteriaPanelNewDesignForCapacityForecasting"},
                    {ReportGUIDs.ExecutiveSummary, "CriteriaPanelNewDesignForExecSummary"},
                    {ReportGUIDs.HealthCheckJobTrends, "CriteriaPanelNewDesignForJobTrends"},
                    {ReportGUIDs.SavedReports, "CriteriaNewDesignForSavedReports"}, 
                    {ReportGUIDs.HealthCheckOrphans, "CriteriaNewDesignForOrphanedClients"}, 
                    {Guid.Parse("3A53AF57-8C95-4CA2-85AF-9F165736EE34"), "CriteriaNewDesignForStorageDedupCompression"}, 
                    {Guid.Parse("E3BCA01C-00C7-4A1A-B926-E0E5CAA0C78C"), "CriteriaNewDesignForAWSSnapshots"}, 
                    {ReportGUIDs.FiredAlerts, "CriteriaNewDesignForAlertActivity"},
                    {Guid.Parse("09669BAF-27D1-49D3-9900-AEB10F5F949A"), "CriteriaNewDesignForIncidentHistory"},
                    {ReportGUIDs.OperationsChargeback, "CriteriaNewDesignForBillingAndChargeback"}, 
                    {Guid.Parse("5395DB6D-DF41-473c-B0BF-D0D89E08F963"), "CriteriaNewDesignForBackupClients"}, 
                    {Guid.Parse("12FAD80A-E842-46dd-8BD5-11F64E9655AD"), "CriteriaNewDesignForSchedules"}, 
                    {Guid.Parse("655255AA-AA60-4916-82D3-A08711366830"), "CriteriaNewDesignForDataCollectionAlertActivity"}, 
                    {Guid.Parse("9E3A849F-67F6-42CA-8C33-B6C0118B2B45"), "CriteriaNewDesignForScheduledActions"}, 
                    {Guid.Parse("1618CEE1-A0E6-4FDB-99C3-DFD1AF7B0D67"), "CriteriaNewDesignForServerActivity"}, 
                    {Guid.Parse("F42573C5-5A7E-4573-9A11-9D3A6080F8C8"), "CriteriaNewDesignForZonesReport"}, 
                    {Guid.Parse("020B3A7E-598B-455B-AEB9-5CCBA7F81079"), "CriteriaNewDesignForAnnotationsReport"}, 
                    {Guid.Parse("2E90249D-807A-444D-A2C4-0672CCF62E90"), "CriteriaNewDesignForPolicyChangeAnalysis"}, 
                    {Guid.Parse("DF2A896E-6C87-4F29-8348-A1A381BFBF63"), "CriteriaNewDesignForBackupTrendsTabular"},
                    {ReportGUIDs.HealthCheckDPMRecoveryPointSummary, "CriteriaNewDesignForRecoveryPointSummary"},
                    {ReportGUIDs.HealthCheckDPMRecoveryPointStatus, "CriteriaPanelNewDesignDPMRecoveryPointStatus"},
                    {Guid.Parse("CC5EC46C-3C51-4A15-9656-C88FBA5B1AF6"), "CriteriaNewDesignForOccupancyFilespaces"},  
                    {Guid.Parse("7DA4C172-A10E-420F-8A12-C2B7D4793B66"), "CriteriaNewDesignForMtreeTrendsTabular"},
                    {Guid.Parse("F0F7DD6F-724A-4A6A-86CC-7121A36A4A30"), "CriteriaNewDesignForDataDomainFileAgeAndSize"},
                    {Guid.Parse("11DEE8D7-FE52-4AD9-BECB-1946B8072778"), "CriteriaNewDesignForCMDBClientsCoverage"},
                    {Guid.Parse("ECB60726-2636-4C11-AAC4-C7263E19DEB0"), "CriteriaNewDesignForClientsNotInCMDB"},
                    {Guid.Parse("010D2A3B-BD8D-4CAB-A0E8-4CF46523E7A5"), "CriteriaNewDesignForCMDBClientOverlap"},
                    {Guid.Parse("642E23B9-74B1-4931-8CEB-69F5E884102E"), "CriteriaNewDesignForCustomReportDefinitions"},
                    {Guid.Parse("0FE83501-9F41-4113-9DB2-A473B7A332FB"), "CriteriaNewDesignForRestoreActivity"},
                    {Guid.Parse("463FAF18-39D9-409b-A223-16F18B813FF9"), "CriteriaNewDesignForRestoreFailures"},
                    {Guid.Parse("7CE58CE4-DE08-4D50-B4E4-96D5542DBAD5"), "CriteriaNewDesignForVMProtectionAnalysis"},
                    {Guid.Parse("7A5D658E-4BB4-462B-9FFA-F97882346B11"), "CriteriaNewDesignForRules"},
                    {Guid.Parse("189597C9-A11E-4f00-9DCE-C5482A223F06"), "CriteriaNewDesignForRulesGroups"},
                    {Guid.Parse("A4A7F29C-61D5-40fa-B2E4-1444B029B67F"), "CriteriaNewDesignForPolicyClients"},
                    {Guid.Parse("900149B2-D52A-48b3-A648-9A7010105044"), "CriteriaNewDesignForBackupJobFailures"},
                    {Guid.Parse("D89E3D66-D359-4C23-8672-06485688A62C"), "CriteriaNewDesignForStorageTrendsTabular"},
                    {Guid.Parse("5577DE65-A103-4d95-BDAB-50B444596C6F"), "CriteriaNewDesignForStorageTrendsDetails" },
                    {Guid.Parse("68F86947-545F-4E83-9442-A22F80BF13FE"), "CriteriaNewDesignForSpectrumProtectClients" },
                    {Guid.Parse("2D71F319-0996-4ea6-AA7A-DF251B309FB9"), "CriteriaNewDesignForPolicyConfiguration" },
                    {Guid.Parse("64052649-4A6E-45FD-A722-DDA9A377C5A9"), "CriteriaNewDesignForTSMPolicyConfiguration" },
                    {Guid.Parse("026EE77A-1328-4C1A-9363-1280C8F9D405"), "CriteriaNewDesignForReportUsage" },
                    {Guid.Parse("528D497A-B4BF-44EA-8698-041BA1A32226"), "CriteriaNewDesignForCohesityStorageDomains" },
                    {Guid.Parse("43C9E0C8-3BE9-4E01-B33B-141EDC3E3BC9"), "CriteriaNewDesignForRulesAudit" },
                    {ReportGUIDs.HealthCheckBackupHealth, "CriteriaPanelNewDesignForBackupHealth"},
                    {ReportGUIDs.HealthCheckBackupHealthTrends, "CriteriaPanelNewDesignForBackupHealthTrends"},
                    {ReportGUIDs.BackupTrendsBarChart, "CriteriaPanelNewDesignForBackupTrends"},
                    {ReportGUIDs.BackupDurationTrendsBarChart, "CriteriaPanelNewDesignForBackupDurationTrends" },
                    {ReportGUIDs.HealthCheckRestoreHealth, "CriteriaPanelNewDesignForRestoreHealth"},
                    {ReportGUIDs.HealthCheckBackupErrorTrends, "CriteriaPanelNewDesignForBackupErrorTrends"},
                    {ReportGUIDs.StorageOccupancyTrends, "CriteriaPanelNewDesignForStorageOccupancyTrends"},
                    {ReportGUIDs.DataDomainUtilization, "CriteriaPanelNewDesignForDataDomainUtilization" },
                    {ReportGUIDs.DataDomainUtilizationTrends, "CriteriaPanelNewDesignForDataDomainUtilizationTrends"},
                    {ReportGUIDs.DataDomainMTreeTrends, "CriteriaPanelNewDesignForDataDomainMTreeTrends"},
                    {ReportGUIDs.StoreOnceUtilizationTrends, "CriteriaPanelNewDesignForStoreOnceUtilizationTrends" },
                    {ReportGUIDs.StoreOnceDedupTrends, "CriteriaPanelNewDesignForStoreOnceDedupTrends" },
                    {ReportGUIDs.LargestClients, "CriteriaPanelNewDesignForLargestClients"}, 
                    {ReportGUIDs.LargestServers, "CriteriaPanelNewDesignForLargestServers"},
                    {ReportGUIDs.LargestTargets, "CriteriaPanelNewDesignForLargestTargets"},
                    {ReportGUIDs.SLATrends, "CriteriaPanelNewDesignForSLATrends" },
                    {ReportGUIDs.PoliciesNBUSLPTrends, "CriteriaPanelNewDesignForPoliciesNBUSLPTrends" }
                };
                string searchValue;
                // Unmapped reports get the new design whenever their metadata asks for it. Mapped
                // reports get it when the parameter is blank or parses as true, so "false" or
                // "yes" turn it off.
                if (savedGuidConfig.TryGetValue(this.DerivedReportGUID, out searchValue)) {
                    string configValue = ClientExecutorHolder.Holder.Client.GetConfigParam(searchValue, false);
                    bool val;

                    // There's no such config param, or if it's present but set to true, do the new design.
                    return (string.IsNullOrWhiteSpace(configValue) || (Boolean.TryParse(configValue, out val) && val));
                } else {
                    return true;
                }               
            }

            // Reached when there is no DerivedReport, no SharedMetadataXml, or metadata that does
            // not request the new design even after the custom-report refresh.
            return false;           
        }

        protected void LoadData(string strTarget) 
        { 
            // The hidden clickedSliceID field carries the parameters of a click on report data.
            // Any non-empty value sends this request down the drill-down path.
            string drillDownParams = Request.Params[clickedSliceID.UniqueID];

            if (!String.IsNullOrEmpty(drillDownParams))
            {
                GotoDrillDown();
            }
            else
            {
                // GetSavedReport can itself start a drill-down for an emailed ticket. A full,
                // non-async page load then clears the flag again, so a fresh page never stays in
                // drill-down mode.
                GetSavedReport();
                if (IsDrillDown && !ScriptManager.GetCurrent(Page).IsInAsyncPostBack)
                    IsDrillDown = false;

                //check if we are navigating to a drilldown reports which page was refreshed. This will be done by matching window mapping guid with drilldown guid
                if (SessionContainer.ReturnFromWizard == null &&
                    DrillDownStack.Count > 0 &&
                    strTarget.Contains("updatepanel"))
                {
                    // A refresh of a drill-down page is recognised when the GUID on top of the
                    // stack equals the window action's first parameter, compared without case, and
                    // the action buffer holds "isFirst".
                    Guid topDrillDownGUID = DrillDownStack.Peek();
                    if (UserConfig.Current.CurrentAction[CurrentWindowGuid].Action.Params != null &&
                        UserConfig.Current.CurrentAction[CurrentWindowGuid].Action.Params.Length > 0 &&
                        string.Equals(topDrillDownGUID.ToString().ToLower(), UserConfig.Current.CurrentAction[CurrentWindowGuid].Action.Params[0].Value,
                        StringComparison.OrdinalIgnoreCase) && UserConfig.Current.CurrentAction[CurrentWindowGuid].Buffer.ContainsKey("isFirst"))
                    {
                        ReturnFromDrillDown();
                    }
                }

                if (!IsDrillDown)
                {
                    // Normal path: DisplayReport binds the cached criteria and runs the report.
                    DisplayReport();
                }
                else 
                {
                    // Drill-down path: the flag is cleared, the email schedule is reset to no
                    // saved report, the widgets are bound, and old-design panels are collapsed
                    // before the report is displayed.
                    IsDrillDown = false;
                    SaveReportForEmailSchedule(0, 0);
                    BindCriteriaControls();

                    if (SessionContainer.ReturnFromWizard == null && !IsNewDesign)
                        ShowHideCriteria(true);

                    DisplayReport();
                }
            }

        }

        private SavedReport GetSavedReportInner()
        {
            // A ticket in the ScriptManager state string takes priority. The report it names must
            // still exist, otherwise the error is logged and an ApplicationException is thrown.
            Guid savedReportGuid = GetSavedRportGuidFromQueryString();

            if (savedReportGuid != Guid.Empty)
            {
                var savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(savedReportGuid);
                if (savedReport == null)
                {
                    Log.Error("The report for ticket ID " + GetSavedReportGuidStringFromQueryString() + " no longer exists.");
                    throw new ApplicationException(Texts.Error_ReportNotExist);
                }
                return savedReport;
            }

            // Calls base.GetSavedReport directly rather than the override below, so
            // CreateAndCacheSavedReport can use this method without starting the emailed-ticket
            // drill-down.
            return base.GetSavedReport();
        }

        private string GetSavedReportGuidStringFromQueryString()
        {
            // Reads the ticket from the ScriptManager's history state string rather than from the
            // request URL.
            return GetReportGuidFromQueryString(ScriptManager.GetCurrent(Page).GetStateString());
        }

        private Guid GetSavedRportGuidFromQueryString()
        {
            string ticketid = GetSavedReportGuidStringFromQueryString();
            Guid temp;
            // A ticket that does not parse as a GUID is treated as absent, so the method returns
            // Guid.Empty instead of raising an error.
            if (!Guid.TryParse(ticketid, out temp))
            {
                ticketid = string.Empty;
            }

            if (!string.IsNullOrEmpty(ticketid))
            {
                try
                {
                    return new Guid(ticketid);
                }
                catch (FormatException)
                {
                    Log.Error("The ticket ID " + ticketid + " is invalid.");
                    throw new ApplicationException("Ticket is invalid");
                }
            }

            return Guid.Empty;
        }

        protected override SavedReport GetSavedReport()
        {
            // The derived report's Id is captured before GetSavedReportInner runs. The ticket
            // branch below needs a positive Id, so it is skipped when no DerivedReport exists.
            var derivedReport = DerivedReport;
            int oriderivedType = -1;
            if (derivedReport != null)
            {
                oriderivedType = derivedReport.Id;
            }

            var savedReport = GetSavedReportInner();
            // Emailed-ticket drill-down: the current GUID is pushed as the parent, the ticket's
            // report is cached under its own derived type GUID, and the drill-down widgets are
            // loaded, bound and run.
            if (!string.IsNullOrEmpty(GetSavedReportGuidStringFromQueryString()) && oriderivedType > 0)
            {
                //drilldown from email case which isNewDesign
                DrillDownStack.Push(DerivedReportGUID);
                    
                CacheSavedReport(savedReport, savedReport.reportderivedtype_guid, true);
                    
                IsDrillDown = true;
                LoadCriteriaControlsForReport();
                BindCriteriaControls();
                        
                RunReport();

                // Clears the click field at PreRender, so the value rendered back to the client
                // does not make the next postback look like a data click.
                PreRender += delegate { clickedSliceID.Value = String.Empty; };
            }
            return savedReport;
        }

        private void GotoDrillDown()
        {
            string drillDownParams = Request.Params[clickedSliceID.UniqueID];
            DashboardFXHelper.DrillDownParams p = DashboardFXHelper.ParseDrillDownParams(drillDownParams);
            // A click with all three indexes at -1 is a click on the title rather than on a cell.
            // For example, CellIndex -1, RowIndex -1 and BandIndex -1 give isTitle true.
            bool isTitle = p.CellIndex == -1 && p.RowIndex == -1 && p.BandIndex == -1;

            Dictionary<string, QueryCriteriaItem> criteria = GetCachedReport().criteria;

            // The report data is fetched again with the cached criteria, so the click indexes can
            // be resolved against the same rows the user saw.
            DataSet ds = ClientExecutorHolder.Holder.Client.GetReportData(DerivedReportGUID, criteria).DataSet;

            Report report = DerivedReport;
            Guid relatedReportGuid;
            try
            {
                 // An index outside the data means the click did not land on data. The GUID stays
                 // empty and the current report is simply bound and run again below.
                 relatedReportGuid = DashboardFXHelper.GetRelatedReportGuid(report, ds, p, isTitle);
             }
             catch (IndexOutOfRangeException) {
                // click not on data
                relatedReportGuid = Guid.Empty;
             }

            /*
             * If related report does not have selected derived report with
             * same GUID exists, collected data should not contain GUID of this
             * report, so here we just set an empty GUID.
             */
            if (relatedReportGuid != Guid.Empty)
            {
                /*
                 * Here we have to gather criteria for derived report with relatedReportGuid,
                 * so we create new SavedReport with collected criteria. Then we have to manually
                 * store in already opened SavedReport that we are drilling down in that specific
                 * report.
                 */
                Dictionary<string, QueryCriteriaItem> tempCriteria = null;
                try
                {
                    // Any failure while mapping criteria leaves tempCriteria null, so no
                    // drill-down happens and the current report is rerun.
                    tempCriteria = DashboardFXHelper.GetRelatedReportCriteria(
                        relatedReportGuid, criteria, report.RelationsXml, ds, p, isTitle);
                }
                catch
                {
                    //do nothing
                }
                //clear current report state
                if (tempCriteria != null)
                {
                    // The parent is pushed before anything else changes. Old session entries for
                    // the related report are cleared before the new report with the mapped
                    // criteria is cached, so stale criteria cannot win.
                    DrillDownStack.Push(DerivedReportGUID);
                    
                    SavedReport tempReport = CreateEmptySavedReport(tempCriteria);
                    SessionContainer.ClearSavedReports(CurrentWindowGuid, relatedReportGuid);
                    SessionContainer.RemoveListCriteriaInfoForReportWindow(CurrentWindowGuid, relatedReportGuid);

                    CacheSavedReport(tempReport, relatedReportGuid, false);

                    IsDrillDown = true;

                    // The emailed saved-report id is dropped, because the drill-down report is not
                    // a saved report.
                    ClearSavedReportId();
                    LoadCriteriaControlsForReport();

                    // sometimes the Navigation pane highlight gets off as we drill down. if the drilldown report also exists as a view, change the highlighting of the currently selected report
                    ((MainMaster)Page.Master).MatchNavigationPaneToCurrentView(relatedReportGuid);
                }
            }

            // Runs on every path, drill-down or not, so the click always ends in a rerun.
            BindCriteriaControls();
            RunReport();
            PreRender += delegate { clickedSliceID.Value = String.Empty; };
        }

        private void BindCriteriaControls(bool isClearCriteria = false)
        {
            SavedReport report = GetCachedReport();

            //This is a bandaide for a problem. If the client has selected criteria, gone to a detail report, and refreshed
            //the page, the detail report is displayed with the parent report's criteria, because it seems this method checks
            //a session variable rather than the ticket cache.
            if(!IsDrillDown)   
                if (SessionContainer.ContainsSavedReport(CurrentWindowGuid, DerivedReportGUID, "DashboardFXSavedReport"))
                {
                    // The "DashboardFXSavedReport" entry is used once: its criteria, when present,
                    // replace the cached report's criteria, and then the entry is removed.
                    SavedReport temp = SessionContainer.GetSavedReport(CurrentWindowGuid, DerivedReportGUID, "DashboardFXSavedReport");
                    if (temp.criteria != null)
                    {
                        report.criteria = temp.criteria;
                    }
                    SessionContainer.RemoveSavedReport(CurrentWindowGuid, DerivedReportGUID, "DashboardFXSavedReport");
                }

            Dictionary<string, QueryCriteriaItem> criteria = report.criteria;

            // Each child of WidgetPlace is one widget slot. Its criteria controls are the children
            // whose first child control is a BaseCriteriaControl.
            foreach (Control placeControl in WidgetPlace.Controls)
            {
                List<Control> criteriaControls = GetChildCriteriaControls(placeControl);
                bool activeWidget = false;

                foreach (Control c in criteriaControls)
                {
                    BaseCriteriaControl criteriaControl = (BaseCriteriaControl)c.Controls[0];
                    criteriaControl.ValidateCriterion = true;
                    // Each control starts from its defaults, and the cached criteria are laid over
                    // them, so any key missing from the cache keeps its default.
                    criteriaControl.CriteriaItems = criteriaControl.DefaultCriteriaItems;

                    if (criteria != null)
                    {
                        // update control with criteria
                        foreach (KeyValuePair<string, QueryCriteriaItem> kvp_item in criteria)
                        {
                            //convert "Last 24 hours" DateRangeTypes back to "Today" so the control 
                            //can use it
                            if (kvp_item.Value.Values != null && kvp_item.Value.Values.Count > 0
                                && kvp_item.Value.Values[0].ToString() == "PredefinedLast24Hours")
                            {
                                // Values[0] is changed inside the cached dictionary itself, so the
                                // cached report also holds "PredefinedToday" from then on.
                                kvp_item.Value.Values[0] = "PredefinedToday";
                            }

                            if (criteriaControl.CriteriaItems.ContainsKey(kvp_item.Key))
                            {
                                criteriaControl.CriteriaItems[kvp_item.Key] = kvp_item.Value;
                            }
                            else
                            {
                                criteriaControl.CriteriaItems.Add(kvp_item.Key, kvp_item.Value);
                            }

                            //when isClearCriteria, we need to bind the ErrorSet_UseGlobalDefault as the client's session settings
                            //but the systemdefault is GlobalDefault
                            if (isClearCriteria && !criteriaControl.CriteriaItems.ContainsKey("ErrorSet_UseGlobalDefault"))
                            {
                                QueryCriteriaItem clientDefault = new QueryCriteriaItem();
                                string val = "yes";
                                clientDefault.Name = "ErrorSet_UseGlobalDefault";
                                clientDefault.Values = new List<object> { val };
                                // The ContainsKey check means the entry is added at most once per
                                // control, even though it sits inside the loop over criteria.
                                criteriaControl.CriteriaItems.Add("ErrorSet_UseGlobalDefault", clientDefault);
                            }
                        }
                    }

                    criteriaControl.BindCriteria();
                    if (criteriaControl.Visible)
                        activeWidget = true;
                }

                // A slot is shown only if at least one of its controls is still visible after
                // binding, so a slot of hidden criteria disappears.
                placeControl.Visible = activeWidget;
            }
        }

        private static List<Control> GetChildCriteriaControls(Control c)
        {
            // Every child of c must have at least one child control; reading Controls[0] on a
            // child with none throws.
            List<Control> result = new List<Control>();
            foreach (Control child in c.Controls)
            {
                if (child.Controls[0] is BaseCriteriaControl)
                {
                    result.Add(child);
                }
            }
            return result;
        }

        private void LoadCriteriaControlsForReport()
        {
            // Outside async postbacks nothing is loaded and IsCriteriaCollected stays false.
            if (!ScriptManager.GetCurrent(Page).IsInAsyncPostBack) return;

            SetReportTitleAndImpactsMessage();
            LoadCriteriaControlsByCriteriaSchema();
            IsCriteriaCollected = true;
        }

        private void SetReportTitleAndImpactsMessage()
        {
            SavedReportsContainer cont = SessionContainer;

            if (DerivedReport == null)
                throw new Exception("Metadata error: verify derived report GUID is set correctly in report metadata");

            // When the window already caches a named saved report, its name and JSON are shown and
            // the method returns early, skipping the report title and the impacts message.
            if (cont.ContainsSavedReport(CurrentWindowGuid, DerivedReport.GUID))
            {
                SavedReport savedReport = cont.GetSavedReport(CurrentWindowGuid, DerivedReport.GUID);
              
                if (!String.IsNullOrEmpty(savedReport.savedreport_name))
                {
                    ReportNameHolder.InnerText = savedReport.savedreport_name;
                    CurrentSavedReport.InnerText = SavedReportBasicData.ToJSON(savedReport);

                    return;
                }
            }        
       
            ReportTypeHolder.InnerText = GetReportTitle();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(DerivedReport.RelationsXml);            
            // Inside the predicate, the leading // searches the whole document. So a single
            // Condition anywhere with AllowsToDrillDown="false" selects nothing, and the impacts
            // message keeps its earlier content.
            XmlNode report_node = doc.SelectSingleNode("//RelatedReport[not(//Conditions/Condition/@AllowsToDrillDown=\"false\")]");

            if (report_node != null)
            {
                XmlNode impactsMessageNode = report_node.SelectSingleNode("./ReportImpactsMessage");
                // An empty or missing ReportImpactsMessage element falls back to the generic
                // ReportImpactOfChange text.
                ReportImpactsMessage.InnerHtml =
                    impactsMessageNode != null && !String.IsNullOrEmpty(impactsMessageNode.InnerText)
                        ? impactsMessageNode.InnerText
                        : Texts.ReportImpactOfChange;
            }
            
        }

        private string GetReportTitle()
        {
            if (_reportTitle == null)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(DerivedReport.SharedMetadataXml);
                XmlNode node = doc.SelectSingleNode("//ReportTitle/@Title");
                _reportTitle = node != null ? node.InnerText : String.Empty;
            }

            return _reportTitle;
        }

        private void LoadCriteriaControlsByCriteriaSchema()
        {
            // The criteria holder and widget menu are marked "Unvisible" when there is no schema
            // or when every definition in it is hidden.
            bool noWidgetDisplay = true;

            if (CriteriaSchema != null)
            {
                foreach (CriteriaControl definition in CriteriaSchema)
                {
                    if (!definition.IsHidden)
                    {
                        noWidgetDisplay = false;
                        break;
                    }
                }
            }

            if (noWidgetDisplay)
            {
                DisplayedCriteriaHolder.Attributes.Add("class", "Unvisible");
                WidgetMenu.Attributes.Add("class", "Unvisible");
            }

            var report = ClientExecutorHolder.Holder.Client.GetReportByGUID(DerivedReportGUID, false);
            // Reports whose base type is named "CustomTabular" build their widgets with the custom
            // loader; all others go to the base loader with an empty criteria dictionary.
            if (ClientExecutorHolder.Holder.Client.GetReportBaseTypeById(report.ReportBaseTypeId).Name == "CustomTabular")
            {
                LoadCustomReportCriteriaControlsByCriteriaSchema(report);
            }
            else
            {
                LoadCriteriaControlsByCriteriaSchema(
                    new Dictionary<string, QueryCriteriaItem>());
            }
        }

        private void LoadRelatedReportsDropDown()
        {
            // Hidden by default. It is shown only when the switch is not "false" (in any case),
            // the group is not blank, not "Administration" and not "Operations", and the group
            // holds more than one report.
            RelatedReportsDropDown.Visible = false;
            if (ClientExecutorHolder.Holder.Client.GetConfigParam("ShowRelatedReportsDropDown", false).ToLowerInvariant() == "false")
                return;
            if (DerivedReportGUID != Guid.Empty)
            {
                RelatedReportsNavigation reportsNav = RelatedReportsNavigation.GetRelatedReportsNavigation(DerivedReportGUID, UserConfig.Current.Configuration);
                if (reportsNav != null && reportsNav.RelatedGroup.Trim().Length > 0 && reportsNav.RelatedReportDictionary.Count > 1
                    && reportsNav.RelatedGroup != "Administration" && reportsNav.RelatedGroup != "Operations")
                {

                    // The current report comes first, labelled as a prompt, and the rest follow in
                    // dictionary order without "AdminSLA". For group "Storage" with three reports
                    // and SelectedIndex 1, the report at index 1 heads the list as "Select to view
                    // other Storage reports".
                    string currentReportGuid = reportsNav.RelatedReportDictionary.ElementAt(reportsNav.SelectedIndex).Key;
                    Dictionary<string, string> result = new Dictionary<string, string>();
                    // first add current report
                    result.Add(currentReportGuid, String.Format("Select to view other {0} reports", reportsNav.RelatedGroup));

                    // then other related reports
                    foreach (string reportGUID in reportsNav.RelatedReportDictionary.Keys)
                    {
                        if (reportGUID != currentReportGuid && reportGUID != "AdminSLA")
                        {
                            result.Add(reportGUID, reportsNav.RelatedReportDictionary[reportGUID]);
                        }
                    }

                    // Adding the lower-case GUID gives the dropdown a distinct id for each report,
                    // and that id is what Page_Load matches as "relatedreportsdropdown".
                    RelatedReportsDropDown.ID += DerivedReportGUID.ToString().ToLower();
                    RelatedReportsDropDown.DataSource = result;
                    RelatedReportsDropDown.DataTextField = "Value";
                    RelatedReportsDropDown.DataValueField = "Key";
                    RelatedReportsDropDown.DataBind();
                    // Selecting the prompt item makes choosing any other report a change, which
                    // raises SelectedIndexChanged.
                    RelatedReportsDropDown.SelectedIndex = 0;
                    RelatedReportsDropDown.Visible = true;
                }
            }
        }

        protected bool NeedRecollectCriteria()
        {
            // Recollects only on async postbacks that are not drill-downs, unless the run button
            // was pressed. In the new design it also requires that OnInit has not already
            // collected. For example, new design with IsCriteriaCollected true gives false, so
            // RunReportInner uses the cached criteria.
            return ScriptManager.GetCurrent(Page).IsInAsyncPostBack &&
                (!IsDrillDown || EventTarget.Contains("runreportbutton")) &&
                (!IsNewDesign || (IsNewDesign && !IsCriteriaCollected));
        }

        public override Dictionary<string, QueryCriteriaItem> CollectCriteria(bool openSavedReport)
        {
            Dictionary<string, QueryCriteriaItem> cri = base.CollectCriteria(openSavedReport);
            SavedReport report = GetCachedReport();

            QueryCriteriaItem viewState = null;
            QueryCriteriaItem viewStateDetail = null;
            if (report.criteria != null)
            {
                // ViewState and ViewStateDetail are taken from the old criteria and put back at
                // the end, so they survive both the merge and the full replacement below.
                if (report.criteria.ContainsKey("ViewState"))
                    viewState = report.criteria["ViewState"];
                if (report.criteria.ContainsKey("ViewStateDetail"))
                    viewStateDetail = report.criteria["ViewStateDetail"];
            }

            if (IsDrillDown)
            {
                // In a drill-down, collected items are added only under names not already present,
                // keyed by item.Name. Criteria inherited from the parent therefore win over the
                // widgets' values.
                foreach (QueryCriteriaItem item in cri.Values)
                {
                    if ((item.Name != null) && !report.criteria.ContainsKey(item.Name))
                    {
                        report.criteria.Add(item.Name, item);
                    }
                }
            }
            else
            {
                report.criteria = cri;
            }

            if (viewState != null)
                report.criteria["ViewState"] = viewState;
            if (viewStateDetail != null)
                report.criteria["ViewStateDetail"] = viewStateDetail;

            // Returns what the widgets produced, not the merged dictionary now stored in the
            // cached report.
            return cri;
        }

        protected void SaveCriteriaForDrillDown(Dictionary<string, QueryCriteriaItem> criteria, Report report)
        {
            if (report == null)
                throw new Exception("CriteriaHolder.SaveCriteriaForDrillDown() - report is null");
            if (report.RelationsXml == null)
                throw new Exception("CriteriaHolder.SaveCriteriaForDrillDown() - report.RelationsXml is null");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(report.RelationsXml);
            // Takes the CriteriaMapping nodes of the first RelatedReport that has no Type or has
            // Type "DrillDown". When there are none, the session's DrillDownCriteria is left as it
            // was.
            XmlNodeList allSavedCriteria = doc.SelectNodes("*/RelatedReports/RelatedReport[not(@Type) or @Type='DrillDown'][1]/CriteriaMapping");
            if (allSavedCriteria == null || allSavedCriteria.Count < 1)
                return;

            Dictionary<string, QueryCriteriaItem> savedCriteria = new Dictionary<string, QueryCriteriaItem>();
            foreach (KeyValuePair<string, QueryCriteriaItem> criterion in criteria)
            {
                foreach (XmlNode saved in allSavedCriteria)
                {
                    // Each mapping must carry a CriteriaName attribute. A criterion matched by two
                    // mappings with the same name would be added twice, and Dictionary.Add throws
                    // on the second.
                    string name = saved.Attributes["CriteriaName"].Value;
                    if (criterion.Value.Name == name)
                        savedCriteria.Add(criterion.Key, criterion.Value);
                }
            }

            // The criteria keep their original keys, so the drill-down target receives the same
            // keys the parent report used.
            SessionContainer.DrillDownCriteria = savedCriteria;
        }

        private void RunReport()
        {
            RunReport(false);
        }        

        private void RunReport(bool openSavedReport)
        {
            // A cached report must exist before RunReportInner, because its non-recollect branch
            // reads criteria straight from the session cache.
            CreateAndCacheSavedReport();
            RunReportInner(openSavedReport);  
        }

        private void CreateAndCacheSavedReport()    
        {

            // AddEmptyReport runs on every call, even when a report is already cached for this
            // window.
            SessionContainer.AddEmptyReport(DerivedReportGUID, GetSavedReportInner());
            if (SessionContainer.ContainsSavedReport(CurrentWindowGuid, DerivedReportGUID)) return;//never overwrite existing.
            SavedReport savedReport = CreateEmptySavedReport(null);
            // Criteria are collected only when nothing is cached yet. The new report gets them
            // only if CreateEmptySavedReport left its criteria null.
            Dictionary<string, QueryCriteriaItem> criteria = CollectCriteria();
            if (savedReport.criteria == null)
                savedReport.criteria = criteria; 

            CacheSavedReport(savedReport, DerivedReportGUID, false);

            // An unsaved report has no name, annotation or JSON, and the email schedule is reset
            // to saved id 0.
            ReportNameHolder.InnerText = string.Empty;
            ReportAnnotationHolder.InnerText = string.Empty;
            CurrentSavedReport.InnerText = string.Empty;

            SaveReportForEmailSchedule(0, 0);
        }

        private void RunReportInner(bool openSavedReport)
        {
            Dictionary<string, QueryCriteriaItem> criteria;

            if (NeedRecollectCriteria())
                criteria = CollectCriteria(openSavedReport);
            else
                criteria = SessionContainer.GetSavedReport(CurrentWindowGuid, DerivedReportGUID).criteria;

            var report = ClientExecutorHolder.Holder.Client.GetReportByGUID(DerivedReportGUID, false);
            // A CustomTabular report run without "TextBoxCriteria" gets its SQL added under that
            // key. Dollar values are processed first when "Support$InCustomReports" equals "TRUE"
            // in any case. When the criteria come from the session, this changes the cached
            // dictionary.
            if (criteria != null && ClientExecutorHolder.Holder.Client.GetReportBaseTypeById(report.ReportBaseTypeId).Name == "CustomTabular" && !criteria.ContainsKey("TextBoxCriteria"))
            {
                string reportSql = string.Equals(ClientExecutorHolder.Holder.Client.GetConfigParam("Support$InCustomReports", false), "TRUE", StringComparison.OrdinalIgnoreCase) ? CustomReportUtil.ProcessDollarValue(report.ReportInterface) : report.ReportInterface;
                var parms = CustomReportUtil.GetCriteriaNames(reportSql);
                var item = new QueryCriteriaItem()
                {
                    Name = "TextBoxCriteria",
                    Values = new List<object> { reportSql } 
                };
                criteria.Add("TextBoxCriteria", item);
            }

            if (criteria != null)
            {
                // Valid criteria collapse the old-design panel, refresh the session drill-down
                // criteria, clear the error, and point the page's ReportMonitor at this derived
                // report.
                if (!IsNewDesign)
                    ShowHideCriteria(true);

                var derivedReport = DerivedReport;
                SaveCriteriaForDrillDown(criteria, derivedReport);
                errorMsg.InnerText = string.Empty;

                ReportMonitor monitor = DashboardFXHelper.FindReportMonitor(this);
                monitor.CurrentDerivedTypeGUID = DerivedReportGUID;
                monitor.ReportType = derivedReport;
            }
            else
            {
                // Null criteria show the invalid-criteria message and clear DrillDownCriteria, so
                // a later drill-down cannot reuse stale values.
                errorMsg.InnerText = Texts.Criteria_Invalid_Message;
                SessionContainer.DrillDownCriteria = null;
            }
        }

        private void LoadReportDateInformation(Dictionary<string, QueryCriteriaItem> criteria)
        {
            if (criteria != null &&
                criteria.ContainsKey("DateRangeType"))
            {
                QueryCriteriaItem drType = criteria["DateRangeType"];
                if (drType != null)
                {
                    // Each branch expects its companion keys, such as FromDatetime and ToDatetime
                    // for "Custom" or DurationDays for "LastXDays", with a first value of the
                    // right type.
                    string drTypeKey = drType.Values[0].ToString();
                    switch (drTypeKey)
                    {
                        case "Custom":
                            DateTime from = (DateTime)criteria["FromDatetime"].Values[0];
                            string fromStr = from.ToString(ApplicationConfiguration.Instance.GetShortDatePattern());
                            DateTime to = (DateTime)criteria["ToDatetime"].Values[0];
                            string toStr = to.ToString(ApplicationConfiguration.Instance.GetShortDatePattern());
                            // Only the part before the first space is kept, so a short-date
                            // pattern that also prints a time shows the date part alone.
                            fromStr = fromStr.Split(' ')[0];
                            toStr = toStr.Split(' ')[0];
                            TileDateRange.Text = String.Format(SharedResources.TileReportDateRangeFormat, fromStr, toStr);
                            break;
                        
                        case "LastXDays":
                            string lastXDays = criteria["DurationDays"].Values[0].ToString();
                            TileDateRange.Text = String.Format(SharedResources.TileReportDateRangeFormatLastXDays, lastXDays);
                            break;
                        
                        case "LastXHours":
                            string lastXHours = criteria["DurationHours"].Values[0].ToString();
                            TileDateRange.Text = String.Format(SharedResources.TileReportDateRangeFormatLastXHours, lastXHours);
                            break;
                        
                        default:
                            // Other keys are looked up among the predefined date options. An
                            // unknown key leaves TileDateRange.Text unchanged.
                            if (!String.IsNullOrEmpty(drTypeKey))
                            {
                                foreach (ApplicationConfiguration.DateRange dr in ApplicationConfiguration.Instance.GetDateOptionList())
                                {
                                    if (dr.Value == drTypeKey)
                                    {
                                        TileDateRange.Text = String.Format(SharedResources.TileReportDateRangeFormatPredefined, dr.Text);
                                        break;
                                    }
                                }
                            }
                            break;
                    }

                    if (criteria.ContainsKey("TimeZone"))
                    {
                        var timeZones = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems("TimeZone", "IncludeBackupServerTimezone", String.Empty);
                        // An empty time zone falls back to SharedResources.DefaultTimeZone. The
                        // value must be an integer id present in the lookup, otherwise int.Parse
                        // or First throws.
                        string _timeZone = string.IsNullOrEmpty(criteria["TimeZone"].Values[0].ToString()) ? SharedResources.DefaultTimeZone : criteria["TimeZone"].Values[0].ToString();
                        string tz = timeZones.First(item => item.Id == int.Parse(_timeZone)).Name;
                        TileDateRange.Text = TileDateRange.Text + "     " + string.Format(SharedResources.TileReportTimeZoneFormat, tz);
                    }
                }
            }
        }

        private void DisplayReport()
        {
            SavedReport savedReport = GetCachedReport();
            if (SavedReportID != 0)
            {
                // A hidden saved report is shown as an unnamed one: empty name, id 0 and a new
                // GUID.
                if (savedReport.isHidden)
                {
                    savedReport.savedreport_name = "";
                    savedReport.savedreport_id = 0;
                    savedReport.savedreport_guid = Guid.NewGuid();
                }

                ReportNameHolder.InnerText = savedReport.savedreport_name;
                ReportAnnotationHolder.InnerText = savedReport.annotation;
                CurrentSavedReport.InnerText = SavedReportBasicData.ToJSON(savedReport);
                // Set only when the user returns from a wizard whose command is "OpenSAFReport";
                // any other case sets it to false.
                Dashboard.AllowRunConcerningAction = SessionContainer.ReturnFromWizard != null && SessionContainer.ReturnFromWizard.Action.Command.Equals("OpenSAFReport");
			}
            else
            {
                ClearSavedReportId();
            }

            BindCriteriaControls();

            // Without a wizard return the report runs now. After a wizard it runs at LoadComplete
            // only when NewReportLoading is true; otherwise it is only bound and not run in this
            // request.
            if (SessionContainer.ReturnFromWizard == null)
            {
                RunReportInner(true);
            }
            else
            {                
                if (NewReportLoading)
                {
                    Page.LoadComplete += delegate
                    {
                        BindCriteriaControls();
                        RunReportInner(true);
                    };
                }
            }
        }

        protected void RelatedReportsDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when nothing is selected, so no navigation happens.
            if (RelatedReportsDropDown.SelectedIndex < 0)
                return;

            string GUID = RelatedReportsDropDown.SelectedValue;
            // lets Page_Load run LoadData() while navigating through the related reports drop down
            SessionContainer.OnRelatedReportSelected = true;  
            ((MainMaster)Page.Master).NavigateToActionInSpaces(GUID);                             
            // Reset after navigation, so later dropdown postbacks skip LoadData in Page_Load
            // again.
            SessionContainer.OnRelatedReportSelected = false;
        }

        protected void RunReportButton_Click(object sender, EventArgs e)
        {
            // A run started by the button always allows the concerning action before the report is
            // cached and run.
            Dashboard.AllowRunConcerningAction = true;
            RunReport();
        }

        protected void SaveReportButton_Click(object sender, EventArgs e)
        {
            // In the new design the click only raises IsSaveReportEvent; the old design also makes
            // sure a report is cached.
            IsSaveReportEvent = true;
            if (!IsNewDesign)
            {
                CreateAndCacheSavedReport();
            }
        }

        protected void ClearCriteriaButton_Click(object sender, EventArgs e)
        {
            // The window's cached reports for this derived type are dropped and replaced with the
            // default template, which must exist, otherwise an ApplicationException is thrown.
            SessionContainer.ClearSavedReports(CurrentWindowGuid, DerivedReportGUID);

            SavedReport savedReport = ClientExecutorHolder.Holder.Client.GetDefaultTemplateByDerivedTypeGUID(DerivedReportGUID);

            if (savedReport == null)
            {
                throw new ApplicationException("Internal Error in ClearCriteriaButton_Click: No default template defined for this report, but default template required.");
            }
	
            SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, DerivedReportGUID, savedReport);

            // Binding with isClearCriteria true adds ErrorSet_UseGlobalDefault = "yes" where a
            // control lacks it.
            BindCriteriaControls(true);

            if (!IsNewDesign)
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ExpandCriteria", "ExpandWidget($('#ShowHideLink'));", true);
        }

        protected void ReturnFromDrillDown()
        {    
            // The popped parent GUID goes through the setter, which updates the Dashboard and
            // clears DerivedReport. With an empty stack the current report simply reruns.
            if (DrillDownStack.Count > 0)
                DerivedReportGUID = DrillDownStack.Pop();

            LoadCriteriaControlsForReport();
            BindCriteriaControls();
            RunReport(true);
        }

        private void SaveReportForEmailSchedule(int savedReportId, int commandObjectId)
        {
            // Also records the GUID in the session slot that the DerivedReportGUID getter uses as
            // its last fallback.
            SessionContainer.DerivedReportGuid_NotWindowSafe = DerivedReportGUID;

            SessionContainer.EmailScheduleContainer.SaveReportForEmailSchedule(savedReportId, commandObjectId, Request.Url, GetActionForTicket());
        }

        public void ClearSavedReportId()
        {
            SessionContainer.EmailScheduleContainer.ClearSavedReportId();
        }

        //identify if currently reports is expected to drill down
        private string GetActionForTicket()
        {
            // Finds the first '&' entry containing "TargetView" and keeps the value only when '='
            // splits it into exactly two parts. "GoToDrillDown" is replaced by the
            // related-navigation action name, then by names for six fixed report GUIDs. An
            // unlisted report with Id 42 gives "BadDerivedTypeId42", and a missing entry gives an
            // empty string.
            string actionForTicket = string.Empty;
            var ticketrows = GetParsedQueryString(ScriptManager.GetCurrent(Page).GetStateString());
            
            string requiredReportTarget = ticketrows.Find(delegate (string item) {
                return item.Contains("TargetView");
            });

            if (!string.IsNullOrEmpty(requiredReportTarget))
            {
                string[] keyValues = requiredReportTarget.Split(new[] { @"=" }, StringSplitOptions.RemoveEmptyEntries);
                if (keyValues.Count() == 2)
                {
                    actionForTicket = keyValues[1];
                    if (actionForTicket.Equals("GoToDrillDown"))
                    {
                        RelatedReportsNavigation relatedReportsNav = RelatedReportsNavigation.GetRelatedReportsNavigation(DerivedReportGUID, UserConfig.Current.Configuration);
                        if (null != relatedReportsNav && null != relatedReportsNav.CurrentAction)
                            actionForTicket = relatedReportsNav.CurrentAction.Name;
                        else if (null != DerivedReport)
                        {
                            if (DerivedReport.GUID == new Guid("279A47B8-CF48-4FCC-8632-DAC981D387F3"))
                                actionForTicket = "LargestClients";
                            else if (DerivedReport.GUID == new Guid("3BB751F2-0173-4EB4-B65A-DFD0DD592BAD"))
                                actionForTicket = "StorageBackupMediaTrends";
                            else if (DerivedReport.GUID == new Guid("13E7C8B4-CE24-4796-B020-65673DC4D456"))
                                actionForTicket = "HealthCheckBackupTrends";
                            else if (DerivedReport.GUID == new Guid("DC095541-645D-4828-957C-A6D80628F192"))
                                actionForTicket = "HealthProtectedBytes";
                            else if (DerivedReport.GUID == new Guid("F12E38A2-8EB7-4CCA-B94B-75AB45DEE734"))
                                actionForTicket = "HealthCheckBackupDurationTrends";
                            else if (DerivedReport.GUID == new Guid("5577DE65-A103-4D95-BDAB-50B444596C6F"))
                                actionForTicket = "StorageOccupancyTrends";
                            else
                                actionForTicket = "BadDerivedTypeId" + DerivedReport.Id.ToString();
                        }
                    }
                }
            }
            return actionForTicket;
        }

        private void SetReportHeaderStyles()
        {
            SavedReport savedReport = GetCachedReport();

            if (savedReport == null)
                throw new Exception("SetReportHeaderStyles: Saved report does not exist");

            // The date tile is filled only in the old design.
            if (!IsNewDesign)
                LoadReportDateInformation(savedReport.criteria);
            // Visibility is decided from the name set earlier in this request, before the name is
            // rewritten below.
            if (ReportNameHolder.InnerText.Trim().Length == 0)
            {
                ReportTypeHolder.Attributes.Add("class", "ReportName");
                ReportTypeHolderContainer.Visible = true;
                ReportNameHolderContainer.Visible = ReportAnnotationHolderContainer.Visible = false;
            }
            else
            {
                ReportTypeHolder.Attributes.Remove("class");
                ReportTypeHolderContainer.Visible = false;
                ReportNameHolderContainer.Visible = true;
                ReportAnnotationHolder.Visible = ReportAnnotationHolder.InnerText.Trim().Length > 0 ? true : false;
            }

            RelatedReportsNavigation reportsNav = RelatedReportsNavigation.GetRelatedReportsNavigation(DerivedReportGUID, UserConfig.Current.Configuration);
            string reportGroup = "";
            if (reportsNav != null && !String.IsNullOrEmpty(reportsNav.RelatedGroup))
                reportGroup = reportsNav.RelatedGroup + " : ";

            // A drill-down shows the report title; otherwise the saved report name is shown. Both
            // holders get the group prefix, for example "Storage : ".
            ReportNameHolder.InnerText = IsDrillDown ? GetReportTitle() : savedReport.savedreport_name;
            ReportNameHolder.InnerText = reportGroup + ReportNameHolder.InnerText;
            ReportTypeHolder.InnerText = reportGroup + ReportTypeHolder.InnerText;

            
            CurrentSavedReport.InnerText = savedReport == null ? string.Empty : SavedReportBasicData.ToJSON(savedReport);
        }

        private void ShowHideCriteria(bool hideCriteria)
        {
            // Uses a fixed key, so a second call in the same request is not emitted.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ShowHideLink",
                String.Format("ShowHideCriteria({0}, document.getElementById('ShowHideLink'));", hideCriteria.ToString().ToLower()), true);
        }

        public void setCriteriaChangedFlagValue(string value)
        {
           // Lets other code mark the criteria as changed; the value is reset to "0" in
           // OnPreRender.
           criteriaChangedFlag.Value = value;
        }

        public static List<string> GetParsedQueryString(string queryString)
        {
            // Splits on '&' and drops empty entries, with no URL decoding: "a=1&&b=2" gives "a=1"
            // and "b=2". A null string throws.
            return queryString.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static string GetReportGuidFromQueryString(string queryString)
        {
            var ticketrows = GetParsedQueryString(queryString);
            
            // Takes the first entry containing "Ticket" (case-sensitive). Splitting on '=' must
            // give exactly two parts, so "x&Ticket=abc" yields "abc", while "Ticket=" or a value
            // containing '=' yields an empty string.
            string strTicket = ticketrows.Find(delegate(string item){
                return item.Contains("Ticket");
            });

            string guid = string.Empty;
            if (!string.IsNullOrEmpty(strTicket))
            {
                string[] keyValues = strTicket.Split(new[] { @"=" }, StringSplitOptions.RemoveEmptyEntries);
                if (keyValues.Count() == 2)
                {
                    guid = keyValues[1];
                }
            }

            return guid;
        }

        public static string GetReportGuidFromPageTicket(System.Web.UI.Page page)
        {
            // Same lookup as GetSavedReportGuidStringFromQueryString, usable without a
            // CriteriaHolder instance.
            return GetReportGuidFromQueryString(ScriptManager.GetCurrent(page).GetStateString());
        }
    }
}
