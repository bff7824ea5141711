using System.Data;
using Xunit;

namespace Tools.Tests
{
    public class RulesTests
    {
        // 107 -incr through the running server: a new client whose name a rule's search pattern picks is put in the
        // rule's zone; one the pattern doesn't pick stays in none.
        [Fact]
        public void Rules_puts_new_clients_in_the_zones_of_the_rules_that_pick_them()
        {
            using (var server = new AppServerRunner())
            {
                int type = AppServerRunner.Insert("INSERT INTO zonetypes (zonetypename) VALUES ('ToolsRulesSite')");
                int zone = AppServerRunner.Insert("INSERT INTO zones (zonename, fqzonename, zonetype_id) VALUES ('Paris', 'ToolsRulesSite\\Paris', @t)", ("@t", type));
                int group = AppServerRunner.Insert("INSERT INTO zrulegroup (groupname, group_evaluationorder) VALUES ('ToolsRules', 1)");
                int rule = AppServerRunner.Insert("INSERT INTO zrule (group_id, evaluationorder, rulename, spclientsearchpattern) VALUES (@g, 1, 'Paris hosts', 'toolsrules-par-%')", ("@g", group));
                AppServerRunner.Exec("INSERT INTO zrulezone (rule_id, zone_id) VALUES (@r, @z)", CommandType.Text, ("@r", rule), ("@z", zone));
                int paris = AppServerRunner.Insert("INSERT INTO clients (server_id, clientfqname) VALUES (0, 'toolsrules-par-web01')");
                int london = AppServerRunner.Insert("INSERT INTO clients (server_id, clientfqname) VALUES (0, 'toolsrules-lon-web01')");
                try
                {
                    var (code, output) = ToolRunner.Run("107_Rules", "Rules.exe", "-incr -1", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.Contains("Launch Rules completed for requestId = -1", output);
                    Assert.Equal(zone, AppServerRunner.Exec("SELECT zone_id FROM clientzones WHERE client_id = @c", CommandType.Text, ("@c", paris)));
                    Assert.Null(AppServerRunner.Exec("SELECT zone_id FROM clientzones WHERE client_id = @c", CommandType.Text, ("@c", london)));
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM clientzones WHERE client_id IN (@p, @l); DELETE FROM clients WHERE client_id IN (@p, @l); " +
                        "DELETE FROM zrulezone WHERE rule_id = @r; DELETE FROM zrule WHERE rule_id = @r; DELETE FROM zrulegroup WHERE group_id = @g; " +
                        "DELETE FROM zones WHERE zone_id = @z; DELETE FROM zonetypes WHERE zonetype_id = @t", CommandType.Text,
                        ("@p", paris), ("@l", london), ("@r", rule), ("@g", group), ("@z", zone), ("@t", type));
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
