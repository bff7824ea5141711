/*
 * Renders a bar chart report as a placeholder chart titled "Loading..." and registers a client
 * startup script that calls Selrifen.ReportEvents.ChartStartupScript to draw the real chart.
 * OnInit writes the report GUID into a hidden field. OnPreRender then resolves the tooltip, the
 * y-axis format, the bar style and the color mapping, and passes them as script arguments. Nothing
 * is rendered unless both the derived report GUID and the window GUID are set. Any exception
 * during rendering is swallowed, which can leave the container empty or partly filled.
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
    public class MSBarChartControl : SelrifenBaseReportControl
    {
        protected HtmlInputHidden BarChartReportGUID;
        protected UpdatePanel ChartUpdatePanel;
        protected HtmlTableCell ChartContainer;
        protected Button updateChartButton;

        public MSChart Chart { get; set; }

        private List<SelrifenGraphLegend> GraphData = new List<SelrifenGraphLegend>();
        /// <summary>
        /// A new GUID for each control instance, passed to the client script right after the report
        /// GUID.
        /// </summary>
        private Guid cacheGUID = System.Guid.NewGuid(); 
        String barType = "";
        private String tooltipText = "";
        private String yAxisFormat = "";
        private string _colorMapping = "";

        private MSChart.ChartType chartType = MSChart.ChartType.Bar3DStacked;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            BarChartReportGUID.Value = DerivedReportGUID_ReportControl.ToString();
        }

        /// <summary>
        /// Builds the JSON by hand with numeric values, e.g. a single entry A→3 gives {"A": 3};
        /// null or empty input gives an empty string, so the script gets an empty argument.
        /// </summary>
        private string MyDictionaryToJSON(Dictionary<string, int> dict)
        {
            if (dict == null || dict.Count == 0)
            {
                return "";
            }
            var entries = dict.Select(d => string.Format("\"{0}\": {1}", d.Key, d.Value));
            return "{" + string.Join(",", entries) + "}";
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (DerivedReportGUID_ReportControl != Guid.Empty && CurrentWindowGuid != Guid.Empty)
            {
                try
                {
                    // The default tooltip shows the item label and its percentage with at most two
                    // decimals; it is JS-encoded because it sits inside a single-quoted script
                    // argument.
                    tooltipText = GetTooltipFormat(string.IsNullOrEmpty(RenderOptionToolTipFormat) ? "<ITEM_LABEL>: <PERCENT_VALUE:0.##>%" : RenderOptionToolTipFormat);
                    tooltipText = HttpUtility.JavaScriptStringEncode(tooltipText);
                    // {F3} is the y-axis label format used when no render option supplies one.
                    yAxisFormat = string.IsNullOrEmpty(RenderOptionYLabelFormat) ? "{F3}" : RenderOptionYLabelFormat;
                    yAxisFormat = HttpUtility.JavaScriptStringEncode(yAxisFormat);

                    // Only the first value of the style criterion is read. Any style other than
                    // the two 2D names or a chart type's name falls back to 3D stacked.
                    if (Criteria.ContainsKey("BarReportStyles"))
                    {
                        barType = Criteria["BarReportStyles"].Values[0].ToString();
                    }

                    if (barType == "2D Stacked")
                    {
                        chartType = MSChart.ChartType.Bar2DStacked;
                    }
                    else if (barType == "2D Side-by-side")
                    {
                        chartType = MSChart.ChartType.Bar2DSide;
                    }
                    // A chart type chosen by its name (the chart type criterion, ChartTypeCriteriaControl).
                    else if (Enum.IsDefined(typeof(MSChart.ChartType), barType))
                    {
                        chartType = (MSChart.ChartType)Enum.Parse(typeof(MSChart.ChartType), barType);
                    }
                    else
                    {
                        chartType = MSChart.ChartType.Bar3DStacked;
                    }

                    _colorMapping = MyDictionaryToJSON(ColorMapping);

                    // The server-side chart is always built as 3D stacked with a loading title;
                    // the resolved chartType reaches only the client script.
                    Chart = new MSChart(null, MSChart.ChartType.Bar3DStacked, RenderOptionHeight, RenderOptionWidth, 0, tooltipText, yAxisFormat, "", null, null, false, "", Guid.Empty, true);
                    Chart.Titles[0].Text = "Loading...";
                    this.ChartContainer.Controls.Add(this.Chart);

                    String parentid = ChartContainer.ClientID;
                    // When the container's client ID contains the report GUID in N form (32 hex
                    // digits, no dashes), the client ID of the control three levels up is sent as
                    // the parent id instead.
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
                               yAxisFormat + "','" + HttpUtility.JavaScriptStringEncode(RenderOptionLabelFormat) + "','" + HttpUtility.JavaScriptStringEncode(_colorMapping) + "','','" + HaveDrillDown.ToString() + "');" +
                               "</script>", false);
                }
                catch
                {


                }
            }

        }
    }
}
