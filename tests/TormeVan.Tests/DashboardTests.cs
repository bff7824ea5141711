using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Customizing a dashboard (its tiles, who sees it) through the dashboard web methods.</summary>
    [Collection("TormeVanSite")]
    public class DashboardTests
    {
        private readonly SiteFixture _site;

        public DashboardTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void CustomizedDashboardKeepsItsTileAndIsOnlyTheUsers()
        {
            // The tile: the Zones Administration report's saved report (150_web_ui.sql).
            int savedReport = Convert.ToInt32(_site.Server.Scalar("SELECT savedreport_id FROM zrfx_savedreport WHERE savedreport_guid = '5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21'"));
            string name = "My zones " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.SignInAsAdmin();

            var saved = (Dictionary<string, object>)_site.Call("SetDashboardCustomization", new
            {
                dashboardDTO = new
                {
                    Sid = AppServerFixture.AdminSid,
                    Rolename = "Administrator",
                    AccessType = "ONLYME",
                    Dashboard = new { DashboardSettingsId = 0, DashboardName = name, type_dashboard = "STANDARD" },
                    Reports = new[] { new { SavedreportId = savedReport, TileNum = 1, TileControl = 0, WidgetType = "ChartBar" } },
                    DefaultForMe = true,
                },
            });
            Assert.True((bool)saved["Success"], (string)saved["Message"]);
            int id = (int)((Dictionary<string, object>)((Dictionary<string, object>)saved["dashboardDTO"])["Dashboard"])["DashboardSettingsId"];

            var list = ((IEnumerable)_site.Call("GetDashboardCustomizationList")).Cast<Dictionary<string, object>>();
            Assert.Contains(list, d => (int)d["DashboardSettingsId"] == id && (string)d["DashboardName"] == name);
            var dashboard = (Dictionary<string, object>)_site.Call("GetDashboardCustomizationDTO", new { id });
            Assert.Equal("ONLYME", dashboard["AccessType"]);
            var tile = Assert.Single(((IEnumerable)dashboard["Reports"]).Cast<Dictionary<string, object>>());
            Assert.Equal(savedReport, tile["SavedreportId"]);
            Assert.Equal("Zones Administration", tile["Name"]);
        }
    }
}
