using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// Web methods no page or script of the tree calls (handlers), posted as their pages' scripts would post them
    /// (SelrifenUI.asmx/&lt;method&gt;, JSON): server groups, SOCKS, the CMDB mapping lists, machine learning feedback,
    /// remote collector packages and user error mappings. A grid's rows are chosen as its script chooses them
    /// (GetReportData, then SetSelection with the rows' ids).
    /// </summary>
    [Collection("TormeVanSite")]
    public class HandlerWebMethodTests
    {
        private const string ServerGroupsReport = "5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a11";
        private const string NotCmdbClientsReport = "ecb60726-2636-4c11-aac4-c7263e19deb0";
        private readonly SiteFixture _site;

        public HandlerWebMethodTests(SiteFixture site)
        {
            _site = site;
        }

        private static List<Dictionary<string, object>> Rows(object value) => ((IEnumerable)value).Cast<Dictionary<string, object>>().ToList();

        private static List<string> Cells(Dictionary<string, object> row) => ((IEnumerable)row["Cell"]).Cast<object>().Select(c => c?.ToString()).ToList();

        /// <summary>A report's grid in a window of its own, the rows holding the text chosen; the grid's state as its web methods take it.</summary>
        private object Choose(string report, params string[] texts)
        {
            Guid window = Guid.NewGuid(), cache = Guid.NewGuid();
            var grid = (Dictionary<string, object>)_site.Call("GetReportData", new { windowGuid = window, reportGuid = report, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 500 });
            var ids = Rows(grid["Rows"]).Where(r => texts.Any(t => Cells(r).Contains(t))).Select(r => ((Dictionary<string, object>)r["d"])["Id"].ToString()).ToArray();
            Assert.Equal(texts.Length, ids.Length);
            Assert.Equal(ids.Length, _site.Call("SetSelection", new
            {
                windowGuid = window, reportGuid = report, instanceID = "MasterTable", cacheGuid = cache,
                selectQuery = ((Dictionary<string, object>)grid["UserData"])["__selectQuery"],
                selection = new { selRecordIds = ids },
            }));
            return new { windowGuid = window, reportGuid = report, instanceID = "MasterTable", cacheGuid = cache };
        }

        private List<string> ReportRow(string report, string text)
        {
            var grid = (Dictionary<string, object>)_site.Call("GetReportData", new { windowGuid = Guid.NewGuid(), reportGuid = report, instanceID = "MasterTable", cacheGuid = Guid.NewGuid(), page = 1, rows = 500 });
            return Rows(grid["Rows"]).Select(Cells).FirstOrDefault(c => c.Contains(text));
        }

        private int NewProduct(string name)
        {
            int productId = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, @descriptor, @schema)",
                new SqlParameter("@id", productId), new SqlParameter("@name", name + productId),
                new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                new SqlParameter("@schema", "<Properties><Property propid=\"port\" name=\"Port\" default=\"1556\"/></Properties>"));
            _site.Server.Execute("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", new SqlParameter("@id", productId));
            _site.Server.Execute("IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = 1) INSERT INTO zinstallations (hostnode_id, hostname, name, dusstatus, is_enabled) VALUES (1, 'dcs.example.test', 'dcs.example.test', 'master', 1)");
            return productId;
        }

        [Fact]
        public void ServerGroupWithTwoServersIsAddedEditedAndDeleted()
        {
            int productId = NewProduct("GroupBackup");
            string product = "GroupBackup" + productId, group = "Group " + productId;
            _site.SignInAsAdmin();

            Assert.Equal(0, _site.Call("AddServerGroup", new { serverGroupName = group, serverGroupDesc = "first" }));
            Assert.Equal(5, _site.Call("AddServerGroup", new { serverGroupName = group, serverGroupDesc = "again" }));
            int groupId = Convert.ToInt32(_site.Server.Scalar("SELECT servergroup_id FROM servergroup WHERE servergroupname = @name", new SqlParameter("@name", group)));
            // The add dialog's servers, in the group.
            var added = ((IEnumerable)_site.Call("SaveServerProperties", new
            {
                serverProperties = new Dictionary<string, object>
                {
                    ["backupProductNames"] = new[] { product },
                    ["hostnode_dict"] = new Dictionary<string, object> { [product] = 1 },
                    [product] = new Dictionary<string, object>
                    {
                        ["serverPropertyControls"] = new[] { new { PropertyId = "port", Value = "1556" } },
                        ["serverNames"] = "one." + productId + "\ntwo." + productId, ["backupProductId"] = productId, ["backupProductName"] = product,
                    },
                    ["hostnode_id"] = 1, ["updatedays"] = 7, ["servergroup_id"] = groupId, ["debuglevel"] = 0,
                    ["run_in_progress_with_backup"] = 1, ["disable_all_collections"] = 0, ["servernotes"] = "",
                },
            })).Cast<int>().ToList();
            Assert.Equal(2, added.Count);
            Assert.Contains("one." + productId + ", two." + productId, ReportRow(ServerGroupsReport, group));

            Assert.Equal(0, _site.Call("EditServerGroup", new { serverGroupId = groupId, serverGroupName = group + " renamed", serverGroupDesc = "second" }));
            var edited = (Dictionary<string, object>)_site.Call("GetServerGroupById", new { serverGroupId = groupId });
            Assert.Equal(group + " renamed", edited["Name"]);
            Assert.Equal("second", edited["Desc"]);

            _site.Call("DeleteServerGroups", new { grid = Choose(ServerGroupsReport, group + " renamed") });
            Assert.Null(ReportRow(ServerGroupsReport, group + " renamed"));
            Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM servertoservergroup WHERE server_id IN (@a, @b)",
                new SqlParameter("@a", added[0]), new SqlParameter("@b", added[1]))));
        }

        [Fact]
        public void SocksServerAndRuleAreAddedAndTheRulesRunIsQueued()
        {
            int productId = NewProduct("SocksBackup");
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id, hostnode_id) VALUES (@name, @id, 1)", new SqlParameter("@name", "socks." + productId), new SqlParameter("@id", productId));
            int serverId = Convert.ToInt32(_site.Server.Scalar("SELECT server_id FROM servers WHERE product_id = @id", new SqlParameter("@id", productId)));
            _site.Server.Execute("UPDATE zrequests SET statuscode = 0 WHERE commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = 'SocksRules')");
            _site.SignInAsAdmin();

            Assert.Equal(0, _site.Call("AddSocksServer", new
            {
                socksServer = new { Address = "proxy." + productId, Description = "Proxy " + productId, Port = 1080, Type = 1, DnsResolutionType = 0, AuthenticationType = 1, UserName = "socks", Password = "Socks-Pass-1" },
            }));
            var proxy = Rows(_site.Call("GetSocksServerList")).Single(s => (string)s["Address"] == "proxy." + productId);
            Assert.Equal(1080, proxy["Port"]);
            Assert.Equal("socks", ((Dictionary<string, object>)_site.Call("GetSocksServerById", new { id = proxy["Id"] }))["UserName"]);

            Assert.Equal(0, _site.Call("AddSocksRule", new
            {
                socksRule = new { ServerId = serverId, SocksServerIds = new[] { proxy["Id"] }, PortRangeMin = 13720, PortRangeMax = 13724 },
            }));
            int ruleId = Convert.ToInt32(_site.Server.Scalar("SELECT rule_id FROM socks_rules WHERE server_id = @id", new SqlParameter("@id", serverId)));
            var rule = (Dictionary<string, object>)_site.Call("GetSocksRuleById", new { id = ruleId });
            Assert.Equal("socks." + productId, rule["ServerName"]);
            Assert.Equal(proxy["Id"], Assert.Single((IEnumerable)rule["SocksServerIds"]));

            _site.Call("ApplyAllSocksRules");
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id " +
                "WHERE t.commandtype = 'SocksRules' AND r.hostnode_id = 1 AND r.statuscode = 3")));
        }

        [Fact]
        public void CmdbMappingRunMapsTheMatchingClientAndIgnoreAndRestoreMoveAnother()
        {
            int productId = NewProduct("CmdbBackup");
            string suffix = productId.ToString();
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, @id)", new SqlParameter("@name", "cmdb." + suffix), new SqlParameter("@id", productId));
            int cmdbServer = Convert.ToInt32(_site.Server.Scalar("SELECT server_id FROM servers WHERE product_id = @id", new SqlParameter("@id", productId)));
            // Backup clients with jobs, and the CMDB snapshot listing one of them (by its short name) and another machine.
            foreach (string client in new[] { "ledger" + suffix + ".corp.example", "payroll" + suffix + ".corp.example" })
                _site.Server.Execute("INSERT INTO clients (server_id, clientfqname, lastjobdatetime) VALUES (@server, @name, '2024-05-01')",
                    new SqlParameter("@server", cmdbServer), new SqlParameter("@name", client));
            _site.Server.Execute("INSERT INTO cmdb_snapshots (server_id) VALUES (@server)", new SqlParameter("@server", cmdbServer));
            int snapshot = Convert.ToInt32(_site.Server.Scalar("SELECT MAX(snapshot_id) FROM cmdb_snapshots WHERE server_id = @server", new SqlParameter("@server", cmdbServer)));
            foreach (string name in new[] { "LEDGER" + suffix, "printer" + suffix + ".corp.example" })
                _site.Server.Execute("INSERT INTO cmdb_clients (server_id, snapshot_id, cmdb_backup_client_name) VALUES (@server, @snapshot, @name)",
                    new SqlParameter("@server", cmdbServer), new SqlParameter("@snapshot", snapshot), new SqlParameter("@name", name));
            int ledger = Convert.ToInt32(_site.Server.Scalar("SELECT client_id FROM clients WHERE clientfqname = @name", new SqlParameter("@name", "ledger" + suffix + ".corp.example")));
            _site.SignInAsAdmin();

            // The mapping run (the op the data collection server's CmdbMapping task calls).
            Assert.Equal(0, _site.Server.AsAdmin(c => c.LaunchCmdbClientMapping(-1)));
            var mapped = Rows(_site.Call("GetCurrentMappedCmdbClients", new { clientId = ledger }));
            Assert.Equal("LEDGER" + suffix, Assert.Single(mapped)["Value"]);
            Assert.Contains(Rows(_site.Call("GetCurrentMappedSelrifenClients", new { clientId = mapped[0]["Key"] })), c => (string)c["Value"] == "ledger" + suffix + ".corp.example");
            Assert.Contains(Rows(_site.Call("GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", new { id = ledger })), c => (string)c["Value"] == "payroll" + suffix + ".corp.example");

            // Ignored, the unmapped backup client leaves the lists of clients to map; restored, it is back.
            _site.Call("IgnoreClientMapping", new { grid = Choose(NotCmdbClientsReport, "payroll" + suffix + ".corp.example") });
            Assert.DoesNotContain(Rows(_site.Call("GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", new { id = ledger })), c => (string)c["Value"] == "payroll" + suffix + ".corp.example");
            Assert.Contains("Yes", ReportRow(NotCmdbClientsReport, "payroll" + suffix + ".corp.example"));
            _site.Call("RestoreClientMapping", new { grid = Choose(NotCmdbClientsReport, "payroll" + suffix + ".corp.example") });
            Assert.Contains(Rows(_site.Call("GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", new { id = ledger })), c => (string)c["Value"] == "payroll" + suffix + ".corp.example");
        }

        [Fact]
        public void FeedbackOnAnAnomalyReadsBack()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, jobdatetimelocal, bytecount, description) " +
                "VALUES (0, 0, 0, 0, '2024-05-01 02:00', '2024-05-01 04:00', 1024, @suffix)", new SqlParameter("@suffix", suffix));
            long backupId = Convert.ToInt64(_site.Server.Scalar("SELECT backup_id FROM backuplog WHERE description = @suffix", new SqlParameter("@suffix", suffix)));
            _site.SignInAsAdmin();

            Assert.Equal(0, _site.Call("MLSaveUserFeedbacks", new { feedbacks = new[] { new { BackupId = backupId, ConfidenceLevel = true } }, type = "Anomaly_bytecount" }));
            Assert.Equal(true, _site.Server.Scalar("SELECT confidence_level FROM mluserfeedback_backupjob WHERE backup_id = @id AND type = 'Anomaly_bytecount'", new SqlParameter("@id", backupId)));
            // Taken back: the job is no anomaly after all.
            Assert.Equal(0, _site.Call("MLSaveUserFeedbacks", new { feedbacks = new[] { new { BackupId = backupId, ConfidenceLevel = false } }, type = "Anomaly_bytecount" }));
            Assert.Equal(false, _site.Server.Scalar("SELECT confidence_level FROM mluserfeedback_backupjob WHERE backup_id = @id AND type = 'Anomaly_bytecount'", new SqlParameter("@id", backupId)));
        }

        [Fact]
        public void PackagePushedToARemoteCollectorIsCanceled()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rdc-push-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string package = Path.Combine(folder, "collector-upgrade.zip");
                File.WriteAllText(package, "package");
                string host = "rdc-" + Path.GetFileName(folder) + ".test";
                _site.Server.Execute("INSERT INTO zinstallations (hostname, name, dusstatus, is_enabled, isrdc_hostnode, rdc_file_storage_path) VALUES (@host, @host, 'enabled', 1, 1, @storage)",
                    new SqlParameter("@host", host), new SqlParameter("@storage", Path.Combine(folder, "storage")));
                int hostNode = Convert.ToInt32(_site.Server.Scalar("SELECT hostnode_id FROM zinstallations WHERE hostname = @host", new SqlParameter("@host", host)));
                _site.Server.Execute("INSERT INTO zrdcfx_packages (type, enum_build, filepath, description) VALUES ('DCFU', '26.2.9.1', @path, @host)",
                    new SqlParameter("@path", package), new SqlParameter("@host", host));
                int packageId = Convert.ToInt32(_site.Server.Scalar("SELECT package_id FROM zrdcfx_packages WHERE description = @host", new SqlParameter("@host", host)));
                _site.SignInAsAdmin();

                Assert.Equal(0, _site.Call("PushNotificationPackage", new { hostNodeId = hostNode, packageId }));
                string sent = (string)_site.Server.Scalar("SELECT filename FROM zrdcfx_exchanged_packages WHERE package_id = @id AND destination_hostnode_id = @host AND status = 0",
                    new SqlParameter("@id", packageId), new SqlParameter("@host", hostNode));
                Assert.EndsWith("_collector-upgrade.zip", sent);
                Assert.True(File.Exists(Path.Combine(folder, "storage", "packages", sent)));

                Assert.Equal(0, _site.Call("CancelPackage", new { packageId, destinationHostNodeId = hostNode }));
                Assert.Equal(4, Convert.ToInt32(_site.Server.Scalar("SELECT status FROM zrdcfx_exchanged_packages WHERE package_id = @id", new SqlParameter("@id", packageId))));
                // Only a pending package is canceled.
                Assert.Throws<InvalidOperationException>(() => _site.Call("CancelPackage", new { packageId, destinationHostNodeId = hostNode }));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ErrorMappingIsAddedItsCategoryRenamedAndItIsDeleted()
        {
            int productId = NewProduct("ErrorBackup");
            int category = new Random().Next(20, 250);
            string code = "E" + productId;
            _site.SignInAsAdmin();

            _site.Call("UpdateUserErrorCategory", new { categoryId = category, categoryName = "Tape errors " + productId });
            _site.Call("UpdateUserErrorMapping", new { categoryId = category, newProductId = productId, oldProductId = (int?)null, newErrorCode = code, oldErrorCode = (string)null });
            var info = Rows(((Dictionary<string, object>)_site.Call("GetUserErrorCategories"))["UserErrorCategoryInfos"]).Single(c => Convert.ToInt32(c["UserErrorCategoryId"]) == category);
            Assert.Equal("Tape errors " + productId, info["UserErrorCategoryName"]);
            var item = Rows(info["UserErrorCategoryItems"]).Single();
            Assert.Equal(productId, item["BackupProductId"]);
            Assert.Equal(code, item["ProprietaryErroCode"]);

            _site.Call("UpdateUserErrorCategory", new { categoryId = category, categoryName = "Media errors " + productId });
            info = Rows(((Dictionary<string, object>)_site.Call("GetUserErrorCategories"))["UserErrorCategoryInfos"]).Single(c => Convert.ToInt32(c["UserErrorCategoryId"]) == category);
            Assert.Equal("Media errors " + productId, info["UserErrorCategoryName"]);
            Assert.Single(Rows(info["UserErrorCategoryItems"]));

            _site.Call("DeleteUserErrorMapping", new { categoryId = category, productId, errorCode = code });
            info = Rows(((Dictionary<string, object>)_site.Call("GetUserErrorCategories"))["UserErrorCategoryInfos"]).Single(c => Convert.ToInt32(c["UserErrorCategoryId"]) == category);
            Assert.Empty(Rows(info["UserErrorCategoryItems"]));
        }
    }
}
