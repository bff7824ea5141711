using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AppServer.DataContracts;
using Common.Enums;
using Entities;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class ReportTests
    {
        /// <summary>The zones administration report, which the web API (145) reads the zones from.</summary>
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");

        private readonly AppServerFixture _server;

        public ReportTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ZonesReportReturnsZonesMade()
        {
            string typeName = "Region" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _server.AsAdmin(c => c.AddZoneType(new ZoneType { Name = typeName, Description = "report test", UserZoneAssignmentType = EUserZoneAssignmentType.InChargeOf }));
            int typeId = _server.ZoneTypeId(typeName);
            var europe = new Zone { Name = "Europe", TypeId = typeId, UserZoneAssignmentType = EUserZoneAssignmentType.InChargeOf };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref europe)));
            var paris = new Zone { Name = "Paris", TypeId = typeId, ParentId = europe.ID, UserZoneAssignmentType = EUserZoneAssignmentType.InChargeOf };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref paris)));

            var all = Rows(_server.AsAdmin(c => c.GetReportData(ZonesReport, new Dictionary<string, QueryCriteriaItem>())), typeName);
            Assert.Equal(new[] { 0, europe.ID, paris.ID }, all.Select(r => (int)r["zone_id"]).OrderBy(i => i).ToArray());
            var parisRow = all.Single(r => (int)r["zone_id"] == paris.ID);
            Assert.Equal((typeName + @"\Europe\Paris", europe.ID, "z" + europe.ID), ((string)parisRow["fqzonename"], (int)parisRow["zoneparent_id"], (string)parisRow["parent"]));

            // The Zones criterion keeps the zones named (and their type's row).
            var criteria = new Dictionary<string, QueryCriteriaItem> { ["Zones"] = new QueryCriteriaItem { Name = "Zones", Values = new List<object> { paris.ID } } };
            var some = Rows(_server.AsAdmin(c => c.GetReportData(ZonesReport, criteria)), typeName);
            Assert.Equal(new[] { 0, paris.ID }, some.Select(r => (int)r["zone_id"]).OrderBy(i => i).ToArray());
        }

        /// <summary>Under the level 'Restricted Users Only' a Standard User in charge of no zone still sees every zone.</summary>
        [Fact]
        public void RestrictedUsersOnlyLevelDoesNotZoneFilterStandardUsers()
        {
            string typeName = "Area" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _server.AsAdmin(c => c.AddZoneType(new ZoneType { Name = typeName, Description = "level test", UserZoneAssignmentType = EUserZoneAssignmentType.InChargeOf }));
            var zone = new Zone { Name = "Lyon", TypeId = _server.ZoneTypeId(typeName), UserZoneAssignmentType = EUserZoneAssignmentType.InChargeOf };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref zone)));
            string level = _server.AsAdmin(c => c.GetConfigParam("ZoneEnforcement", false));
            _server.AsAdmin(c => c.UpdateConfigParam("ZoneEnforcement", "Restricted Users Only", false));
            try
            {
                var rows = Rows(_server.Call(AppServerFixture.StandardName, AppServerFixture.StandardSid, c => c.GetReportData(ZonesReport, new Dictionary<string, QueryCriteriaItem>())), typeName);
                Assert.Contains(rows, r => (int)r["zone_id"] == zone.ID);
            }
            finally
            {
                _server.AsAdmin(c => c.UpdateConfigParam("ZoneEnforcement", level ?? "", false));
            }
        }

        private static List<DataRow> Rows(ReportData data, string typeName) =>
            data.DataSet.Tables[0].Rows.Cast<DataRow>().Where(r => (string)r["zonetypename"] == typeName).ToList();
    }
}
