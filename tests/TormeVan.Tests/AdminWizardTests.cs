using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// The admin screens' wizards (the views of 188_web_ui_admin.sql), each opened on its pop-up frame from a window as its
    /// screen's toolbar opens it (behind the menu's licence check) and finished as a user fills it.
    /// </summary>
    [Collection("TormeVanSite")]
    public class AdminWizardTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private static readonly Guid BackupServersReport = new Guid("de6fb675-8b19-4143-bbe4-60d7ae7ea64c");
        private readonly SiteFixture _site;

        public AdminWizardTests(SiteFixture site)
        {
            _site = site;
        }

        private static List<Dictionary<string, object>> Rows(object value) => ((IEnumerable)value).Cast<Dictionary<string, object>>().ToList();

        /// <summary>Saved: the wizard closes and returns its window to the view it came from.</summary>
        private static void AssertSaved(SiteFixture.Response finish)
        {
            Assert.Equal(HttpStatusCode.OK, finish.Status);
            Assert.Contains("ClosePopupDialogAndResetView", finish.Body);
        }

        private static string Action(string name, string command, string view, string intent = null) =>
            "<Action Name=\"" + name + "\" Title=\"" + name + "\" Command=\"" + command + "\" ViewName=\"" + view + "\" Group=\"\">" +
            (intent == null ? "" : "<Params><Param Name=\"Intent\" Value=\"" + intent + "\" /></Params>") + "</Action>";

        private static string Row(string id, object value) => "<Rows><Row><Param ID=\"" + id + "\" Value=\"" + value + "\" /></Row></Rows>";

        [Fact]
        public void BackupServerAddedThroughItsWizardIsListedAndEditedThroughItsWizard()
        {
            int productId = new Random().Next(100000, 1000000);
            string product = "WizardBackup" + productId;
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, @descriptor, @schema)",
                new SqlParameter("@id", productId), new SqlParameter("@name", product),
                new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                new SqlParameter("@schema", "<Properties><Property propid=\"port\" name=\"Port\" default=\"1556\"/></Properties>"));
            _site.Server.Execute("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", new SqlParameter("@id", productId));
            _site.Server.Execute("IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = 1) INSERT INTO zinstallations (hostnode_id, hostname, name, dusstatus, is_enabled) VALUES (1, 'dcs.example.test', 'dcs.example.test', 'master', 1)");
            _site.SignInAsAdmin();
            // The add dialog saves the server; its wizard then finishes the add (settings, updates to run).
            int id = ((IEnumerable)_site.Call("SaveServerProperties", new
            {
                serverProperties = new Dictionary<string, object>
                {
                    ["backupProductNames"] = new[] { product },
                    ["hostnode_dict"] = new Dictionary<string, object> { [product] = 1 },
                    [product] = new Dictionary<string, object>
                    {
                        ["serverPropertyControls"] = new[] { new { PropertyId = "port", Value = "1556" } },
                        ["serverNames"] = "Wizard01." + productId, ["backupProductId"] = productId, ["backupProductName"] = product,
                    },
                    ["hostnode_id"] = 1, ["updatedays"] = 7, ["servergroup_id"] = 0, ["debuglevel"] = 0,
                    ["run_in_progress_with_backup"] = 1, ["disable_all_collections"] = 0, ["servernotes"] = "",
                },
            })).Cast<int>().Single();
            var window = new SiteWindow(_site);
            string screen = "<Action Name=\"OperationsBackupServers\" Title=\"Backup Servers\" Command=\"ShowView\" ViewName=\"OperationsBackupServers\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"" + BackupServersReport + "\" /></Params></Action>";
            Assert.Null(window.Open(screen).Error);

            string add = Action("AddServer", "Add", "AddServerWizard");
            Assert.Null(window.Open(add, Row("ServerId", id)).Error);
            AssertSaved(window.FinishWizard(add, Row("ServerId", id), new Dictionary<string, string> { ["ddlLogging"] = "100" }));
            var grid = (Dictionary<string, object>)_site.Call("GetReportData", new { windowGuid = window.Guid, reportGuid = BackupServersReport, instanceID = "MasterTable", cacheGuid = Guid.NewGuid(), page = 1, rows = 500 });
            Assert.Contains(Rows(grid["Rows"]), r => ((IEnumerable)r["Cell"]).Cast<object>().Contains("wizard01." + productId));

            string edit = Action("EditServer", "Edit", "EditServerWizard");
            Assert.Null(window.Open(edit, Row("ServerId", id)).Error);
            AssertSaved(window.FinishWizard(edit, Row("ServerId", id), new Dictionary<string, string> { ["port"] = "1557" }));
            var properties = (Dictionary<string, object>)_site.Call("GetServerPropertiesByServerIds", new { serverIds = new[] { id } });
            Assert.Equal("1557", ((Dictionary<string, object>)properties[product])["port"]);
            Assert.Equal(100, properties["debuglevel"]);
        }

        [Fact]
        public void RuleAddedThroughItsWizardWithItsCriteriaIsInItsGroup()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            int productId = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (@id, @name, @name)", new SqlParameter("@id", productId), new SqlParameter("@name", "RuleBackup" + productId));
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, @id)", new SqlParameter("@name", "ber01." + suffix), new SqlParameter("@id", productId));
            int serverId = Convert.ToInt32(_site.Server.Scalar("SELECT server_id FROM servers WHERE serverfqname = @name", new SqlParameter("@name", "ber01." + suffix)));
            _site.SignInAsAdmin();
            _site.Call("AddRuleGroup", new { ruleGroupName = "Group " + suffix });
            int groupId = (int)Rows(_site.Call("GetGroupsForRules")).Single(g => (string)g["Name"] == "Group " + suffix)["ID"];
            _site.Call("AddZoneType", new { zoneTypeName = "Sites " + suffix, zoneTypeDesc = "rule wizard test", cardinality = 0 });
            int typeId = (int)Rows(_site.Call("GetZoneTypes")).Single(t => (string)t["Name"] == "Sites " + suffix)["ID"];
            int zoneId = (int)_site.Call("AddZone", new { zoneName = "Bern", zoneDesc = "city", zone_id = 0, zonetype_id = typeId });
            var window = new SiteWindow(_site);
            Assert.Null(window.Open(SiteWindow.DashboardAction).Error);

            // The criteria lists' choices as their selectors leave them in each list's buffer (JSON).
            var json = new JavaScriptSerializer();
            string add = Action("RuleAdd", "Add", "AddRuleWizard", "Add");
            Assert.Null(window.Open(add).Error);
            AssertSaved(window.FinishWizard(add, "", new Dictionary<string, string>
            {
                ["txtRuleName"] = "Bern " + suffix, ["txtRuleSearchTerm"] = "ber*", ["ddlRuleGroupSelector"] = groupId.ToString(),
                ["CriteriaHolder$ListCriteriaControl100000000000000000000000000000000$Buffer"] =
                    json.Serialize(new Dictionary<string, object> { ["BackupServers"] = new { Name = "BackupServers", Values = new[] { serverId }, DisplayValues = new[] { "ber01." + suffix } } }),
                ["ZoneCriteriaWizard$ListCriteriaControl000000000000000000000000000000000$Buffer"] =
                    json.Serialize(new Dictionary<string, object> { ["ZonesNonVm.Sites " + suffix] = new { Name = "ZonesNonVm", Qualifier = "Sites " + suffix, Values = new[] { zoneId }, DisplayValues = new[] { "Bern" } } }),
            }));

            var rules = Rows(json.DeserializeObject((string)_site.Call("GetRulesByGroupIdJSON", new { groupId })));
            var rule = (Dictionary<string, object>)_site.Call("GetRuleById", new { ruleId = (int)rules.Single()["ID"] });
            Assert.Equal("Bern " + suffix, rule["name"]);
            Assert.Equal("ber*", rule["searchFilter"]);
            Assert.Equal(zoneId, Rows(rule["selectedZones"]).Single()["id"]);
            var criteria = _site.Server.AsAdmin(c => c.GetRuleCriteria((int)rule["qcsId"]));
            Assert.Equal(new object[] { serverId }, criteria["BackupServers"].Values.Select(v => (object)Convert.ToInt32(v)).ToArray());

            // Edited under the name of another rule of its group: not saved, and the rule keeps its criteria.
            _site.Server.Execute("INSERT INTO zrule (group_id, evaluationorder, rulename) VALUES (@group, 2, @name)", new SqlParameter("@group", groupId), new SqlParameter("@name", "Basel " + suffix));
            string edit = Action("RuleEdit", "Edit", "EditRuleWizard", "Edit"), row = Row("RuleId", rules.Single()["ID"]);
            Assert.Null(window.Open(edit, row).Error);
            window.FinishWizard(edit, row, new Dictionary<string, string> { ["txtRuleName"] = "Basel " + suffix });
            Assert.Equal("Bern " + suffix, ((Dictionary<string, object>)_site.Call("GetRuleById", new { ruleId = (int)rules.Single()["ID"] }))["name"]);
            criteria = _site.Server.AsAdmin(c => c.GetRuleCriteria((int)rule["qcsId"]));
            Assert.Equal(new object[] { serverId }, criteria["BackupServers"].Values.Select(v => (object)Convert.ToInt32(v)).ToArray());
        }

        [Fact]
        public void ZonesAreAssignedToAUserThroughTheWizard()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = "Regions " + suffix, zoneTypeDesc = "user zones wizard test", cardinality = 0 });
            int typeId = (int)Rows(_site.Call("GetZoneTypes")).Single(t => (string)t["Name"] == "Regions " + suffix)["ID"];
            int zoneId = (int)_site.Call("AddZone", new { zoneName = "Oslo" + suffix, zoneDesc = "city", zone_id = 0, zonetype_id = typeId });
            var window = new SiteWindow(_site);
            Assert.Null(window.Open(SiteWindow.DashboardAction).Error);

            string assign = Action("AssignZoneToUsers", "Edit", "AssignZoneToUsersWizard");
            string row = Row("SIDS", AppServerFixture.ReaderSid);
            Assert.Null(window.Open(assign, row).Error);
            string path = window.FramePath(assign, row);
            // The zone type chosen and filtered, then the zone's box checked in the tree, and Finish.
            SiteFixture.Response frame = window.PostWizard(path, window.OpenWizard(path, assign), new Dictionary<string, string> { ["ZoneTypes"] = typeId.ToString() }, "FilterButton");
            string box = Regex.Match(frame.Body, "name=\"([^\"]*ZonesTreeView_cs_[0-9_]*)\" type=\"checkbox\" /><a[^>]*>Oslo" + suffix).Groups[1].Value;
            AssertSaved(window.PostWizard(path, frame, new Dictionary<string, string> { [box] = "on" }, "wibtnFinish"));

            var assigned = Rows(_site.Call("GetUserZoneAssignment", new { userSid = AppServerFixture.ReaderSid }));
            Assert.Contains(assigned, z => (int)z["ID"] == zoneId && (int)z["UserZoneAssignmentType"] == 1);
        }

        [Fact]
        public void AlertIsAddedThroughItsWizardOnTheReportItWatches()
        {
            string name = "Zones " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.SignInAsAdmin();
            var window = new SiteWindow(_site);
            Assert.Null(window.Navigate("&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21").Error);

            // As the report screen's toolbar opens it: on the report shown.
            string add = Action("AddNewAlert", "Add", "EditAlertWizardView", "Add");
            Assert.Null(window.Open(add).Error);
            AssertSaved(window.FinishWizard(add, "", new Dictionary<string, string>
            {
                ["txtAlertName"] = name, ["txtAlertEmails"] = "ops@example.test", ["neCount"] = "3",
            }, "," + ZonesReport));

            int id = Convert.ToInt32(_site.Server.Scalar("SELECT alertconfig_id FROM zrfx_alertconfig WHERE alert_name = @name", new SqlParameter("@name", name)));
            var alert = (Dictionary<string, object>)_site.Call("GetAlertConfigById", new { alertConfigId = id });
            Assert.Equal("ops@example.test", alert["AlertEmails"]);
            Assert.Equal(3, alert["SignalIfMoreThanCount"]);
            Assert.Equal(ZonesReport, _site.Server.AsAdmin(c => c.GetSavedReportById((int)alert["SavedReportId"])).reportderivedtype_guid);
        }

        /// <summary>Global Settings, the one screen no licence holds back, holds the product registration (its container and its licence data).</summary>
        [Fact]
        public void GlobalSettingsReachTheProductRegistration()
        {
            _site.SignInAsAdmin();
            SiteWindow.Delta settings = new SiteWindow(_site).Navigate("&&TargetView=AdminGeneralSettings");
            Assert.Null(settings.Error);
            Assert.Equal("Global Settings - Selrifen", settings.Title);
            string container = Regex.Match(settings.Body, "<div id=\"([^\"]*NewGeneralSettingsContainer)\"").Groups[1].Value;
            Assert.Contains("SelrifenApp('" + container + "')", settings.Body);
            Assert.Equal("This function requires a valid license.", ((Dictionary<string, object>)_site.Call("GetLicenseData"))["LicenseStatusMessage"]);
        }
    }
}
