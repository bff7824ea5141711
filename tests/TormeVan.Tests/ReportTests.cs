using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>A report through the web methods: criteria (SetWindowReportCriteria), the report (GetReport) and its grid
    /// (GetReportData), read by the application server's report stream into the site's local cache.</summary>
    [Collection("TormeVanSite")]
    public class ReportTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private static readonly Guid ZonesTemplate = new Guid("5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21");
        private static readonly Guid ZonesByTypeChart = new Guid("7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4");
        private readonly SiteFixture _site;

        public ReportTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void ZonesReportShowsTheZonesItsCriteriaChoose()
        {
            string type = "Sites " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web UI report test')", new SqlParameter("@type", type));
            _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT 'Lyon', 'l', 'Lyon', zonetype_id FROM zonetypes WHERE zonetypename = @type", new SqlParameter("@type", type));
            _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT 'Nice', 'n', 'Nice', zonetype_id FROM zonetypes WHERE zonetypename = @type", new SqlParameter("@type", type));
            int lyon = Convert.ToInt32(_site.Server.Scalar("SELECT z.zone_id FROM zones z JOIN zonetypes t ON t.zonetype_id = z.zonetype_id WHERE t.zonetypename = @type AND z.zonename = 'Lyon'", new SqlParameter("@type", type)));
            _site.SignInAsAdmin();
            Guid window = Guid.NewGuid(), cache = Guid.NewGuid();

            var zones = new { Name = "Zones", Values = new object[] { lyon }, DisplayValues = new[] { "Lyon" } };
            _site.Call("SetWindowReportCriteria", new { windowGuid = window, derivedReportGuid = ZonesReport, instanceID = "MasterTable", criteria = new Dictionary<string, object> { ["Zones"] = zones } });
            var report = (Dictionary<string, object>)_site.Call("GetReport", new { windowGuid = window, derivedReportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, lastQueued = "" });
            Assert.Equal("Zones Administration", report["Name"]);

            var grid = (Dictionary<string, object>)_site.Call("GetReportData", new { windowGuid = window, reportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 500 });
            var cells = ((IEnumerable)grid["Rows"]).Cast<Dictionary<string, object>>().Select(r => ((IEnumerable)r["Cell"]).Cast<object>().Select(c => c?.ToString()).ToList()).ToList();
            Assert.Contains(cells, c => c.Contains("Lyon") && c.Contains(type));
            Assert.DoesNotContain(cells, c => c.Contains("Nice"));
        }

        /// <summary>
        /// The report screen (opened by a saved report's link: a dashboard holding the report's monitor) shows the report's
        /// criteria and its grid; the grid's client script then reads the report (GetReport) and its rows (GetReportData)
        /// under the window, with the criteria the screen kept for it (the report's template: all zones).
        /// </summary>
        [Fact]
        public void ReportScreenShowsItsCriteriaAndAGridOfTheReportsRows()
        {
            string zone = "Arles " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@zone, 'web UI report screen test')", new SqlParameter("@zone", zone));
            _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT @zone, 'a', @zone, zonetype_id FROM zonetypes WHERE zonetypename = @zone",
                new SqlParameter("@zone", zone));
            _site.SignInAsAdmin();
            var window = new SiteWindow(_site);

            // The report's link opens its screen (MainMaster.RedirectToCustomReport).
            SiteWindow.Delta screen = window.Navigate("&&TargetView=CustomReportViewAction&&Ticket=" + ZonesTemplate);
            Assert.Null(screen.Error);
            Assert.StartsWith("Custom Report: Zones Administration - ", screen.Title);
            Assert.Matches("CriteriaFXItemHeader\">Zones<", screen.Body);
            Assert.Contains("Selrifen.MasterDetailJqGrid.StartupScript('" + ZonesReport + "'", screen.Body);

            Guid cache = Guid.NewGuid();
            var report = (Dictionary<string, object>)_site.Call("GetReport", new { windowGuid = window.Guid, derivedReportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, lastQueued = "" });
            Assert.Equal("Zones Administration", report["Name"]);
            var grid = (Dictionary<string, object>)_site.Call("GetReportData", new { windowGuid = window.Guid, reportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 500 });
            var cells = ((IEnumerable)grid["Rows"]).Cast<Dictionary<string, object>>().SelectMany(r => ((IEnumerable)r["Cell"]).Cast<object>().Select(c => c?.ToString()));
            Assert.Contains(zone, cells);
        }

        /// <summary>The chart of a report (GetChart): its rows drawn as an image, one bar a row, as tall as its value.</summary>
        [Fact]
        public void ChartReportDrawsABarForEachOfItsRows()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var zones = new List<object>();
            foreach (var (type, count) in new[] { ("A " + tag, 1), ("B " + tag, 3) })
            {
                _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web UI chart test')", new SqlParameter("@type", type));
                for (int i = 0; i < count; i++)
                {
                    _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT @zone, 'c', @zone, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                        new SqlParameter("@type", type), new SqlParameter("@zone", type + " " + i));
                    zones.Add(Convert.ToInt32(_site.Server.Scalar("SELECT zone_id FROM zones WHERE zonename = @zone", new SqlParameter("@zone", type + " " + i))));
                }
            }
            _site.SignInAsAdmin();
            Guid window = Guid.NewGuid(), cache = Guid.NewGuid();
            var criterion = new { Name = "Zones", Values = zones.ToArray(), DisplayValues = zones.Select(z => z.ToString()).ToArray() };
            _site.Call("SetWindowReportCriteria", new { windowGuid = window, derivedReportGuid = ZonesByTypeChart, instanceID = "Chart", criteria = new Dictionary<string, object> { ["Zones"] = criterion } });

            string html = (string)_site.Call("GetChart", new
            {
                windowGuid = window, derivedReportGuid = ZonesByTypeChart, instanceID = "Chart", cacheGuid = cache, readAllRowsBeforeRendering = true,
                type = "Bar2DSide", height = 300, width = 400, dpi = 0, tooltipText = "#VALX: #VALY", yAxisFormat = "{F0}", labelText = "", colorMapping = "",
                styleMapping = "", hasDrilldown = false, chartContainerID = "ChartContainer", isResizeEvent = false,
            });
            Match image = Regex.Match(html, "<img [^>]*src=\"data:image/png;base64,([^\"]+)\"");
            Assert.True(image.Success, html);
            using (var bitmap = new Bitmap(new MemoryStream(Convert.FromBase64String(image.Groups[1].Value))))
            {
                // The series' colour (the chart's first palette colour), column by column: the bars are the runs of columns
                // where it stands taller than the legend's swatch.
                int series = ColorTranslator.FromHtml("#418CF0").ToArgb();
                var heights = Enumerable.Range(0, bitmap.Width).Select(x => Enumerable.Range(0, bitmap.Height).Count(y => bitmap.GetPixel(x, y).ToArgb() == series)).ToList();
                var bars = new List<int>();
                for (int x = 0; x < heights.Count; x++)
                    if (heights[x] > 20 && (x == 0 || heights[x - 1] <= 20)) bars.Add(heights[x]);
                Assert.Equal(2, bars.Count);
                Assert.InRange((double)bars[1] / bars[0], 2.7, 3.3);
            }
        }
    }
}
