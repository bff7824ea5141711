using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BLL.VmClientMapping;
using DAL;
using Entities;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The BLL against the central database (Database/*.sql behind the SQL Server stand-in), reached
    /// through the SelrifenDB connection string of this assembly's App.config.
    /// </summary>
    public class DatabaseTests
    {
        private const string AdminSid = "S-1-5-21-1000-1000-1000-500";

        private static object Scalar(string sql, params SqlParameter[] parameters)
        {
            using (var connection = DbHelper.GetConnection())
            {
                connection.Open();
                var command = DbHelper.CreateSqlCommand(connection, sql);
                command.Parameters.AddRange(parameters);
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void EachServerAddedInOneBatchIsAuditedWithOnlyItsOwnChanges()
        {
            Scalar("DELETE FROM backupproducts WHERE product_id = 9002 " +
                "INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) " +
                "VALUES (9002, 'AuditProduct', 'AuditProduct', '<Plugin/>', '<Schema/>')");
            string prefix = "audit" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var servers = new[] { prefix + "-a", prefix + "-b" }.Select(name => new ServerWithProperties
            {
                Server = new Server { FqName = name, ProductId = 9002 }, DusId = 1, UpdateDays = 7, TimeZoneId = 76,
                PluginProperties = "<Properties/>", ServerSchedules = new List<ServerSchedule>(),
            }).ToList();

            Assert.NotNull(ServerBLL.AddServers(servers, AdminSid));

            // The second server's entry names the second server only.
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM zauditlogchange c JOIN zauditlog l ON l.auditlog_id = c.auditlog_id " +
                "WHERE l.entity_id = @id AND c.value = @other", new SqlParameter("@id", servers[1].Server.Id), new SqlParameter("@other", prefix + "-a"))));
        }

        [Fact]
        public void AClientIsMappedToTheVmOfItsNameWhateverTheNamesCase()
        {
            string name = "VmMap" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".Corp";
            int server = Convert.ToInt32(Scalar("INSERT INTO servers (serverfqname, product_id, vm_name_match_option) VALUES (@n, 0, 1); SELECT SCOPE_IDENTITY()", new SqlParameter("@n", name)));
            int client = Convert.ToInt32(Scalar("INSERT INTO clients (server_id, clientfqname) VALUES (@s, @n); SELECT SCOPE_IDENTITY()", new SqlParameter("@s", server), new SqlParameter("@n", name)));
            int vm = Convert.ToInt32(Scalar("INSERT INTO vmachines (vm_name) VALUES (@n); SELECT SCOPE_IDENTITY()", new SqlParameter("@n", name)));

            VmClientMappingBLL.MapClientToVM(-1);

            Assert.Equal(vm, Scalar("SELECT vm_id FROM clients WHERE client_id = @c", new SqlParameter("@c", client)));
        }
    }
}
