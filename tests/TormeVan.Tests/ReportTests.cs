using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>A report through the web methods: criteria (SetWindowReportCriteria), the report (GetReport) and its grid
    /// (GetReportData), read by the application server's report stream into the site's local cache.</summary>
    [Collection("TormeVanSite")]
    public class ReportTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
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
    }
}
