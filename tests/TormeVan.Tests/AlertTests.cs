using System;
using System.Collections.Generic;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>An alert on a saved report (the alert editor: SelrifenUI.asmx/SaveAlert, GetAlertConfigById, ValidateAlertName).</summary>
    [Collection("TormeVanSite")]
    public class AlertTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");

        private readonly SiteFixture _site;

        public AlertTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void AlertIsSavedReadBackAndItsNameTaken()
        {
            // The saved report the alert watches, stored through the application server.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            int savedReportId = _site.Server.AsAdmin(c => c.SaveReport(new SavedReport
            {
                reportderivedtype_id = c.GetReportByGUID(ZonesReport).Id,
                reportderivedtype_guid = ZonesReport,
                savedreport_name = "Alerted " + suffix,
                savedreport_guid = Guid.NewGuid(),
                AccessSettings = -1,
                SchedulePriority = ESchedulePriority.Normal,
                criteria = new Dictionary<string, QueryCriteriaItem>(),
            }, false)).Key;
            _site.SignInAsAdmin();
            string name = "Zones " + suffix;

            Assert.Equal(true, _site.Call("ValidateAlertName", new { alertName = name, alertConfigId = (int?)null }));
            object saved = _site.Call("SaveAlert", new
            {
                request = new
                {
                    AlertConfigTypeId = 1, AlertName = name, AlertEmails = "ops@example.test", SavedReportId = savedReportId,
                    SignalIfMoreThanCount = 3, FileTypes = "pdf", Enabled = true, CalculationType = "total",
                    OutcomeTypeId = (int)AlertTypes.EMAIL, AlertPropertiesXml = "<Properties/>",
                },
            });
            int id = Assert.IsType<int>(saved);

            var alert = (Dictionary<string, object>)_site.Call("GetAlertConfigById", new { alertConfigId = id });
            Assert.Equal(name, alert["AlertName"]);
            Assert.Equal(savedReportId, alert["SavedReportId"]);
            Assert.Equal(3, alert["SignalIfMoreThanCount"]);
            Assert.Equal("ops@example.test", alert["AlertEmails"]);
            // The name is taken now, except for the alert itself.
            Assert.Equal(false, _site.Call("ValidateAlertName", new { alertName = name, alertConfigId = (int?)null }));
            Assert.Equal(true, _site.Call("ValidateAlertName", new { alertName = name, alertConfigId = id }));
        }
    }
}
