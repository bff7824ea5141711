using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// Backup servers: added and edited as the server properties page sends them (SelrifenUI.asmx/SaveServerProperties),
    /// read back (GetServersByIds, GetServerPropertiesByServerIds), and a collection run requested (RunManualServerUpdates).
    /// </summary>
    [Collection("TormeVanSite")]
    public class BackupServerTests
    {
        private readonly SiteFixture _site;

        public BackupServerTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void ServerIsAddedEditedAndItsCollectionRunRequested()
        {
            // A backup product whose plugin is installed on the data collection server (host node 1).
            int productId = new Random().Next(100000, 1000000);
            string product = "TestBackup" + productId;
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, @descriptor, @schema)",
                new SqlParameter("@id", productId), new SqlParameter("@name", product),
                new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                new SqlParameter("@schema", "<Properties><Property propid=\"port\" name=\"Port\" default=\"1556\"/><Property propid=\"timezone\" name=\"Time zone\"/></Properties>"));
            _site.Server.Execute("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", new SqlParameter("@id", productId));
            _site.SignInAsAdmin();

            // Add: no server ids, the names typed in, the product's property controls as the page fills them.
            var added = ((IEnumerable)_site.Call("SaveServerProperties", new
            {
                serverProperties = new Dictionary<string, object>
                {
                    ["backupProductNames"] = new[] { product },
                    ["hostnode_dict"] = new Dictionary<string, object> { [product] = 1 },
                    [product] = new Dictionary<string, object>
                    {
                        ["serverPropertyControls"] = new[] { new { PropertyId = "port", Value = "1556" }, new { PropertyId = "timezone", Value = "" } },
                        ["serverNames"] = "Backup01." + productId, ["backupProductId"] = productId, ["backupProductName"] = product,
                    },
                    ["hostnode_id"] = 1, ["updatedays"] = 7, ["servergroup_id"] = 0, ["debuglevel"] = 0,
                    ["run_in_progress_with_backup"] = 1, ["disable_all_collections"] = 0, ["servernotes"] = "first",
                },
            })).Cast<int>().ToList();
            int id = Assert.Single(added);
            var server = (Dictionary<string, object>)((IEnumerable)_site.Call("GetServersByIds", new { serverIds = new[] { id } })).Cast<object>().Single();
            Assert.Equal("backup01." + productId, server["FqName"]);
            Assert.Equal(productId, server["ProductId"]);

            // Edit: the server's id, -1 for what stays as it is.
            _site.Call("SaveServerProperties", new
            {
                serverProperties = new Dictionary<string, object>
                {
                    ["backupProductNames"] = new[] { product },
                    ["hostnode_dict"] = new Dictionary<string, object> { [product] = -1 },
                    [product] = new Dictionary<string, object>
                    {
                        ["serverPropertyControls"] = new[] { new { PropertyId = "port", Value = "1557" } },
                        ["serverIds"] = new[] { id }, ["backupProductId"] = productId, ["backupProductName"] = product,
                    },
                    ["hostnode_id"] = -1, ["updatedays"] = -1, ["servergroup_id"] = -1, ["debuglevel"] = -1,
                    ["run_in_progress_with_backup"] = -1, ["disable_all_collections"] = -1, ["servernotes"] = "second",
                    ["remediateurltemplate"] = "", ["enable_inventory_mapping"] = false,
                },
            });
            var edited = (Dictionary<string, object>)_site.Call("GetServerPropertiesByServerIds", new { serverIds = new[] { id } });
            Assert.Equal("1557", ((Dictionary<string, object>)edited[product])["port"]);
            Assert.Equal("second", edited["servernotes"]);

            // The collection run, as the manual updates dialog asks for it: an empty answer means every run was queued.
            Assert.Equal("", _site.Call("RunManualServerUpdates", new
            {
                serializedAction = "<Action Name=\"RunManualServerUpdates\" />",
                actionParams = "<Rows><Row><Param ID=\"ServerId\" Value=\"" + id + "\"/><Param ID=\"CommandType\" Value=\"BackupActivity\"/></Row></Rows>",
                isExpanded = false, collectionTimeout = (int?)null, fromDate = "", toDate = "", fromTime = "", toTime = "", selectedTimeZone = "",
            }));
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrequests WHERE server_id = @id", new SqlParameter("@id", id))));
        }
    }
}
