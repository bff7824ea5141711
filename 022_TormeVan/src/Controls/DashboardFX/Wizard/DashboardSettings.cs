/*
 * Holds the state of a dashboard customization: how many tiles it has and, per zero-based tile
 * index, the report type, saved report and optional new-report data chosen for it. The constructor
 * seeds tiles from the dashboard's existing view configuration, and the report type and group
 * lists are fetched lazily from the client service. StoreChanges turns the tiles into
 * DashboardMetadata, saving new reports first where a tile asks for one, and records the tiles'
 * saved report GUIDs in session. When the dashboard view exists, it also sends the tiles to the
 * service and rebuilds the user's UI configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Xml;

using TormeVan.CommonUI;
using TormeVan.PelroRix;

namespace TormeVan.Controls.DashboardFX.Wizard
{
    /// <summary>
    /// CreateNew, ReportName and AccessSettings are only read by StoreChanges, which saves a new
    /// report from them and Criteria when CreateNew is set.
    /// </summary>
    public class TileSettings
    {
        public Guid DerivedReportTypeGUID { get; set; }
        public Guid SavedReportGUID { get; set; }
        public string ReportName { get; set; }
        public bool CreateNew { get; set; }
        public Dictionary<string, QueryCriteriaItem> Criteria { get; set; }
        public int AccessSettings { get; set; }
    }

    public class DashboardSettings
    {
        List<Report> derivedReportTypesList;
        List<GroupInfo> allowedRolesList;

        public string DashboardName { get; set; }
        public Dictionary<int, TileSettings> TilesSettings { get; protected set; }
        public int TilesCount { get; set; }
        public bool IsPostBack { get; set; }

        /// <summary>
        /// Fetched again on each read while null or empty, so a dashboard with no allowed report
        /// types calls the service every time; it stays null when the service returns nothing,
        /// which callers such as StepIsEnabled test for.
        /// </summary>
        public List<Report> DerivedReportTypesList
        {
            get
            {
                if (derivedReportTypesList == null || derivedReportTypesList.Count == 0)
                {
                    Report[] rr = ClientExecutorHolder.Holder.Client.GetReportListByDashboardName(DashboardName);

                    if (rr != null && rr.Length > 0)
                    {
                        // Reports in the disallowed list are filtered out; the remaining order
                        // follows the service result, which the tile step's drop-down index
                        // depends on.
                        List<Guid> disallowedReports = SharedCommon.Constants.ReportSecurity.GetDisallowedReports();
                        var far = from r in rr
                                  where !disallowedReports.Contains(r.GUID)
                                  select r;
                        derivedReportTypesList = new List<Report>(far);
                    }
                }

                return derivedReportTypesList;
            }
        }
        public List<GroupInfo> AllowedRolesList
        {
            get
            {
                // Same lazy rule as DerivedReportTypesList: refetched while null or empty, left
                // null when the service returns no groups.
                if (allowedRolesList == null || allowedRolesList.Count == 0)
                {
                    GroupInfo[] gg = ClientExecutorHolder.Holder.Client.GetAllGroups();
                    if (gg != null && gg.Length > 0)
                        allowedRolesList = new List<GroupInfo>(gg);
                }

                return allowedRolesList;
            }
        }
        /// <summary>
        /// Preferred sizes indexed as [TilesCount - 1][tileIndex], each pair being width then
        /// height as SetPreferedSize reads it. With three tiles, tiles 0 and 1 get 1 by 1 and tile
        /// 2 gets 2 by 1; only one to four tiles have rows.
        /// </summary>
        protected int[][][] tileSizeMap = new int[][][]
            {
                new int[][]{
                    new int[]{2,2}
                },
                new int[][]{  new int[]{2,1}, new int[]{2,1}
                },
                new int[][]{  new int[]{1,1}, new int[]{1,1}, new int[]{2,1}
                },
                new int[][]{  new int[]{1,1}, new int[]{1,1}, new int[]{1,1}, new int[]{1,1}
                }
            };

        public DashboardSettings(string dashboardName)
        {
            DashboardName = dashboardName;
            Init();
        }

        /// <summary>
        /// TilesCount starts at 1 and becomes the number of sub-views when the named view has any;
        /// a tile entry is added only when both GUID parameters are present and non-empty, so
        /// partly configured tiles have no entry. Malformed GUID text makes new Guid throw
        /// FormatException.
        /// </summary>
        protected void Init()
        {
            TilesCount = 1; //default value to 1

            TilesSettings = new Dictionary<int, TileSettings>();
            if (!string.IsNullOrEmpty(DashboardName))
            {
                View v = UMPConfigurationManager.GetViewByName(DashboardName, UserConfig.Current.Configuration);
                if (v != null && v.Views != null && v.Views.View != null)
                {
                    TilesCount = v.Views.View.Length;

                    for (int loop = 0; loop < v.Views.View.Length; loop++)
                    {
                        View view = v.Views.View[loop];

                        if (view != null)
                        {
                            Guid reportTypeGuid = Guid.Empty;
                            Guid savedReportGuid = Guid.Empty;

                            string paramValue = GetParameter(view.Params, "ReportTypeGUID");
                            if (!string.IsNullOrEmpty(paramValue))
                            {
                                reportTypeGuid = new Guid(paramValue);
                            }
                            paramValue = GetParameter(view.Params, "SavedReportGUID");
                            if (!string.IsNullOrEmpty(paramValue))
                            {
                                savedReportGuid = new Guid(paramValue);
                            }

                            if (reportTypeGuid != Guid.Empty && savedReportGuid != Guid.Empty)
                            {
                                TilesSettings.Add(loop, new TileSettings { DerivedReportTypeGUID = reportTypeGuid, SavedReportGUID = savedReportGuid });
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Tiles are processed in index order, and there can be at most four of them for
        /// SetPreferedSize to find a size. An exception while saving a new report stops the method
        /// before the session or the service is updated, though reports saved for earlier tiles
        /// remain.
        /// </summary>
        public void StoreChanges(bool applyToMe, string[] roles, bool resetUserSettings,
            bool overwriteAllPersonalSettings, HttpSessionState session, HttpRequest request)
        {
            if (!string.IsNullOrEmpty(DashboardName))
            {
                DashboardMetadata[] tiles = new DashboardMetadata[TilesCount];

                List<Guid> dashBoardtiles = new List<Guid>();
                
                for (int loop = 0; loop < TilesCount; loop++)
                {
                    // Missing tiles copy tile 0's report GUIDs; if tile 0 is missing too, the
                    // indexer below throws KeyNotFoundException.
                    if (!TilesSettings.ContainsKey(loop) && TilesSettings.ContainsKey(0))
                    {
                        //currently if something wrong with settings defualt to just first simple settings
                        //maybe need to be rethinked
                        TilesSettings.Add(loop, new TileSettings { DerivedReportTypeGUID = TilesSettings[0].DerivedReportTypeGUID, SavedReportGUID = TilesSettings[0].SavedReportGUID });
                    }
                    tiles[loop] = new DashboardMetadata();
                    tiles[loop].DerivedTypeGuid = TilesSettings[loop].DerivedReportTypeGUID;
                    tiles[loop].TileControlName = "TileMonitorControl";
                    // TileNumber is one-based: tile index 0 becomes tile number 1.
                    tiles[loop].TileNumber = (byte)(loop + 1);

                    SetPreferedSize(tiles[loop], loop);

                    Report r = ClientExecutorHolder.Holder.Client.GetReportByGUID(tiles[loop].DerivedTypeGuid, false);
                    
                    Param param = new Param();
                    param.Name = "ReportTypeGUID";
                    param.Value = tiles[loop].DerivedTypeGuid.ToString();

                    #region Create new savedReport
                    
                    // A new report gets a fresh GUID and is saved with the tile's criteria, name
                    // and access value, with neither default flag set; its GUIDs then replace the
                    // tile's, so the metadata below points at the new report.
                    if (TilesSettings[loop].CreateNew)
                    {
                        SavedReport sr = new SavedReport();
                        sr.savedreport_guid = Guid.NewGuid();
                        sr.ScheduleGroupId = 0;
                        sr.IsScheduleEnabled = true;
                        sr.SchedulePriority = ESchedulePriority.Normal;
                        sr.reportderivedtype_id = r.Id;
                        sr.reportderivedtype_guid = r.GUID;

                        sr.AccessSettings = TilesSettings[loop].AccessSettings;
                        sr.criteria = TilesSettings[loop].Criteria;
                        sr.savedreport_name = TilesSettings[loop].ReportName;
                        sr.annotation = string.Empty;
                        sr.isGlobalDefault = sr.isPrivateDefault = false;
                        if (sr.criteria == null)
                            throw new Common.BaseUIException(Resources.Texts.Criteria_Invalid_Message);

                        var savingResult = ClientExecutorHolder.Holder.Client.SaveReport(sr, false);
                        // Any result other than Success is reported as a duplicate name.
                        if (savingResult.Value != EDBResult.Success)
                            throw new Common.BaseUIException(Resources.Texts.Duplicate_Report_Name);
                        TilesSettings[loop].SavedReportGUID = sr.savedreport_guid;
                        TilesSettings[loop].DerivedReportTypeGUID = sr.reportderivedtype_guid;

                    }
                    #endregion

                    // Each tile's final saved report GUID goes into its metadata and, in tile
                    // order, into the list stored in session under DashboardSettings.
                    tiles[loop].SavedReportGuid = TilesSettings[loop].SavedReportGUID;
                    dashBoardtiles.Add(TilesSettings[loop].SavedReportGUID);
                }

                //save settings for drill-down feature
                session.Add("DashboardSettings", dashBoardtiles);

                //check for existing Dashboard configuration
                if (UMPConfigurationManager.GetViewByName(DashboardName,
                    UserConfig.Current.Configuration) != null)
                {
                    // Only an existing dashboard view is updated; for a name with no view the
                    // tiles are computed but not sent.
                    DashboardCustomization dc = new DashboardCustomization
                    {
                        DashboardName = DashboardName
                    };

                    ClientExecutorHolder.Holder.Client.SetDashboardCustomizationSettings(dc, tiles,
                        applyToMe, roles, resetUserSettings, overwriteAllPersonalSettings);

                    // The UI metadata and the configurations made from it are cached (CacheManager), each session's for
                    // CacheExpirationInMinutes: dropped, as a licence change drops them, the dashboards' new tiles show.
                    CacheManager.Clear();
                    // The configuration is rebuilt from fresh UI metadata and licences and
                    // replaces the current user's, so the new tiles take effect for this user at
                    // once.
                    string uiMeta = ClientExecutorHolder.Holder.Client.GetUIXMLMetadata();
                    License[] licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();

                    UserConfig.Current.Configuration =
                        UMPConfigurationManager.DeserializeUMPConfig(uiMeta, licenses, session, request);
                }
            }
        }

        private void SetDrillDown(View tileView, Report reportType)
        {
            if (!string.IsNullOrEmpty(reportType.RelationsXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(reportType.RelationsXml);

                if (doc.SelectSingleNode("//RelatedReport") != null)
                {
                    tileView.Actions = new Action[] 
                        { 
                            new Action
                            {
                                Name = "GoToDrillDown",
                                Title = "",
                                ViewName = "ReportWizard",
                                Command = "show" 
                            } 
                        };
                }
            }
        }

        /// <summary>
        /// Example: with TilesCount 2, tile 1 reads tileSizeMap[1][1] and gets width 2, height 1.
        /// </summary>
        protected void SetPreferedSize(DashboardMetadata dm, int tileIndex)
        {
            int[] dmSize = tileSizeMap[TilesCount - 1][tileIndex];
            dm.PreferredWidth = dmSize[0];
            dm.PreferredHeight = dmSize[1];
        }

        /// <summary>
        /// Returns the first parameter whose name matches exactly, or an empty string when there is
        /// no match or no parameters.
        /// </summary>
        protected string GetParameter(Param[] parameters, string paramName)
        {
            if (parameters != null && parameters.Length > 0)
            {
                Param param = Array.Find(parameters, item => item.Name == paramName);

                if (param != null)
                {
                    return param.Value;
                }
            }
            return string.Empty;
        }
    }
}
