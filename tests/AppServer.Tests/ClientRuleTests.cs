using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using AppServer.DataContracts;
using Common.Enums;
using Entities;
using SharedCommon.Constants;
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
        /// Clients as data collection leaves them (on a backup server), a zone type with Paris and Lyon, and two rules saved
        /// as the rule wizard saves them (criteria, rule, zone, then the statement the server builds): Paris clients first,
        /// then every client of the test into Lyon. Returns the type's name and the Paris rule.
        /// </summary>
        private (string TypeName, Rule Paris) MakeClientsZonesAndRules(string tag)
        {
            _server.Execute("INSERT IGNORE INTO backupproducts (product_id, productname) VALUES (9999, 'RuleTests')");
            int serverId = Convert.ToInt32(_server.Scalar("INSERT INTO servers (serverfqname, product_id) VALUES (@name, 9999); SELECT LAST_INSERT_ID()",
                new SqlParameter("@name", "bk-" + tag)));
            foreach (string name in new[] { "paris-" + tag + "-01.corp", "paris-" + tag + "-02.corp", "lyon-" + tag + "-01.corp" })
                _server.Execute("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@server, 9999, @name)",
                    new SqlParameter("@server", serverId), new SqlParameter("@name", name));

            string typeName = "Site" + tag;
            _server.AsAdmin(c => c.AddZoneType(new ZoneType { Name = typeName, Description = "test sites" }));
            ZoneType type = _server.AsAdmin(c => c.GetZoneTypes()).Single(t => t.Name == typeName);
            var paris = new Zone { Name = "Paris", TypeId = type.ID };
            var lyon = new Zone { Name = "Lyon", TypeId = type.ID };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref paris)));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref lyon)));

            _server.AsAdmin(c => c.AddRuleGroup(new RuleGroup { Name = "Sites" + tag }));
            int groupId = _server.AsAdmin(c => c.GetRuleGroups()).Single(g => g.Name == "Sites" + tag).ID;
            int parisRule = AddRule(groupId, "Paris", "paris-" + tag + "%", paris.ID);
            AddRule(groupId, "Others", "%-" + tag + "-%", lyon.ID);
            return (typeName, _server.AsAdmin(c => c.GetRuleById(parisRule)));
        }

        private int AddRule(int groupId, string name, string clientPattern, int zoneId)
        {
            int criteria = _server.AsAdmin(c => c.AddRuleCriteria(new Dictionary<string, QueryCriteriaItem>
            {
                ["search"] = new QueryCriteriaItem { Name = "search", Values = new List<object> { clientPattern } },
                ["searchscope"] = new QueryCriteriaItem { Name = "searchscope", Values = new List<object> { (int)RuleConstants.SearchScopes.qsClient } },
            }));
            int rule = (int)_server.AsAdmin(c => c.AddRule(new Rule { Name = name, GroupID = groupId, QcsID = criteria, TimeZoneID = -1 }))["ruleID"];
            _server.AsAdmin(c => c.AddRuleZones(new List<RuleZone> { new RuleZone { RuleID = rule, ZoneID = zoneId } }));
            _server.AsAdmin(c => c.GenerateSearchClientPattern(rule));
            return rule;
        }

        private string[] ClientsByZone(string typeName) =>
            _server.AsAdmin(c => c.GetClientsByZoneType(typeName)).Select(c => c.Name + " " + c.FqZoneName.Split('\\').Last()).ToArray();

        /// <summary>
        /// A client's target ignored until a date (the ignored targets' service calls, whose caller is outside the tree):
        /// stored as UTC in its server's time zone and read back in it with the client's targets; a null date clears it.
        /// </summary>
        [Fact]
        public void TargetIgnoredUntilADateIsReadBackWithItsClientAndCleared()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            _server.Execute("INSERT INTO servers (serverfqname, product_id, timezone_id) VALUES (@name, 0, 76)", new SqlParameter("@name", "ign-" + tag));
            _server.Execute("INSERT INTO clients (server_id, clientfqname) SELECT server_id, @client FROM servers WHERE serverfqname = @name",
                new SqlParameter("@client", "ign-" + tag + ".corp"), new SqlParameter("@name", "ign-" + tag));
            _server.Execute("INSERT INTO backuptargets (targetname) VALUES (@target)", new SqlParameter("@target", "/data-" + tag));
            _server.Execute("INSERT INTO asset (client_id, target_id) SELECT c.client_id, t.target_id FROM clients c, backuptargets t WHERE c.clientfqname = @client AND t.targetname = @target",
                new SqlParameter("@client", "ign-" + tag + ".corp"), new SqlParameter("@target", "/data-" + tag));
            int client = Convert.ToInt32(_server.Scalar("SELECT client_id FROM clients WHERE clientfqname = @client", new SqlParameter("@client", "ign-" + tag + ".corp")));
            var until = new DateTime(2027, 1, 15, 8, 30, 0);

            int asset = _server.AsAdmin(c => c.GetTargetsByClientIds(new[] { client })).Single(t => t.Name == "/data-" + tag).Id;
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.SaveIgnoreDateForTargets(new[] { asset }, until)));
            Assert.Equal(until, _server.AsAdmin(c => c.GetTargetsByClientIds(new[] { client })).Single().IgnoreUntilDate);
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.SaveIgnoreDateForTargets(new[] { asset }, null)));
            Assert.Null(_server.AsAdmin(c => c.GetTargetsByClientIds(new[] { client })).Single().IgnoreUntilDate);
        }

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
            paris.ClientSQL = paris.ClientSQL.Replace("'paris-", "'nobody-");
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.UpdateRule(paris)));

            _server.AsAdmin(c => c.LaunchRulesForExe("-incrAll", -1));
            Assert.Equal(2, ClientsByZone(typeName).Count(c => c.EndsWith(" Paris")));

            _server.AsAdmin(c => c.LaunchRulesForExe("-reapplyAll", -1));
            Assert.All(ClientsByZone(typeName), c => Assert.EndsWith(" Lyon", c));
        }

        /// <summary>
        /// A price list's and an SLA profile's clients, and the clients on none (by a name pattern), through the
        /// application server's calls whose caller is outside the tree.
        /// </summary>
        [Fact]
        public void PriceListAndSlaProfileListTheirClientsAndTheOthersAreOnNone()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int priceList = Convert.ToInt32(_server.Scalar("INSERT INTO pricelist (pricelistname) VALUES (@name); SELECT LAST_INSERT_ID()",
                new SqlParameter("@name", "Gold " + tag)));
            int sla = Convert.ToInt32(_server.Scalar("INSERT INTO slaprofile (slaprofilename) VALUES (@name); SELECT LAST_INSERT_ID()",
                new SqlParameter("@name", "Daily " + tag)));
            foreach (string name in new[] { "a-" + tag, "b-" + tag })
                _server.Execute("INSERT INTO clients (server_id, clientfqname, pricelist_id, slaprofile_id) VALUES (0, @name, @pl, @sla)",
                    new SqlParameter("@name", name), new SqlParameter("@pl", priceList), new SqlParameter("@sla", sla));
            _server.Execute("INSERT INTO clients (server_id, clientfqname) VALUES (0, @name)", new SqlParameter("@name", "c-" + tag));

            List<Client> onPriceList = _server.AsAdmin(c => c.GetClientsByPriceListId(priceList));
            Assert.Equal(new[] { "a-" + tag, "b-" + tag }, onPriceList.Select(c => c.Name).ToArray());
            Assert.All(onPriceList, c => Assert.Equal("Gold " + tag, c.PriceListName));
            Assert.Equal(new[] { "c-" + tag }, _server.AsAdmin(c => c.GetClientsNotAssignedToPriceLists("*" + tag)).Select(c => c.Name).ToArray());

            List<Client> onSla = _server.AsAdmin(c => c.GetAssignedClientsBySLAProfile(sla));
            Assert.Equal(new[] { "a-" + tag, "b-" + tag }, onSla.Select(c => c.Name).ToArray());
            Assert.All(onSla, c => Assert.Equal("Daily " + tag, c.SlaProfileName));
            Assert.Equal(new[] { "c-" + tag }, _server.AsAdmin(c => c.GetClientsNotAssignedToSLA("*" + tag)).Select(c => c.Name).ToArray());
        }

        /// <summary>A query criteria set of two criteria added, read back by its id and deleted (callers outside the tree).</summary>
        [Fact]
        public void QueryCriteriaSetIsAddedReadBackAndDeleted()
        {
            int set = _server.AsAdmin(c => c.AddZQueryCriteria(new List<ZQueryCriteria>
            {
                new ZQueryCriteria { Name = "search", Qualifier = -1, Value = "paris-%" },
                new ZQueryCriteria { Name = "searchscope", Qualifier = 2, Value = "0" },
            }));
            Assert.Equal(set, _server.AsAdmin(c => c.GetMaxZQueryCriteriaId()));

            Assert.Equal(new[] { set + " search -1 paris-%", set + " searchscope 2 0" },
                _server.AsAdmin(c => c.GetZQueryCriteriaSetById(set)).Select(q => q.ID + " " + q.Name + " " + q.Qualifier + " " + q.Value).ToArray());

            _server.AsAdmin(c => c.DeleteZQueryCriteriaSet(set));
            Assert.Empty(_server.AsAdmin(c => c.GetZQueryCriteriaSetById(set)));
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
