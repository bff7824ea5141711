using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AppServer.DataContracts;
using Common.Enums;
using Entities;
using Entities.Reports;
using Selrifen.Reporting.ReportExporting;
using Xunit;

namespace Selrifen.Reporting.Tests
{
    /// <summary>
    /// A bar chart report exported as BLL does (ReportExporter.Create on an "msbarchart" report):
    /// the page carries the chart picture drawn from the report's data and colour mapping.
    /// </summary>
    public class ChartTests
    {
        private static readonly string OutDir = Path.Combine(Path.GetDirectoryName(typeof(ChartTests).Assembly.Location), "exports");

        [Fact]
        public void Bar_chart_export_draws_each_series_in_its_mapped_colour()
        {
            var data = new DataTable();
            data.Columns.Add("Day", typeof(string));
            data.Columns.Add("Success", typeof(int));
            data.Columns.Add("Failure", typeof(int));
            data.Rows.Add("1/2", 40, 3);
            data.Rows.Add("1/3", 38, 6);
            data.Rows.Add("1/4", 44, 1);
            var dataSet = new DataSet();
            dataSet.Tables.Add(data);

            var report = new Report
            {
                Id = 2, Name = "Backup status", ReportBaseTypeId = 2,
                SharedMetadataXml = "<root><ChartSettings><RenderOptions><YLabelFormat>{D}</YLabelFormat></RenderOptions>" +
                                    "<ColorMapping><Column Name=\"Success\" Color=\"2EA043\" /><Column Name=\"Failure\" Color=\"D62828\" /></ColorMapping>" +
                                    "</ChartSettings></root>"
            };
            var barType = new ReportBaseType { Id = 2, Name = "MSBarChart" };
            var saved = new SavedReport
            {
                reportderivedtype_id = 2, savedreport_name = "Backup status by day",
                criteria = new Dictionary<string, QueryCriteriaItem>
                {
                    { "BarReportStyles", new QueryCriteriaItem { Values = new List<object> { "2D Stacked" } } },
                    { "MeasurementUnit", new QueryCriteriaItem { Values = new List<object> { "Jobs" } } }
                }
            };
            var info = new AdditionalInfoExportReport
            {
                rep = report, repType = barType,
                reports = new List<Report> { report }, repTypes = new List<ReportBaseType> { barType },
                reportData = new ReportData(dataSet),
                timestamp = " generated at 2024-01-05 08:00",
                IsHighChartsExportEnabled = false,
                Use2020ReportIcons = true, UseNewLookInEmailAndExports = true
            };

            string html;
            using (var stream = ReportExporter.Create(new[] { saved }, "htm", null, info, EReportDataActionType.Export).Export())
            using (var reader = new StreamReader(stream))
                html = reader.ReadToEnd();

            var png = Convert.FromBase64String(Regex.Match(html, "class=\"chartcell\"><img src=\"data:image/png;base64,([^\"]+)\"").Groups[1].Value);
            Directory.CreateDirectory(OutDir);
            File.WriteAllText(Path.Combine(OutDir, "chart.htm"), html);
            File.WriteAllBytes(Path.Combine(OutDir, "chart.png"), png);

            using (var chart = new Bitmap(new MemoryStream(png)))
            {
                Assert.Equal(800, chart.Width);
                Assert.Equal(379, chart.Height);
                var colours = new HashSet<int>();
                for (int x = 0; x < chart.Width; x += 2)
                    for (int y = 0; y < chart.Height; y += 2)
                        colours.Add(chart.GetPixel(x, y).ToArgb() & 0xFFFFFF);
                Assert.Contains(0x2EA043, colours);
                Assert.Contains(0xD62828, colours);
            }
        }

        [Fact]
        public void HighCharts_dashboard_export_shows_the_chart_of_each_saved_report()
        {
            Directory.CreateDirectory(OutDir);
            var png = Path.Combine(OutDir, "highchart.png");
            var report = new Report { Id = 2, Name = "Backup status", ReportBaseTypeId = 2, SharedMetadataXml = "<root/>" };
            var barType = new ReportBaseType { Id = 2, Name = "MSBarChart" };
            var info = new AdditionalInfoExportReport
            {
                rep = report, repType = barType, reports = new List<Report> { report }, repTypes = new List<ReportBaseType> { barType },
                IsHighChartsExportEnabled = true, outputFileName = png, timestamp = " generated at 2024-01-05 08:00"
            };
            var saved = new[] { "Day", "Week" }.Select(n => new SavedReport { reportderivedtype_id = 2, savedreport_name = n, criteria = new Dictionary<string, QueryCriteriaItem>() }).ToArray();

            using (var bitmap = new Bitmap(40, 20))
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            string html;
            using (var reader = new StreamReader(ReportExporter.Create(saved, "htm", null, info, EReportDataActionType.Export).Export()))
                html = reader.ReadToEnd();
            Assert.Equal(2, Regex.Matches(html, "class=\"chartcell\"><img src=\"data:image/png;base64,").Count);

            using (var bitmap = new Bitmap(40, 20))
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            var pdf = new iTextSharp.text.pdf.PdfReader(ReportExporter.Create(saved, "pdf", null, info, EReportDataActionType.Export).Export());
            Assert.Equal(2, pdf.NumberOfPages);
            Assert.False(File.Exists(png));
        }
    }
}
