using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class AlertTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");

        private readonly AppServerFixture _server;

        public AlertTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AdministratorConfiguresAlertAndListsItsOutcomes()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            var report = new SavedReport
            {
                reportderivedtype_id = _server.AsAdmin(c => c.GetReportByGUID(ZonesReport)).Id,
                reportderivedtype_guid = ZonesReport,
                savedreport_name = "Alerted " + suffix,
                savedreport_guid = Guid.NewGuid(),
                AccessSettings = -1,
                SchedulePriority = ESchedulePriority.Normal,
                criteria = new Dictionary<string, QueryCriteriaItem>(),
            };
            int savedReportId = _server.AsAdmin(c => c.SaveReport(report, false)).Key;

            AlertOutcomeType email = _server.AsAdmin(c => c.GetAlertOutcomeTypes()).Single(t => t.AlertOutcomeTypeID == (int)AlertTypes.EMAIL);
            var config = new AlertConfig
            {
                AlertName = "Zones " + suffix, AlertConfigTypeId = 1, CalculationType = "total", SavedReportId = savedReportId,
                SignalIfMoreThanCount = 3, AlertEmails = "ops@example.test", FileTypes = "PDF,csv,pdf", Enabled = true,
                OutcomeTypeId = email.AlertOutcomeTypeID, AlertPropertiesXml = "<Properties/>",
            };
            int id = _server.AsAdmin(c => c.AddAlertConfig(config));

            AlertConfig got = _server.AsAdmin(c => c.GetAlertConfigById(id));
            Assert.Equal((config.AlertName, savedReportId, 3, "pdf csv", AppServerFixture.AdminSid, AppServerFixture.AdminName),
                (got.AlertName, got.SavedReportId, got.SignalIfMoreThanCount, got.FileTypes, got.RunAsUser, got.UserName));
            Assert.True(got.GenerateEmail());
            got.SignalIfMoreThanCount = 5;
            got.Enabled = false;
            AlertConfig updated = _server.AsAdmin(c => c.UpdateAlertConfig(got));
            Assert.Equal((5, false), (updated.SignalIfMoreThanCount, updated.Enabled));
            Assert.Contains(_server.AsAdmin(c => c.GetAlertDataForAllAlerts()), a => a.AlertConfigId == id);
            Assert.Equal(1, _server.AsAdmin(c => c.GetSavedReportById(savedReportId)).associatedAlerts);

            Assert.Empty(_server.AsAdmin(c => c.GetFiredAlertsByConfigId(id)));
            Alert fired = _server.AsAdmin(c => c.AddAlert(new Alert { AlertConfigId = id }));
            Assert.Equal(new[] { fired.AlertId }, _server.AsAdmin(c => c.GetFiredAlertsByConfigId(id)).Select(a => a.AlertId).ToArray());

            _server.AsAdmin(c => c.DeleteAlertConfigById(id));
            Assert.DoesNotContain(_server.AsAdmin(c => c.GetAlertDataForAllAlerts()), a => a.AlertConfigId == id);
        }
    }
}
