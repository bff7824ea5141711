/*
 * Base class for the report user controls. BaseMonitor copies metadata into it and sets
 * DerivedReportGUID_ReportControl, Report and Criteria; the properties then read the session's
 * saved reports, the service configuration and the report XML lazily. isAutoLoad and isSavedReport
 * feed the startup scripts of derived controls. CreateLegend builds an HTML legend table for chart
 * data, and IsReportDataEmpty checks a report result for rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Linq;
using AppServer.DataContracts;
using TormeVan.PelroRix;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.Controls.DashboardFX;
using SharedCommon;


namespace TormeVan.Reports {
    /// <summary>
    /// One legend entry; CreateLegend reads its colour, legend text and tooltip.
    /// </summary>
    public class SelrifenGraphLegend {
        public string ItemValue;
        public string LegendValue;
        public Color BackColor;
        public double DataValue;
        public double PercentageValue;
        public string ToolTip;
    }

    public class SelrifenBaseReportControl : TormeVan.Base.SelrifenBaseViewControl {

        #region Properties

        /// <summary>
        /// This GUID is the key for the lazy Report fetch and the session saved report lookup;
        /// Guid.Empty makes HaveDrillDown false.
        /// </summary>
        public Guid DerivedReportGUID_ReportControl { get; set; }

        private Dictionary<string, QueryCriteriaItem> _criteria;
        public Dictionary<string, QueryCriteriaItem> Criteria {
            get {
                SavedReport savedReport;
                // Inside a report monitor, when the session holds a saved report for this GUID,
                // the session criteria overwrite the field. A value set directly is returned only
                // when that lookup finds nothing.
                if (DashboardFXHelper.FindReportMonitor(this) != null && SessionContainer.ContainsSavedReport(this.CurrentWindowGuid, this.DerivedReportGUID_ReportControl)) {
                    savedReport = SessionContainer.GetSavedReport(this.CurrentWindowGuid, this.DerivedReportGUID_ReportControl);
                    _criteria = savedReport.criteria;
                }
                return _criteria;
            }
            set { _criteria = value; }
        }

        public string AdditionalSettings { get; set; }
        public int RenderOptionHeight { get; set; }
        public int RenderOptionWidth { get; set; }
        public System.Drawing.Font RenderOptionFont { get; set; }
        public string RenderOptionLabelFormat { get; set; }
        public string RenderOptionYLabelFormat { get; set; }
        public string RenderOptionToolTipFormat { get; set; }
        public Dictionary<string, int> ColorMapping { get; set; }
        public Dictionary<string, string> StyleMapping { get; set; }
        public bool IsStacked { get; set; }
        public ReportBaseType BaseType { get; set; }

        private Report _report;
        public Report Report {
            get {
                // Fetched from the service on the first read and then cached; a later change to
                // DerivedReportGUID_ReportControl does not cause a new fetch unless Report is set
                // again.
                return this._report ?? (this._report = ClientExecutorHolder.Holder.Client.GetReportByGUID(this.DerivedReportGUID_ReportControl, false));
            }
            set { this._report = value; }
        }

        protected bool IsReportGuidEmpty {
            get {
                return this.DerivedReportGUID_ReportControl == Guid.Empty;
            }
        }

        //the session info is used to check if this report is in session
        public bool isSavedReport {
            // Only the first saved report in the enumeration decides the result: true when it is
            // not a template. With no saved reports for this window and report, the result is
            // false.
            get {
                Dictionary<string, SavedReport> savedReports = SessionHelper.Container.GetSavedReports(this.CurrentWindowGuid, this.Report.GUID);
                if (savedReports.Count() > 0) {
                    foreach (KeyValuePair<string, SavedReport> kvp in savedReports) {
                        return !(kvp.Value as SavedReport).isTemplate;
                    }
                }
                return false;
            }
        }

        public bool isAutoLoad {
            get {
                // check appsetting first, it is global setting
                string AutoLoadReportEnabled = ClientExecutorHolder.Holder.Client.GetConfigParam("AutoLoadReportEnabled", false);
                // A missing or empty global setting counts as enabled; a value other than true or
                // false makes Convert.ToBoolean throw a FormatException.
                if (string.IsNullOrEmpty(AutoLoadReportEnabled) || Convert.ToBoolean(AutoLoadReportEnabled)) {
                    return true;
                }
                // report level setting
                XElement additionalSettings = (XElement)XElement.Parse(Report.SharedMetadataXml).Element(XName.Get("AdditionalSettings"));
                // AdditionalSettings is found only as a direct child of the metadata root, and its
                // AutoLoad attribute must read "true" in any letter case.
                if (additionalSettings != null) {
                    XAttribute autoLoad = additionalSettings.Attribute(XName.Get("AutoLoad"));
                    if (autoLoad != null && autoLoad.Value.ToLower().Equals("true")) {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool HaveDrillDown
        {
            get
            {
                var haveDrillDown = false;
                // An empty GUID returns false without touching Report.
                if (!this.IsReportGuidEmpty)
                {
                    XmlDocument RelationXML = new XmlDocument();
                    RelationXML.LoadXml(this.Report.RelationsXml);

                    // The inner "//Conditions" path is absolute, so this matches when some
                    // RelatedReport exists and no Condition anywhere in the relations XML has
                    // AllowsToDrillDown="false"; a single such condition turns drill-down off for
                    // the whole report.
                    XmlNode drillDown = RelationXML.SelectSingleNode("//RelatedReport[not(//Conditions/Condition/@AllowsToDrillDown=\"false\")]");
                    if (drillDown != null)
                    {
                        haveDrillDown = true;
                    }
                }
                return haveDrillDown;
            }
        }

        public string GetTooltipFormat(string tooltipFormat)
        {
            // When drill-down is available, the localized DrillDownTooltip text is appended after
            // a newline.
            if (!this.HaveDrillDown)
            {
                return tooltipFormat;
            }
            else
            {
                return string.Format("{0}\n{1}", tooltipFormat, Resources.Texts.DrillDownTooltip);
            }
        }

        /// <summary>
        /// Stored the status of checkbox EnabledReportCache
        /// </summary>
        public bool EnabledReportCache { get; set; }

        /// <summary>
        /// Builds a fixed-layout table with a colour swatch cell and a label cell for each item,
        /// starting a new row after maxItemsPerRow items; an empty list returns the table with one
        /// empty row.
        /// </summary>
        protected virtual HtmlTable CreateLegend(List<SelrifenGraphLegend> graphData) {
            HtmlTable legend = new HtmlTable();
            legend.Width = "100%";
            legend.Style.Add("table-layout", "fixed");
            HtmlTableRow legendRow = new HtmlTableRow();
            legend.Rows.Add(legendRow);
            int legendCount = 0;

            bool isDashboardReport = false;
            TormeVan.Controls.DashboardFX.Dashboard Host = DashboardFXHelper.FindDashboard(this);
            if (Host != null) {
                isDashboardReport = Host.CurrentViewIsDashboard;
            }

            bool isSLAReport = (SharedCommon.Constants.ReportGUIDs.SLATrendsPie == DerivedReportGUID_ReportControl);
            bool isSLATrends = (SharedCommon.Constants.ReportGUIDs.SLATrends == DerivedReportGUID_ReportControl);

            // Dashboard legends fit 3 items per row with 10 px swatches; other legends fit 4 per
            // row with 16 px swatches.
            int maxItemsPerRow = (isDashboardReport) ? 3 : 4;
            foreach ( var item in graphData) {
                legendCount++;
                Panel panel = new Panel();
                int panelSize = (isDashboardReport) ? 10 : 16;
                panel.Width = Unit.Pixel(panelSize);
                panel.Height = Unit.Pixel(panelSize);
                panel.BackColor = item.BackColor;
                panel.Style.Add("margin", "3px 1px 3px 1px");
                Label label = new Label();
                label.Text = item.LegendValue;
                label.ToolTip = item.ToolTip;
                label.Style.Add("padding", "3px 6px 3px 0");
                label.Style.Add("text-align", "left");
                label.Style.Add("overflow", "hidden");

                // The font is made smaller when the items fill a row or the legend is on a
                // dashboard; SLA trend reports outside a dashboard keep the normal size.
                bool reduceFontSize = graphData.Count >= maxItemsPerRow || isDashboardReport;

                if (!isDashboardReport && 
                    (isSLATrends || isSLAReport)) {
                    reduceFontSize = false;
                }

                if (reduceFontSize) {
                    label.Style.Add("font-size", "smaller");
                }

                // legendCount counts from 1 within each row; for example, with 4 per row the fifth
                // item sees 5 > 4, starts a new row and resets the count to 1.
                if (legendCount > maxItemsPerRow) {
                    legendRow = new HtmlTableRow();
                    legend.Rows.Add(legendRow);
                    legendCount = 1;
                }

                HtmlTableCell panelCell = new HtmlTableCell();
                panelCell.Width = "3%";
                panelCell.Controls.Add(panel);
                HtmlTableCell labelCell = new HtmlTableCell();
                labelCell.Align = "left";
                // Each label gets an equal share of 100% minus the 3% swatch cell. For example, 4
                // per row with 6 items gives floor(100/4 - 3) = 22%, and 2 items on a dashboard
                // gives floor(50 - 3) = 47%.
                labelCell.Width = Convert.ToString((int)Math.Floor((100.0 / Math.Min(maxItemsPerRow, graphData.Count)) - 3)) + "%";
                labelCell.Controls.Add(label);
                legendRow.Cells.Add(panelCell);
                legendRow.Cells.Add(labelCell);
            }
            return legend;
        }
        #endregion

        


        /// <summary>
        /// Determines whether this report data has any rows.  Assumes it has one table in the dataset.
        /// </summary>
        /// <param name="reportData"></param>
        /// <returns>True or False</returns>
        public static bool IsReportDataEmpty(ReportData reportData) {
            // The tests short-circuit in order, so a null reportData or an empty table list is
            // never indexed; only the first table is checked for rows.
            return (
              reportData == null ||
              reportData.DataSet.Tables.Count == 0 ||
              reportData.DataSet.Tables[0] == null ||
              reportData.DataSet.Tables[0].Rows.Count == 0
              );
        }
    }
}
