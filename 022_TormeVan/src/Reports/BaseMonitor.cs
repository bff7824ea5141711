/*
 * Builds the report display for a monitor control. LoadData finds the saved report for the current
 * window and derived report GUID, taking it from the session, from the tile's own GetSavedReport,
 * or from the report's default template. LoadReportMetadata then turns the report's shared
 * metadata and relations XML into a ReportMetadata. LoadReportControl uses that metadata to pick a
 * chart or grid user control, which InitializeReportControl fills with metadata and criteria
 * before it is added to the panel. Subclasses supply the GUID, the target panel, the metadata root
 * node name, the chart area and the saved report. ReportType caches the report entity fetched from
 * the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Xml;
using AppServer.DataContracts;
using TormeVan.PelroRix;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.Controls.DashboardFX;
using Common;

namespace TormeVan.Reports {
    /// <summary>
    /// A derived monitor provides the report GUID, the panel that receives the control, the layout
    /// node name, the chart area and its saved report; the rest of the flow runs from LoadData.
    /// </summary>
    public abstract class BaseMonitor: TormeVan.Base.SelrifenBaseViewControl {

        #region View Model

        /// <summary>
        /// This GUID is the key for saved reports in the session, for the default template lookup
        /// and for the ReportType cache; Guid.Empty stops ReportType from fetching anything.
        /// </summary>
        public abstract Guid CurrentDerivedTypeGUID {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Accessor property to make sure we are always returning a report type.
        /// Also, simulates an object holder pattern which keeps a single instance
        /// around.
        /// The _reportType is stored in view state as a Guid and not the object
        /// itself.
        /// This is because global::Entities.Reports.Report has some special cases which don't serialize to
        /// view state very well like TimeSpan and Guid.
        /// </summary>

        private global::Entities.Reports.Report _reportType = null;
        public global::Entities.Reports.Report ReportType {
            get {
                // The report is fetched again when nothing is cached or when the cached report has
                // a different GUID, so changing CurrentDerivedTypeGUID is enough to switch
                // reports.
                if (_reportType == null || !this.CurrentDerivedTypeGUID.Equals(_reportType.GUID)) {
                    // With an empty GUID nothing is fetched and the cached value, which may be
                    // null, is returned as it is.
                    if (!this.CurrentDerivedTypeGUID.Equals(Guid.Empty)) {
                        _reportType = ClientExecutorHolder.Holder.Client.GetReportByGUID(this.CurrentDerivedTypeGUID, false);
                    }
                }
                return _reportType;
            }
            // A report set here is replaced on the next get if its GUID differs from
            // CurrentDerivedTypeGUID.
            set {
                _reportType = value;
            }
        }

        /// <summary>
        /// LoadReportMetadata replaces this with a fresh instance on every successful LoadData;
        /// LoadReportControl and InitializeReportControl read it, so it is null until the first
        /// load.
        /// </summary>
        public ReportMetadata ReportMetadata {
            get;
            set;
        }

        protected abstract System.Web.UI.Control ReportControlPanel {
            get;
        }

        protected abstract string RootNodeName {
            get;
        }

        protected abstract DashboardFXHelper.ChartAreaAvailable ChartAreaAvailable {
            get;
        }

        /// <summary>
        /// Returns false only when the postback came from the criteria panel, and then leaves the
        /// existing report control untouched; otherwise rebuilds the control and returns true.
        /// </summary>
        public virtual bool LoadData() {

            if (SkipLoadReportControl())
                return false;

            //clear the report control each time the page is loaded
            ReportControlPanel.Controls.Clear();

            // Ordinary monitors keep this empty; tiles use their ClientID so that several tiles
            // showing the same report keep separate saved reports in the session.
            string controlID = string.Empty;
            //handle details reports
            if (this is TileMonitor) {
                controlID = this.ClientID;
                // The tile's saved report comes from the service on its first load and after the dashboard's customization
                // (TileMonitor.LoadData); otherwise the session keeps it, with the criteria its Criteria wizard changed.
                if (Session["DashboardSettings"] != null || SessionContainer.GetSavedReport(this.CurrentWindowGuid, this.CurrentDerivedTypeGUID, controlID) == null)
                    SessionContainer.AddUpdateSavedReport(this.CurrentWindowGuid, this.CurrentDerivedTypeGUID, GetSavedReport(), controlID);
            }

            // The session lookup key is the window GUID, the derived report GUID and controlID
            // together.
            SavedReport sr = SessionContainer.GetSavedReport(this.CurrentWindowGuid, this.CurrentDerivedTypeGUID, controlID);

            // With no saved report, the report's default template is used; the template is
            // required, so a missing one ends the load with an exception.
            if (sr == null) {
                sr = ClientExecutorHolder.Holder.Client.GetDefaultTemplateByDerivedTypeGUID(this.CurrentDerivedTypeGUID);
                if (sr == null) {
                    throw new ApplicationException("Internal Error in LoadData: Could not find a default template but a default template is required " + this.CurrentDerivedTypeGUID.ToString());
                }
                //Save template so that it ha criteria in the session(needed for drilldowns(details))
                SessionContainer.AddUpdateSavedReport(this.CurrentWindowGuid, this.CurrentDerivedTypeGUID, sr, controlID);
            }

            // This must run before LoadReportControl, which picks the control from
            // ReportMetadata.ReportType and reads its chart area and base type.
            LoadReportMetadata();

            // The criteria come from the saved report resolved above, so criteria that were
            // changed in the session are the ones the new control receives.
            LoadReportControl(ReportControlPanel, this.CurrentDerivedTypeGUID, sr.criteria);
            return true;
        }

        protected virtual void LoadReportMetadata() {
            this.ReportMetadata = new ReportMetadata();
            // RootNodeName must be set before LoadSharedMetaData, which uses it in the XPath query
            // for the layout node.
            this.ReportMetadata.RootNodeName = RootNodeName;
            this.ReportMetadata.ChartAreaAvailable = ChartAreaAvailable;

            // BaseType must be known before LoadRelationsData, because its fallback uses
            // BaseType.Name.
            this.ReportMetadata.BaseType = ClientExecutorHolder.Holder.Client.GetReportBaseTypeById(this.ReportType.ReportBaseTypeId);

            LoadSharedMetaData(this.ReportType);
            LoadRelationsData(this.ReportType);
        }

        private void LoadRelationsData(global::Entities.Reports.Report report) {

            XmlDocument RelationXML = new XmlDocument();
            // RelationsXml must be well-formed XML; LoadXml throws an XmlException otherwise, and
            // also for an empty string.
            RelationXML.LoadXml(report.RelationsXml);

            // Any RelatedReport element with Type="MasterDetail", at any depth, makes the report
            // master-detail and overrides the base type name; for example, a bar chart base type
            // with such a relation is shown as a master-detail grid.
            XmlNode MasterDetail = RelationXML.SelectSingleNode(string.Format("//{0}[@Type='MasterDetail']", "RelatedReport"));
            if (MasterDetail != null) {
                this.ReportMetadata.ReportType = "MasterDetail";
            }
            else {
                this.ReportMetadata.ReportType = this.ReportMetadata.BaseType.Name;
            }
        }

        /// <summary>
        /// Copies optional settings out of SharedMetadataXml. When a node is absent, its property
        /// keeps the value of the fresh ReportMetadata: null, false or 0.
        /// </summary>
        public void LoadSharedMetaData(global::Entities.Reports.Report report) {
            XmlDocument metadata = new XmlDocument();
            metadata.LoadXml(report.SharedMetadataXml);

            // The "//" path searches the whole document, so the first element at any depth named
            // by RootNodeName becomes the layout XML.
            XmlNode chart = metadata.SelectSingleNode(string.Format("//{0}", this.ReportMetadata.RootNodeName));
            XmlNode AdditionalSettings = metadata.SelectSingleNode("//AdditionalSettings");
            XmlNode RenderOptions = metadata.SelectSingleNode("//RenderOptions");
            XmlNode IsStacked = metadata.SelectSingleNode("//IsStacked");
            XmlNodeList ColorMappingNodes = metadata.SelectNodes("//ColorMapping/Column");
            XmlNodeList StyleMappingNodes = metadata.SelectNodes("//StyleMapping/Column");

            // Colours are hex strings parsed in base 16; for example, Color="FF0000" becomes
            // 16711680. A duplicate Name makes Dictionary.Add throw, and a Column without a Name
            // or Color attribute throws a NullReferenceException.
            if (ColorMappingNodes != null && ColorMappingNodes.Count > 0) {
                this.ReportMetadata.ColorMapping = new Dictionary<string, int>();
                foreach (XmlNode node in ColorMappingNodes) {
                    this.ReportMetadata.ColorMapping.Add(node.Attributes["Name"].Value, System.Convert.ToInt32(node.Attributes["Color"].Value, 16));
                }
            }

            // Built the same way as the colour mapping, with the Style text kept as it is; the
            // dictionary stays null when no Column is listed.
            if (StyleMappingNodes != null && StyleMappingNodes.Count > 0) {
                this.ReportMetadata.StyleMapping = new Dictionary<string, string>();
                foreach (XmlNode node in StyleMappingNodes) {
                    this.ReportMetadata.StyleMapping.Add(node.Attributes["Name"].Value, node.Attributes["Style"].Value);
                }
            }

            if (chart != null) {
                this.ReportMetadata.Layout = chart.OuterXml;
            }
            if (AdditionalSettings != null) {
                this.ReportMetadata.AdditionalSettings = AdditionalSettings.OuterXml;
            }
            if (IsStacked != null) {
                // IsStacked text other than "true" or "false" (case ignored) leaves the value
                // false.
                bool booleanValue = false;
                bool.TryParse(IsStacked.InnerText, out booleanValue);
                this.ReportMetadata.IsStacked = booleanValue;
            }
            // The "//" paths below start at the document root, not at RenderOptions, so they match
            // the first Height, Width or format element anywhere in the metadata.
            if (RenderOptions != null) {
                int intHeight = 0;
                int intWidth = 0;
                XmlNode Height = RenderOptions.SelectSingleNode("//Height");
                XmlNode Width = RenderOptions.SelectSingleNode("//Width");
                XmlNode Label = RenderOptions.SelectSingleNode("//LabelFormat");
                XmlNode YLabel = RenderOptions.SelectSingleNode("//YLabelFormat");
                XmlNode ToolTip = RenderOptions.SelectSingleNode("//ToolTipFormat");
                if (Height != null) {
                    int.TryParse(Height.InnerText, out intHeight);
                }
                // Height and width become 0 when their node is missing or not an integer, but they
                // are only assigned when RenderOptions exists.
                this.ReportMetadata.RenderOptionHeight = intHeight;

                if (Width != null) {
                    int.TryParse(Width.InnerText, out intWidth);
                }
                this.ReportMetadata.RenderOptionWidth = intWidth;

                if (Label != null) {
                    this.ReportMetadata.RenderOptionLabelFormat = Label.InnerText;
                }
                if (YLabel != null) {
                    this.ReportMetadata.RenderOptionYLabelFormat = YLabel.InnerText;
                }
                if (ToolTip != null) {
                    this.ReportMetadata.RenderOptionToolTipFormat = ToolTip.InnerText;
                }
            }
        }

        /// <summary>
        /// Picks the control type from the feature switches and ReportMetadata.ReportType, then
        /// loads its user control from the view path configured under that name. It copies the
        /// chart-specific options, initializes the control and adds it to parentControl.
        /// </summary>
        public virtual SelrifenBaseReportControl LoadReportControl(System.Web.UI.Control parentControl, Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria) {
            SelrifenBaseReportControl reportControl = new SelrifenBaseReportControl();
            bool isDashboardReport = false;

            // A report counts as a dashboard report only when a host dashboard exists and is
            // currently in dashboard view.
            TormeVan.Controls.DashboardFX.Dashboard Host = DashboardFXHelper.FindDashboard(this);
            if (Host != null) {
                isDashboardReport = Host.CurrentViewIsDashboard;
            }

            bool highChartsEnable = FeatureSwitchHelper.IsHighChartsEnabledForReport(reportGuid);
            bool highChartsForDashboardEnable = FeatureSwitchHelper.IsFeatureSwitchEnabled("HighChartsForDashboard");

            // HighCharts replaces every other type when it is enabled for this report. On a
            // dashboard, the HighChartsForDashboard switch must also be on; for example, an
            // enabled report in dashboard view with that switch off falls through to the switch
            // below.
            if (highChartsEnable && (!isDashboardReport || (isDashboardReport && highChartsForDashboardEnable))) {
                reportControl = (this.Page as MainPage).LoadControl(ApplicationConfiguration.Instance.GetViewItemByName("HighChartsControl").Value) as HighChartsControl;
                // The chart size comes from the screen resolution stored in the session, together
                // with the monitor's chart area.
                DashboardFXHelper.SetChartSizeByScreenResolution(Session["ScreenResolution"].ToString(), reportControl, this.ReportMetadata.ChartAreaAvailable);
                this.DisplayControl = reportControl;
                if (reportControl == null) return null;
                InitializeReportControl(reportControl, reportGuid, criteria);
                parentControl.Controls.Add(reportControl);
                return reportControl;
            }

            // ReportType is either "MasterDetail", set from the relations XML, or the base type
            // name.
            switch (this.ReportMetadata.ReportType) {
                case "MSPieChart":
                    reportControl = (this.Page as MainPage).LoadControl(ApplicationConfiguration.Instance.GetViewItemByName("MSPieChartControl").Value) as MSPieChartControl;
                    DashboardFXHelper.SetChartSizeByScreenResolution(Session["ScreenResolution"].ToString(), reportControl, this.ReportMetadata.ChartAreaAvailable);
                    ((MSPieChartControl)reportControl).RenderOptionToolTipFormat = this.ReportMetadata.RenderOptionToolTipFormat;
                    ((MSPieChartControl)reportControl).RenderOptionLabelFormat = this.ReportMetadata.RenderOptionLabelFormat;
                    break;
                case "MSBarChart":
                    reportControl = (this.Page as MainPage).LoadControl(ApplicationConfiguration.Instance.GetViewItemByName("MSBarChartControl").Value) as MSBarChartControl;
                    DashboardFXHelper.SetChartSizeByScreenResolution(Session["ScreenResolution"].ToString(), reportControl, this.ReportMetadata.ChartAreaAvailable);
                    ((MSBarChartControl)reportControl).IsStacked = this.ReportMetadata.IsStacked;
                    ((MSBarChartControl)reportControl).ColorMapping = this.ReportMetadata.ColorMapping;
                    ((MSBarChartControl)reportControl).RenderOptionToolTipFormat = this.ReportMetadata.RenderOptionToolTipFormat;
                    ((MSBarChartControl)reportControl).RenderOptionYLabelFormat = this.ReportMetadata.RenderOptionYLabelFormat;
                    break;
                case "MSLineChart":
                // Scatter charts use the line chart control.
                case "MSScatterChart":
                    reportControl = (this.Page as MainPage).LoadControl(ApplicationConfiguration.Instance.GetViewItemByName("MSLineChartControl").Value) as MSLineChartControl;
                    DashboardFXHelper.SetChartSizeByScreenResolution(Session["ScreenResolution"].ToString(), reportControl, this.ReportMetadata.ChartAreaAvailable);
                    ((MSLineChartControl)reportControl).StyleMapping = this.ReportMetadata.StyleMapping;
                    ((MSLineChartControl)reportControl).RenderOptionToolTipFormat = this.ReportMetadata.RenderOptionToolTipFormat;
                    ((MSLineChartControl)reportControl).RenderOptionYLabelFormat = this.ReportMetadata.RenderOptionYLabelFormat;
                    break;
                case "MasterDetail":
                case "MasterDetailTabularReport":
                case "CustomTabular":
                    reportControl = (this.Page as MainPage).LoadControl(ApplicationConfiguration.Instance.GetViewItemByName("MasterDetailJqGridControl").Value) as MasterDetailJqGridControl;
                    // Grids take the base type name as their control ID, and their size comes from
                    // the metadata's RenderOptions rather than from the screen resolution.
                    reportControl.ID = this.ReportMetadata.BaseType.Name;
                    reportControl.RenderOptionHeight = this.ReportMetadata.RenderOptionHeight;
                    reportControl.RenderOptionWidth = this.ReportMetadata.RenderOptionWidth;
                    break;
                // Any other type keeps the plain SelrifenBaseReportControl created at the top,
                // which is still initialized and added.
                default:
                    break;
            }

            // The as-casts above yield null when the loaded control is of another type; in that
            // case DisplayControl becomes null and nothing is added.
            this.DisplayControl = reportControl;
            if (reportControl == null) return null;
            InitializeReportControl(reportControl, reportGuid, criteria);

            parentControl.Controls.Add(reportControl);

            return reportControl;
        }

        /// <summary>
        /// Initialize Report Control for Report Monitor(derived from BaseMonitor)
        /// </summary>
        /// <param name="bbrc"></param> Report Control 
        /// <param name="derivedReportGuid"></param> Report GUID
        /// <param name="criteria"></param> criteria
        public virtual void InitializeReportControl(SelrifenBaseReportControl bbrc, Guid derivedReportGuid, Dictionary<string, QueryCriteriaItem> criteria) {
            bbrc.BaseType = this.ReportMetadata.BaseType;
            bbrc.RenderOptionLabelFormat = this.ReportMetadata.RenderOptionLabelFormat;
            bbrc.RenderOptionYLabelFormat = this.ReportMetadata.RenderOptionYLabelFormat;
            bbrc.AdditionalSettings = this.ReportMetadata.AdditionalSettings;
            // The control uses this GUID for its lazy Report fetch and to find its saved report in
            // the session through the Criteria getter.
            bbrc.DerivedReportGUID_ReportControl = derivedReportGuid;
            // Passing the cached report means the control's lazy Report getter does not fetch it
            // from the service again.
            bbrc.Report = this.ReportType;
            bbrc.Criteria = criteria;
        }

        /// <summary>
        /// Only tiles call this in LoadData; their session copy is refreshed from it when dashboard
        /// settings are in the session or no copy is stored yet.
        /// </summary>
        protected abstract SavedReport GetSavedReport();

        protected virtual bool SkipLoadReportControl() {
            // The posted __EVENTTARGET is compared case-insensitively, so any control ID
            // containing "UpdateCriteriaPanel" causes the skip.
            return this.Page.Request.Form["__EVENTTARGET"] != null && this.Page.Request.Form["__EVENTTARGET"].ToLower().Contains("UpdateCriteriaPanel".ToLower());
        }

        /// <summary>
        /// Assigned on every LoadReportControl call that reaches a control choice.
        /// </summary>
        public SelrifenBaseReportControl DisplayControl;
    }
}
