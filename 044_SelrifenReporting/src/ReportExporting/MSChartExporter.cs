/*
 * Renders one saved report's data as a chart image and returns it as a Bitmap. The chart kind
 * comes from the report base type name, refined by bar or line style criteria. Label formats,
 * per-column colours and per-column styles come from the report's shared metadata XML. A
 * measurement unit is taken from the first of several criteria keys present. Trends grouping
 * criteria can then override the X-axis interval before the chart is saved to memory and decoded.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Data.SQLite;
using System.Collections.Generic;
using Entities;
using Entities.Reports;
using AppServer.DataContracts;
using Common.Enums;

namespace Selrifen.Reporting.ReportExporting
{
    internal class MSChartExporter
    {
        public static Bitmap Export(SavedReport savedReport, Report report, ReportBaseType baseType, AdditionalInfoExportReport additionalInfo, int height, int width, int dpi, System.Web.UI.DataVisualization.Charting.ChartImageFormat chartImageFormat)
        {
            // The chart's data set comes from the additional info, not from the saved report.
            var rd = additionalInfo.reportData;

            var barStyle = "";
            // Only the first value of the entry is used; an entry with an empty value list throws
            // ArgumentOutOfRangeException.
            if (savedReport.criteria.ContainsKey("BarReportStyles"))
                barStyle = ((List<object>) savedReport.criteria["BarReportStyles"].Values)[0].ToString();

            var lineStyle = "";
            if (savedReport.criteria.ContainsKey("LineReportStyles"))
                lineStyle = ((List<object>) savedReport.criteria["LineReportStyles"].Values)[0].ToString();

            // Kept for base types not matched below, as well as for "mschart".
            var chartType = MSChart.ChartType.PerfMetrics;
            // Names are lower-cased first, e.g. "MSPieChart" matches "mspiechart".
            switch (baseType.Name.ToLower())
            {
                case "mspiechart":
                    chartType = MSChart.ChartType.Pie;
                    break;
                case "msbarchart":
                    // Only the two exact 2D style strings select 2D bars; any other or missing
                    // style, e.g. "", gives Bar3DStacked.
                    chartType = barStyle == "2D Stacked"? MSChart.ChartType.Bar2DStacked :
                        barStyle == "2D Side-by-side" ? MSChart.ChartType.Bar2DSide: 
                        MSChart.ChartType.Bar3DStacked;
                    break;
                case "mslinechart":
                    // Only "2D Line" gives Line2D; every other value, including no style, gives
                    // Line3D.
                    chartType = lineStyle == "2D Line" ? MSChart.ChartType.Line2D : MSChart.ChartType.Line3D;
                    break;
                case "mschart":
                    chartType = MSChart.ChartType.PerfMetrics;
                    break;
            }

            var xml = new XmlDocument();
            // Throws XmlException when the metadata is not well-formed XML.
            xml.LoadXml(report.SharedMetadataXml);

            var labelFormat = "";
            // Missing format nodes leave the format as an empty string.
            if (xml.SelectSingleNode("/root/ChartSettings/RenderOptions/LabelFormat") != null)
                labelFormat = xml.SelectSingleNode("/root/ChartSettings/RenderOptions/LabelFormat").InnerText;

            var yLabelFormat = "";
            if (xml.SelectSingleNode("/root/ChartSettings/RenderOptions/YLabelFormat") != null)
                yLabelFormat = xml.SelectSingleNode("/root/ChartSettings/RenderOptions/YLabelFormat").InnerText;

            //Build colormap by going through the columns
            var colorMap = new Dictionary<string, int>();
            // Colours are parsed as hex, e.g. "FF0000" becomes 16711680. A repeated Name makes
            // Dictionary.Add throw ArgumentException, and a missing attribute throws
            // NullReferenceException.
            var colorMapping = xml.SelectNodes("//ColorMapping/Column");
            if (colorMapping != null && colorMapping.Count > 0)
            {
                foreach (XmlNode column in colorMapping)
                {
                    colorMap.Add(column.Attributes["Name"].Value,
                        Convert.ToInt32(column.Attributes["Color"].Value, 16));
                }
            }

            //Build <String, String> map to hold the column name and the style 
            var styleMap = new Dictionary<string, string>();
            // Same rules as the colour map: duplicate names or missing attributes throw.
            var styleMapping = xml.SelectNodes("//StyleMapping/Column");
            if (styleMapping != null && styleMapping.Count > 0)
            {
                foreach (XmlNode column in styleMapping)
                {
                    styleMap.Add(column.Attributes["Name"].Value, column.Attributes["Style"].Value);
                }
            }

            var measurementUnit = GetMeasurementUnit(savedReport.criteria);

            var msChart = new MSChart(rd.DataSet, chartType, height, width, dpi, "", yLabelFormat, labelFormat, colorMap, styleMap,
                false, measurementUnit, default(Guid), true);

            // override max xaxis interval for custom end reason filtering from trends report
            if (savedReport.criteria != null && savedReport.criteria.ContainsKey("BackupTrendsUnits"))
            {
                // The first value is cast to the grouping enum. Days leaves the axis untouched;
                // Weeks and Months set the interval type. Any other non-Days unit keeps the
                // default type but still gets an interval of 1.
                var units = (SharedCommon.Constants.TrendsGroupingUnits.ETrendsGroupingUnits)((List<object>)savedReport.criteria["BackupTrendsUnits"].Values).First();

                if (units != SharedCommon.Constants.TrendsGroupingUnits.ETrendsGroupingUnits.Days)
                {
                    if (units == SharedCommon.Constants.TrendsGroupingUnits.ETrendsGroupingUnits.Weeks)
                    {
                        msChart.ChartAreas[0].AxisX.IntervalType =
                            System.Web.UI.DataVisualization.Charting.DateTimeIntervalType.Weeks;
                    }
                    else if (units == SharedCommon.Constants.TrendsGroupingUnits.ETrendsGroupingUnits.Months)
                    {
                        msChart.ChartAreas[0].AxisX.IntervalType =
                            System.Web.UI.DataVisualization.Charting.DateTimeIntervalType.Months;
                    }
                    msChart.ChartAreas[0].AxisX.Interval = 1;
                }
            }

            // The Bitmap is built over this stream, which GDI+ needs open for the bitmap's
            // lifetime, so it is not disposed here.
            var stream = new MemoryStream();
            msChart.SaveImage(stream, chartImageFormat);
            return new Bitmap(stream);
        }

        /// <summary>
        /// Checks keys in priority order: LargestXCount, then MeasurementUnit, then DurationUnits,
        /// and returns "" when none is present. For LargestXCount, "Media Volumes" maps to
        /// "Volumes" and any other value maps to "TB".
        /// </summary>
        private static string GetMeasurementUnit(Dictionary<string, QueryCriteriaItem> criteria)
        {
            var measurementUnit = "";

            if (criteria.ContainsKey("LargestXCount"))
                measurementUnit = ((List<object>)criteria["LargestXCount"].Values)[0].ToString() == "Media Volumes"
                    ? "Volumes"
                    : "TB";

            else if (criteria.ContainsKey("MeasurementUnit"))
                measurementUnit = ((List<object>) criteria["MeasurementUnit"].Values)[0].ToString();

            else if (criteria.ContainsKey("DurationUnits"))
                measurementUnit = ((List<object>) criteria["DurationUnits"].Values)[0].ToString();


            return measurementUnit;
        }

    }
}
