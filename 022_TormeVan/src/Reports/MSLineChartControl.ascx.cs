/*
 * Renders a line chart report as a "Loading..." placeholder chart plus a client startup script
 * that calls ChartStartupScript. OnInit stores the report GUID in a hidden field. OnPreRender
 * picks the tooltip and y-axis formats, the 2D or 3D line style and a style mapping, then
 * registers the script. Unlike the bar chart, the server-side chart here is built with the
 * resolved chart type. Nothing is rendered unless both GUIDs are set, and exceptions are
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.DataVisualization.Charting;
using System.Data.SqlClient;
using TormeVan.PelroRix;
using Newtonsoft.Json;
using System.Web.Script.Serialization;

namespace TormeVan.Reports
{
    public class MSLineChartControl : SelrifenBaseReportControl
    {
        protected HtmlInputHidden LineChartReportGUID;
        protected UpdatePanel ChartUpdatePanel;
        protected HtmlTableCell ChartContainer;
        protected Button updateChartButton;

        public MSChart Chart { get; set; }

        private Guid cacheGUID = System.Guid.NewGuid(); 
        String lineType = "";
        private String tooltipText = "";
        private String yAxisFormat = "";
        private string _styleMapping = "";

        private MSChart.ChartType chartType = MSChart.ChartType.Line2D;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            LineChartReportGUID.Value = DerivedReportGUID_ReportControl.ToString();
        }

        /// <summary>
        /// Quotes every value as a string, e.g. a single entry A→x gives {"A": "x"}; null or empty
        /// input yields an empty string.
        /// </summary>
        private string MyDictionaryToJSON(Dictionary<string, string> dict)
        {
            if (dict == null || dict.Count == 0)
            {
                return "";
            }
            var entries = dict.Select(d => string.Format("\"{0}\": \"{1}\"", d.Key, d.Value));
            return "{" + string.Join(",", entries) + "}";
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (DerivedReportGUID_ReportControl != Guid.Empty && CurrentWindowGuid != Guid.Empty)
            {
                try
                {
                    // The default tooltip shows the item label and its raw value, not the
                    // percentage used by the bar and pie charts.
                    tooltipText = GetTooltipFormat(string.IsNullOrEmpty(RenderOptionToolTipFormat) ? "<ITEM_LABEL>: <VALUE>" : RenderOptionToolTipFormat);
                    tooltipText = HttpUtility.JavaScriptStringEncode(tooltipText);
                    yAxisFormat = string.IsNullOrEmpty(RenderOptionYLabelFormat) ? "{F3}" : RenderOptionYLabelFormat;
                    yAxisFormat = HttpUtility.JavaScriptStringEncode(yAxisFormat);

                    if (Criteria.ContainsKey("LineReportStyles"))
                    {
                        // Only the first value of the style criterion is read; any value other
                        // than the two recognized names keeps Line2D from the field initializer.
                        lineType = Criteria["LineReportStyles"].Values[0].ToString();
                    }

                    if (lineType == "2D Line")
                    {
                        chartType = MSChart.ChartType.Line2D;
                    }
                    else if (lineType == "3D Line")
                    {
                        chartType = MSChart.ChartType.Line3D;
                    }

                        // In the script, the style mapping goes in the argument after an empty
                        // color-mapping slot, the reverse of the bar chart's argument order.
                        _styleMapping = MyDictionaryToJSON(StyleMapping);

                    Chart = new MSChart(null, chartType, RenderOptionHeight, RenderOptionWidth, 0, tooltipText, yAxisFormat, "", null, null, true, "", Guid.Empty, true);
                    Chart.Titles[0].Text = "Loading...";
                    this.ChartContainer.Controls.Add(this.Chart);

                    String parentid = ChartContainer.ClientID;
                    // Same parent-id substitution as the bar chart: a container ID holding the
                    // N-form report GUID is replaced by the ID of the control three levels up.
                    if (parentid.Contains(DerivedReportGUID_ReportControl.ToString("N")))
                    {
                        parentid = this.Parent.Parent.Parent.ClientID;
                    }

                    /* DO NOT REMOVE */
                    ScriptManager.RegisterStartupScript(ChartUpdatePanel, this.GetType(), System.Guid.NewGuid().ToString(),
                               "<script id=\"js" + ChartContainer.ClientID + "\"" + " type=\"text/javascript\">Selrifen.ReportEvents.ChartStartupScript('" +
                               Report.GUID.ToString() + "','" + cacheGUID.ToString() + "','" +
                               parentid + "','" + updateChartButton.ClientID +
                               "', '" + ChartContainer.ClientID + "','" +
                               chartType.ToString() + "','" + RenderOptionHeight.ToString() + "','" + RenderOptionWidth.ToString() + "','0','" + tooltipText + "','" +
                               yAxisFormat + "','" + HttpUtility.JavaScriptStringEncode(RenderOptionLabelFormat) + "','','" + HttpUtility.JavaScriptStringEncode(_styleMapping) + "','" + HaveDrillDown.ToString() + "');" +
                               "</script>", false);
                }
                catch
                {
                }
            }

        }
    }
}
