using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class SavedReportTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");

        private readonly AppServerFixture _server;

        public SavedReportTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void UserSavesGetsListsAndDeletesSavedReport()
        {
            string name = "Zones " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var report = new SavedReport
            {
                reportderivedtype_id = _server.AsAdmin(c => c.GetReportByGUID(ZonesReport)).Id,
                reportderivedtype_guid = ZonesReport,
                savedreport_name = name,
                savedreport_guid = Guid.NewGuid(),
                savedreport_description = "Europe only",
                AccessSettings = -1,
                SchedulePriority = ESchedulePriority.Normal,
                criteria = new Dictionary<string, QueryCriteriaItem>
                {
                    ["Zones"] = new QueryCriteriaItem { Name = "Zones", Values = new List<object> { 42 } },
                    ["StartRow"] = new QueryCriteriaItem { Name = "StartRow", Values = new List<object> { 100 } },
                },
            };
            var saved = _server.AsAdmin(c => c.SaveReport(report, false));
            Assert.Equal(EDBResult.Success, saved.Value);
            Assert.Equal(EDBResult.NameCollision, _server.AsAdmin(c => c.SaveReport(report, false)).Value);

            SavedReport got = _server.AsAdmin(c => c.GetSavedReportById(saved.Key));
            Assert.Equal(name, got.savedreport_name);
            Assert.Equal(ZonesReport, got.reportderivedtype_guid);
            Assert.Equal(new object[] { 42 }, got.criteria["Zones"].Values.ToArray());
            Assert.False(got.criteria.ContainsKey("StartRow"));   // paging isn't saved

            Assert.Contains(_server.AsAdmin(c => c.GetAllSavedReports()), r => r.savedreport_id == saved.Key && r.savedreport_description == "Europe only");
            // A private report is its owner's alone.
            Assert.ThrowsAny<FaultException>(() => _server.Call(AppServerFixture.ReaderName, AppServerFixture.ReaderSid, c => c.GetSavedReportById(saved.Key)));
            Assert.DoesNotContain(_server.Call(AppServerFixture.ReaderName, AppServerFixture.ReaderSid, c => c.GetAllSavedReports()), r => r.savedreport_id == saved.Key);

            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.DeleteSavedReports(saved.Key)));
            Assert.DoesNotContain(_server.AsAdmin(c => c.GetAllSavedReports()), r => r.savedreport_id == saved.Key);
        }

        [Fact]
        public void ServerLogNamesTheOperationsError()
        {
            var fault = Assert.ThrowsAny<FaultException>(() => _server.AsAdmin(c => c.GetSavedReportById(424242)));
            Assert.Contains("Unable to find saved report id:424242", fault.Message);
            // The dispatcher runs the error handlers (which log) after it has sent the fault.
            SpinWait.SpinUntil(() => _server.Log().Contains("ERROR: Unable to find saved report id:424242"), 10000);
            Assert.Contains("ERROR: Unable to find saved report id:424242", _server.Log());
        }
    }
}
