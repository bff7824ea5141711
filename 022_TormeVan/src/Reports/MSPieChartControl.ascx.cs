/*
 * Renders a pie chart report as a "Loading..." placeholder and registers a client script block
 * that calls ChartStartupScript to draw it; OnInit first puts the report GUID in a hidden field.
 * Only the tooltip is configurable; the y-axis format and the color and style mappings are passed
 * as empty arguments. It uses RegisterClientScriptBlock, where the bar and line charts register
 * startup scripts. It renders nothing when either GUID is empty, and it swallows exceptions.
 */
using TormeVan.PelroRix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TormeVan.Reports
{
    public class MSPieChartControl : SelrifenBaseReportControl
    {
        protected HtmlInputHidden PieChartReportGUID;
        protected UpdatePanel ChartUpdatePanel;
        public MSChart Chart { get; set; }
        protected HtmlTableCell ChartContainer;
        protected Button updateChartButton;

        List<SelrifenGraphLegend> GraphData = new List<SelrifenGraphLegend>();
        DataSet chartData = new DataSet();
        Guid cacheGUID = System.Guid.NewGuid();
        private String tooltipText = "";


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            PieChartReportGUID.Value = DerivedReportGUID_ReportControl.ToString();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (DerivedReportGUID_ReportControl != Guid.Empty && CurrentWindowGuid != Guid.Empty)
            {
                try
                {
                    // Defaults to the item label and its percentage with at most two decimals,
                    // then JS-encodes the result for the single-quoted script argument.
                    tooltipText = GetTooltipFormat(string.IsNullOrEmpty(RenderOptionToolTipFormat) ? "<ITEM_LABEL>: <PERCENT_VALUE:0.##>%" : RenderOptionToolTipFormat);
                    tooltipText = HttpUtility.JavaScriptStringEncode(tooltipText);

                    // The server-side chart gets empty tooltip and y-axis formats; the tooltip
                    // reaches only the client script.
                    Chart = new MSChart(null, MSChart.ChartType.Pie, RenderOptionHeight, RenderOptionWidth, 0, "", "", "", null, null, false, "", Guid.Empty, true);
                    Chart.Titles[0].Text = "Loading...";
                    ChartContainer.Controls.Add(this.Chart);

                    String parentid = ChartContainer.ClientID;
                    // When the container ID embeds the N-form report GUID, the ID of the control
                    // three levels up is sent as the parent id.
                    if (parentid.Contains(DerivedReportGUID_ReportControl.ToString("N")))
                    {
                        parentid = this.Parent.Parent.Parent.ClientID;
                    }

                    /* DO NOT REMOVE */
                    ScriptManager.RegisterClientScriptBlock(ChartUpdatePanel, this.GetType(), System.Guid.NewGuid().ToString(),
                               "<script id=\"js" + ChartContainer.ClientID + "\"" + " type=\"text/javascript\">Selrifen.ReportEvents.ChartStartupScript('" +
                               Report.GUID.ToString() + "','" + cacheGUID.ToString() + "','" +
                               parentid + "','" + updateChartButton.ClientID + "', '" +
                               ChartContainer.ClientID + "','" + MSChart.ChartType.Pie.ToString() + "','" +
                               RenderOptionHeight.ToString() + "','" + RenderOptionWidth.ToString() + "','0','" + tooltipText + "','','" + HttpUtility.JavaScriptStringEncode(RenderOptionLabelFormat) + "','','','" +
                               HaveDrillDown.ToString() + "');" +
                               "</script>", false);
                }
                catch
                {
                }

            }
        }
    }
}
