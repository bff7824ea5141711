using System;
using System.Collections.Generic;
using System.Data;
using QueryCriteriaItem = Entities.QueryCriteriaItem;
using Rule = Entities.Rule;
using RuleZone = Entities.RuleZone;
using SharedCommon.Constants;
using Xunit;

namespace Tools.Tests
{
    public class RulesTests
    {
        // 107 -reapplyAll through the running server, on a rule saved as the web UI's rule wizard saves it (its criteria:
        // a client name pattern, as the wizard writes "par_*", and one backup server; the rule; its zone; then the
        // statement the server builds from them): the clients the rule picks, and only those, are put in its zone and
        // given its owner, price list, SLA profile and time zone.
        [Fact]
        public void Rules_puts_the_clients_a_rule_saved_by_the_wizard_picks_in_its_zone()
        {
            using (var server = new AppServerRunner())
            {
                string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
                int product = 9000 + new Random().Next(900);
                AppServerRunner.Exec("INSERT INTO backupproducts (product_id, productname) VALUES (@p, 'RulesProduct')", CommandType.Text, ("@p", product));
                int paris = AppServerRunner.Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@n, @p)", ("@n", "bk-par-" + tag), ("@p", product));
                int london = AppServerRunner.Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@n, @p)", ("@n", "bk-lon-" + tag), ("@p", product));
                Func<int, string, int> client = (serverId, name) => AppServerRunner.Insert("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@s, @p, @n)",
                    ("@s", serverId), ("@p", product), ("@n", name + "-" + tag));
                int picked = client(paris, "par_web01"), otherServer = client(london, "par_web02"), otherName = client(paris, "parweb03");
                int type = AppServerRunner.Insert("INSERT INTO zonetypes (zonetypename) VALUES (@n)", ("@n", "ToolsRules" + tag));
                int zone = AppServerRunner.Insert("INSERT INTO zones (zonename, fqzonename, zonetype_id) VALUES ('Paris', @f, @t)", ("@f", "ToolsRules" + tag + "\\Paris"), ("@t", type));
                int group = AppServerRunner.Insert("INSERT INTO zrulegroup (groupname, group_evaluationorder) VALUES (@n, 1)", ("@n", "ToolsRules" + tag));
                int owner = AppServerRunner.Insert("INSERT INTO owners (ownername) VALUES (@n)", ("@n", "ToolsRules" + tag));
                int priceList = AppServerRunner.Insert("INSERT INTO pricelist (pricelistname) VALUES (@n)", ("@n", "ToolsRules" + tag));
                int sla = AppServerRunner.Insert("INSERT INTO slaprofile (slaprofilename) VALUES (@n)", ("@n", "ToolsRules" + tag));

                int criteria = server.Call(c => c.AddRuleCriteria(new Dictionary<string, QueryCriteriaItem>
                {
                    ["search"] = new QueryCriteriaItem { Name = "search", Values = new List<object> { "par[_]%-" + tag } },
                    ["searchscope"] = new QueryCriteriaItem { Name = "searchscope", Values = new List<object> { (int)RuleConstants.SearchScopes.qsClient } },
                    ["BackupServers"] = new QueryCriteriaItem { Name = "BackupServers", Values = new List<object> { paris } },
                }));
                int rule = (int)server.Call(c => c.AddRule(new Rule { Name = "Paris " + tag, GroupID = group, QcsID = criteria, OwnerID = owner, PriceListID = priceList, SlaProfileID = sla, TimeZoneID = 76 }))["ruleID"];
                server.Call(c => { c.AddRuleZones(new List<RuleZone> { new RuleZone { RuleID = rule, ZoneID = zone } }); c.GenerateSearchClientPattern(rule); return 0; });
                try
                {
                    var (code, output) = ToolRunner.Run("107_Rules", "Rules.exe", "-reapplyAll -1", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.Contains("Launch Rules completed for requestId = -1", output);
                    Func<int, object> zoneOf = id => AppServerRunner.Exec("SELECT zone_id FROM clientzones WHERE client_id = @c", CommandType.Text, ("@c", id));
                    Assert.Equal(new object[] { zone, null, null }, new[] { zoneOf(picked), zoneOf(otherServer), zoneOf(otherName) });
                    Func<int, object> givenTo = id => AppServerRunner.Exec("SELECT CONCAT_WS(',', owner_id, pricelist_id, slaprofile_id, COALESCE(timezone_id, 'none')) FROM clients WHERE client_id = @c", CommandType.Text, ("@c", id));
                    Assert.Equal(new object[] { $"{owner},{priceList},{sla},76", "0,1,0,none", "0,1,0,none" }, new[] { givenTo(picked), givenTo(otherServer), givenTo(otherName) });
                    Assert.Equal(76, server.Call(c => c.GetRuleById(rule)).TimeZoneID);   // as the rule wizard shows it to edit
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM clientzones WHERE zonetype_id = @t; DELETE FROM clients WHERE product_id = @p; DELETE FROM servers WHERE product_id = @p; " +
                        "DELETE FROM backupproducts WHERE product_id = @p; DELETE FROM zrulezone WHERE rule_id = @r; DELETE FROM zrule WHERE rule_id = @r; " +
                        "DELETE FROM zrulegroup WHERE group_id = @g; DELETE FROM zones WHERE zone_id = @z; DELETE FROM zonetypes WHERE zonetype_id = @t; " +
                        "DELETE FROM owners WHERE owner_id = @o; DELETE FROM pricelist WHERE pricelist_id = @l; DELETE FROM slaprofile WHERE slaprofile_id = @s", CommandType.Text,
                        ("@p", product), ("@r", rule), ("@g", group), ("@z", zone), ("@t", type), ("@o", owner), ("@l", priceList), ("@s", sla));
                }
            }
        }

        // 107 refuses a command type other than -incr/-incrAll/-reapply/-reapplyAll with 87 before it looks for the
        // application server.
        [Fact]
        public void Rules_ends_with_87_on_an_unknown_command_type()
        {
            var (code, output) = ToolRunner.Run("107_Rules", "Rules.exe", "-apply -1");
            Assert.True(code == 87, output);
            Assert.Contains("Invalid commandtype -apply", output);
            Assert.DoesNotContain("Getting endpoint address", output);
        }
    }
}
