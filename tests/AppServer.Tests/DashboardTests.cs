using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Entities;
using Entities.Dashboards;
using Entities.Reports;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class DashboardTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");

        private readonly AppServerFixture _server;

        public DashboardTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void UserCustomizesOwnDashboard()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            var report = new SavedReport
            {
                reportderivedtype_id = _server.AsAdmin(c => c.GetReportByGUID(ZonesReport)).Id,
                reportderivedtype_guid = ZonesReport,
                savedreport_name = "Tile " + suffix,
                savedreport_guid = Guid.NewGuid(),
                savedreport_description = "zones tile",
                AccessSettings = -1,
                SchedulePriority = ESchedulePriority.Normal,
                criteria = new Dictionary<string, QueryCriteriaItem>(),
            };
            int savedReportId = _server.AsAdmin(c => c.SaveReport(report, false)).Key;

            var dashboard = new DashboardDTO
            {
                Sid = AppServerFixture.AdminSid,
                Rolename = "Administrator",
                AccessType = EnumDashboardAccessType.ONLYME.ToString(),
                Dashboard = new DashboardCustomization { DashboardName = "Mine " + suffix, type_dashboard = "NORMAL" },
                Reports = { new DashboardReportDTO { SavedreportId = savedReportId, TileNum = 1, TileControl = 3, PreferredWidth = 2 } },
                DefaultForMe = true,
            };
            var saved = _server.AsAdmin(c => c.SetDashboardCustomization(dashboard));
            Assert.True(saved.Success, saved.Message);
            int id = saved.dashboardDTO.Dashboard.DashboardSettingsId;
            Assert.False(_server.AsAdmin(c => c.SetDashboardCustomization(dashboard)).Success);   // its name is taken

            var mine = _server.AsAdmin(c => c.GetAllDashboardsCustomizationWithDefaultDefinition(AppServerFixture.AdminSid, "Administrator"));
            Assert.Contains(mine.Dashboards, d => d.DashboardSettingsId == id);
            Assert.Equal(id, mine.IdDashboardDefault);
            Assert.DoesNotContain(_server.AsAdmin(c => c.GetDashboardCustomizationList(AppServerFixture.ReaderSid, "Restricted User")), d => d.DashboardSettingsId == id);

            DashboardDTO got = _server.AsAdmin(c => c.GetDashboardCustomizationDTO(AppServerFixture.AdminSid, "Administrator", id));
            Assert.Equal("ONLYME", got.AccessType);
            Assert.True(got.DefaultForMe);
            var tile = got.Reports.Single();
            Assert.Equal(("Tile " + suffix, "zones tile", 3, 2), (tile.Name, tile.Description, tile.TileControl, tile.PreferredWidth));

            // A dashboard can go only while another custom one stays, so another is made first.
            dashboard.Dashboard = new DashboardCustomization { DashboardName = "Other " + suffix, type_dashboard = "NORMAL" };
            dashboard.DefaultForMe = false;
            Assert.True(_server.AsAdmin(c => c.SetDashboardCustomization(dashboard)).Success);
            Assert.True(_server.AsAdmin(c => c.RemoveDashboardCustomization(id)).Success);
            Assert.DoesNotContain(_server.AsAdmin(c => c.GetDashboardCustomizationList(AppServerFixture.AdminSid, "Administrator")), d => d.DashboardSettingsId == id);
        }
    }
}
