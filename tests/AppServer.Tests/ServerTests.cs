using System;
using System.Collections;
using System.Data.SqlClient;
using System.Linq;
using Common.Enums;
using Entities;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class ServerTests
    {
        private readonly AppServerFixture _server;

        public ServerTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AdministratorAddsListsEditsRunsAndDeletesServer()
        {
            int productId = new Random().Next(100000, 1000000);
            string productName = "TestBackup" + productId;
            _server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, @descriptor, @schema)",
                new SqlParameter("@id", productId), new SqlParameter("@name", productName),
                new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                new SqlParameter("@schema", "<Properties><Property propid=\"port\"/><Property propid=\"timezone\"/></Properties>"));

            var properties = new Hashtable
            {
                ["hostnode_id"] = 1, ["updatedays"] = 7, ["servergroup_id"] = 0, ["debuglevel"] = 0,
                ["run_in_progress_with_backup"] = 1, ["disable_all_collections"] = 0, ["servernotes"] = "first",
                [productName] = new Hashtable { ["port"] = "1556", ["timezone"] = "" },
            };
            var added = _server.AsAdmin(c => c.AddServers(properties, new Server { FqName = "Backup01.Test", ProductId = productId }));
            int id = added.Single().Id.Value;
            Assert.Contains(_server.AsAdmin(c => c.GetServerList()), s => s.Id == id && s.FqName == "backup01.test");

            // As the edit page sends it: -1 leaves a setting as it is.
            var edit = new Hashtable
            {
                ["hostnode_id"] = -1, ["updatedays"] = -1, ["servergroup_id"] = -1, ["debuglevel"] = -1,
                ["run_in_progress_with_backup"] = -1, ["disable_all_collections"] = -1, ["servernotes"] = "second", ["remediateurltemplate"] = "", ["enable_inventory_mapping"] = false,
                ["hostnode_dict"] = new Hashtable { [productName] = -1 }, [productName] = new Hashtable { ["port"] = "1557" },
            };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.EditServers(edit, id)));
            Assert.Contains("1557", _server.AsAdmin(c => c.GetXMLServerPropertiesByServerId(id)));

            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.RunServerUpdate(id, "BackupActivity", null, null, null)));
            Assert.Equal(EDBResult.ServerAlreadyInQueue, _server.AsAdmin(c => c.RunServerUpdate(id, "BackupActivity", null, null, null)));

            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.DeleteServers(id)));
            Assert.DoesNotContain(_server.AsAdmin(c => c.GetServerList()), s => s.Id == id);
        }

        /// <summary>A backup product of the test's own and one server of it, added as the test above adds it.</summary>
        private (int id, string product) AddServer()
        {
            int productId = new Random().Next(100000, 1000000);
            string product = "TestBackup" + productId;
            _server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, '<Plugin/>', @schema)",
                new SqlParameter("@id", productId), new SqlParameter("@name", product), new SqlParameter("@schema", "<Properties><Property propid=\"port\"/></Properties>"));
            var properties = new Hashtable { ["hostnode_id"] = 1, ["updatedays"] = 7, ["servergroup_id"] = 0, ["debuglevel"] = 0,
                ["run_in_progress_with_backup"] = 1, ["disable_all_collections"] = 0, ["servernotes"] = "", [product] = new Hashtable { ["port"] = "1556" } };
            return (_server.AsAdmin(c => c.AddServers(properties, new Server { FqName = "Backup02.Test", ProductId = productId })).Single().Id.Value, product);
        }

        // The edit wizard sends back what GetServerPropertiesByServerIds gave it; the page sends the template unchanged.
        [Fact]
        public void EditKeepsAndDoesNotAuditAnUnchangedRemediateUrlTemplate()
        {
            var (id, _) = AddServer();
            _server.Execute("UPDATE servers SET remediateurltemplate = 'https://fix.test/{0}' WHERE server_id = @id", new SqlParameter("@id", id));
            var edit = _server.AsAdmin(c => c.GetServerPropertiesByServerIds(id));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.EditServers(edit, id)));
            Assert.Equal("https://fix.test/{0}", _server.AsAdmin(c => c.GetServerById(id)).RemediateUrlTemplate);
            edit["remediateurltemplate"] = "https://fix.test/{0}";
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.EditServers(edit, id)));
            Assert.Equal(0L, Convert.ToInt64(_server.Scalar("SELECT COUNT(*) FROM zauditlog l JOIN zauditlogchange c ON c.auditlog_id = l.auditlog_id " +
                "WHERE l.entity_id = @id AND l.actiontype = @edit AND c.dbcolumnname = 'dbo.servers.remediateurltemplate'",
                new SqlParameter("@id", id), new SqlParameter("@edit", (int)EAuditLogActionType.EDIT))));
        }

        // Only the debug level is edited: no table of the server's plugin properties.
        [Fact]
        public void EditWithoutThePluginTableIsSaved()
        {
            var (id, _) = AddServer();
            var edit = new Hashtable { ["debuglevel"] = 100, ["enable_inventory_mapping"] = false, ["hostnode_dict"] = new Hashtable() };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.EditServers(edit, id)));
            Assert.Equal(100, Convert.ToInt32(_server.Scalar("SELECT debuglevel FROM servers WHERE server_id = @id", new SqlParameter("@id", id))));
        }

        [Fact]
        public void SingleServerEditWithoutInventoryMappingIsSaved()
        {
            var (id, product) = AddServer();
            var edit = new Hashtable { ["servernotes"] = "notes", ["hostnode_dict"] = new Hashtable { [product] = -1 }, [product] = new Hashtable { ["port"] = "1557" } };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.EditServers(edit, id)));
            Assert.Contains("1557", _server.AsAdmin(c => c.GetXMLServerPropertiesByServerId(id)));
        }
    }
}
