using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using AppServer.DataContracts;
using Common.Enums;
using Entities;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class ClientRuleTests
    {
        private readonly AppServerFixture _server;

        public ClientRuleTests(AppServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Clients as data collection leaves them, a zone type with Paris and Lyon, and two rules: Paris clients first,
        /// then every client of the test into Lyon. Returns the type's name and the Paris rule.
        /// </summary>
        private (string TypeName, Rule Paris) MakeClientsZonesAndRules(string tag)
        {
            foreach (string name in new[] { "paris-" + tag + "-01.corp", "paris-" + tag + "-02.corp", "lyon-" + tag + "-01.corp" })
                _server.Execute("INSERT INTO clients (server_id, clientfqname) VALUES (0, @name)", new SqlParameter("@name", name));

            string typeName = "Site" + tag;
            _server.AsAdmin(c => c.AddZoneType(new ZoneType { Name = typeName, Description = "test sites" }));
            ZoneType type = _server.AsAdmin(c => c.GetZoneTypes()).Single(t => t.Name == typeName);
            var paris = new Zone { Name = "Paris", TypeId = type.ID };
            var lyon = new Zone { Name = "Lyon", TypeId = type.ID };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref paris)));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref lyon)));

            _server.AsAdmin(c => c.AddRuleGroup(new RuleGroup { Name = "Sites" + tag }));
            int groupId = _server.AsAdmin(c => c.GetRuleGroups()).Single(g => g.Name == "Sites" + tag).ID;
            int parisRule = (int)_server.AsAdmin(c => c.AddRule(new Rule { Name = "Paris", ClientSQL = "paris-" + tag + "%", GroupID = groupId, TimeZoneID = -1 }))["ruleID"];
            int lyonRule = (int)_server.AsAdmin(c => c.AddRule(new Rule { Name = "Others", ClientSQL = "%-" + tag + "-%", GroupID = groupId, TimeZoneID = -1 }))["ruleID"];
            _server.AsAdmin(c => c.AddRuleZones(new List<RuleZone> { new RuleZone { RuleID = parisRule, ZoneID = paris.ID }, new RuleZone { RuleID = lyonRule, ZoneID = lyon.ID } }));
            return (typeName, _server.AsAdmin(c => c.GetRuleById(parisRule)));
        }

        private string[] ClientsByZone(string typeName) =>
            _server.AsAdmin(c => c.GetClientsByZoneType(typeName)).Select(c => c.Name + " " + c.FqZoneName.Split('\\').Last()).ToArray();

        [Fact]
        public void RulesPutNewClientsInTheirZones()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var (typeName, _) = MakeClientsZonesAndRules(tag);
            Assert.Empty(_server.AsAdmin(c => c.GetClientsByZoneType(typeName)));

            _server.AsAdmin(c => c.LaunchRulesForExe("-incr", -1));

            Assert.Equal(new[] { "lyon-" + tag + "-01.corp Lyon", "paris-" + tag + "-01.corp Paris", "paris-" + tag + "-02.corp Paris" }, ClientsByZone(typeName));
        }

        [Fact]
        public void IncrementalRunLeavesZonedClientsAndReapplyMovesThem()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var (typeName, paris) = MakeClientsZonesAndRules(tag);
            _server.AsAdmin(c => c.LaunchRulesForExe("-incr", -1));
            paris.ClientSQL = "nobody%";
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.UpdateRule(paris)));

            _server.AsAdmin(c => c.LaunchRulesForExe("-incrAll", -1));
            Assert.Equal(2, ClientsByZone(typeName).Count(c => c.EndsWith(" Paris")));

            _server.AsAdmin(c => c.LaunchRulesForExe("-reapplyAll", -1));
            Assert.All(ClientsByZone(typeName), c => Assert.EndsWith(" Lyon", c));
        }

        [Fact]
        public void CancelClientMappingTaskStopsRunningTaskOnlyWhenForced()
        {
            _server.Execute("INSERT INTO zclientmappingtask (status) VALUES (0), (1)");
            int waiting = Convert.ToInt32(_server.Scalar("SELECT MAX(task_id) - 1 FROM zclientmappingtask"));
            Func<int, int> status = id => Convert.ToInt32(_server.Scalar("SELECT status FROM zclientmappingtask WHERE task_id = @id", new SqlParameter("@id", id)));

            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.CancelClientMappingTask(false)));
            Assert.Equal(new[] { 2, 1 }, new[] { status(waiting), status(waiting + 1) });

            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.CancelClientMappingTask(true)));
            Assert.Equal(2, status(waiting + 1));
        }
    }
}
