using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Selrifen.ManagedAPI;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running CMDB (115), which collects CMDB clients and their zones: from a CSV file
    /// (TestData/CMDB), from a SQL Server query (the SQL Server stand-in over the local MariaDB) and from a custom ODBC
    /// query (unixODBC with MariaDB's ODBC driver), the source table made by TestData/CMDB/source.sql.
    /// </summary>
    public class CmdbTests
    {
        private const string Query = "SELECT name AS clientfqname, sys_id AS clientrecordid, short_name AS clientname, owner AS contact, " +
            "os AS osname, ip AS ipaddress, installed AS commissioneddate, backup AS backuprequired, site AS [zonetype_Site] FROM ci";

        private const string OdbcString = "Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=[cmdb_odbc_instance_selrifen];" +
            "Uid=[cmdb_odbc_username_selrifen];Pwd=[cmdb_odbc_password_selrifen]";

        private static string Data(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "CMDB", file);

        private static string Source(LocalRun run) => run.MariaDbDatabase(File.ReadAllText(Data("source.sql")), "cmdbsource");

        private const string Clients = "SELECT cmdb_backup_client_name, cmdb_client_record_id, clientnickname, contact, client_os, ip_address, " +
            "commissioned_timeutc, backup_required FROM cmdb_client ORDER BY cmdb_client_record_id";

        [Fact]
        public void Test_connection_finds_the_csv_file_and_fails_on_a_missing_one()
        {
            using (var run = new LocalRun())
            {
                Func<string, int> testConnection = file => run.Cli("-tc", "-s", "cmdb01", "-e", "CMDB", "-properties",
                    run.Properties(("Product", "CSV_FS"), ("FilePath", file)));

                Assert.True(testConnection(Data("clients.csv")) == 0, run.Output);
                Assert.Contains("testconnection of CMDB for cmdb01 succeeded.", run.Output);

                Assert.Equal(1, testConnection(Data("missing.csv")));
                Assert.Contains("CSV via File System: Failed to open connection. File does not exist. " + Data("missing.csv"), run.Output);
            }
        }

        /// <summary>
        /// Each zonetype_X column gives the client a zone of type X (an empty one is skipped), and each zone is stored
        /// once; "No" turns backup off; a row without a record id is no client.
        /// </summary>
        [Fact]
        public void Policy_collects_the_clients_and_zones_of_a_csv_file()
        {
            using (var run = new LocalRun())
            {
                Assert.True(run.Cli("-p", "-s", "cmdb01", "-e", "CMDB", "-properties",
                    run.Properties(("Product", "CSV_FS"), ("FilePath", Data("clients.csv")))) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "srv01.corp.local|CI001|srv01|Ann Lee|Windows Server 2019|10.0.0.11|1709287200000|1",
                    "srv02.corp.local|CI002|srv02|Bob Ray|Ubuntu 22.04|10.0.0.12||0",
                }, run.Query(Clients));
                Assert.Equal(new[] { "CI001|Department|Finance", "CI001|Location|Berlin", "CI002|Location|Berlin" },
                    run.Query("SELECT cmdb_client_record_id, zonetypename, pq_zonename FROM cmdb_client_zone ORDER BY 1, 2"));
                Assert.Equal(new[] { "Department\\Finance|Department|Finance", "Location\\Berlin|Location|Berlin" },
                    run.Query("SELECT fqzonename, zonetypename, zonename FROM cmdb_zones ORDER BY fqzonename"));
            }
        }

        /// <summary>
        /// CSV via HTTP: the file is fetched from the HTTP stand-in (TestData/CMDB/routes.txt) with the user's Basic
        /// credentials and read as a file is; a wrong password fails the test connection with the server's status.
        /// </summary>
        [Fact]
        public void Csv_over_http_gives_the_clients_and_a_wrong_password_fails_the_test_connection()
        {
            using (var run = new LegacyRun("CMDB"))
            {
                Func<string, string, int> cli = (task, password) => run.Cli(task, "-s", "cmdb01", "-e", "CMDB", "-properties", run.Properties(
                    ("Product", "CSV_HTTP"), ("FileURL", $"https://127.0.0.1:{run.Port}/exports/clients.csv"),
                    ("Username", "exporter"), ("Password", password)));

                Assert.True(cli("-p", "csv-secret") == 0, run.Output);
                Assert.Equal(new[] { "srv01.corp.local|CI001", "srv02.corp.local|CI002" },
                    run.Query("SELECT cmdb_backup_client_name, cmdb_client_record_id FROM cmdb_client ORDER BY 2"));
                Assert.Equal(3, run.Query("SELECT * FROM cmdb_client_zone").Count);

                Assert.Equal(1, cli("-tc", "wrong"));
                Assert.Contains("Status code Unauthorized", run.Output);
            }
        }

        /// <summary>
        /// ServiceNow (REST): the table API on the HTTP stand-in (TestData/CMDB/routes.txt), read in pages until an empty
        /// one, with the field list's aliases naming the columns; a reference field gives its display value, an empty one
        /// no zone. A wrong password fails the test connection.
        /// </summary>
        [Fact]
        public void ServiceNow_rest_gives_the_clients_and_a_wrong_password_fails_the_test_connection()
        {
            using (var run = new LegacyRun("CMDB"))
            {
                Func<string, string, int> cli = (task, password) => run.Cli(task, "-s", "cmdb01", "-e", "CMDB", "-properties", run.Properties(
                    ("Product", "ServiceNowREST"), ("Instance", $"https://127.0.0.1:{run.Port}/"), ("Username", "cmdbapi"), ("Password", password),
                    ("ServiceNowClass", "cmdb_ci_server"), ("ServiceNowQueryParams", "operational_status=1"),
                    ("ServiceNowFieldList", "name AS clientfqname, sys_id AS clientrecordid, host_name AS clientname, assigned_to AS contact, " +
                        "os AS osname, ip_address AS ipaddress, location AS zonetype_Location")));

                Assert.True(cli("-p", "snow-secret") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "web01.corp.local|5f1a|web01|Carla Diaz|Linux Red Hat|10.2.0.31|1",
                    "web02.corp.local|6b2c|web02||Windows 2019 Datacenter|10.2.0.32|1",
                }, run.Query("SELECT cmdb_backup_client_name, cmdb_client_record_id, clientnickname, contact, client_os, ip_address, backup_required " +
                    "FROM cmdb_client ORDER BY 2"));
                Assert.Equal(new[] { "5f1a|Location|Madrid" }, run.Query("SELECT cmdb_client_record_id, zonetypename, pq_zonename FROM cmdb_client_zone"));

                Assert.Equal(1, cli("-tc", "wrong"));
                Assert.Contains("TestConnectionException: NULL response from request", run.Output);
            }
        }

        /// <summary>OAuth at a full instance URL: the token is asked of that host and the table is read with it.</summary>
        [Fact]
        public void ServiceNow_rest_signs_in_with_oauth_at_a_full_instance_url()
        {
            using (var run = new LegacyRun("CMDB"))
            {
                Assert.True(run.Cli("-tc", "-s", "cmdb01", "-e", "CMDB", "-properties", run.Properties(
                    ("Product", "ServiceNowREST"), ("Instance", $"https://127.0.0.1:{run.Port}/"), ("Username", "cmdbapi"), ("Password", "snow-secret"),
                    ("ServiceNowClass", "cmdb_ci_server"), ("ServiceNowUseOAuth", "Yes"), ("ServiceNowOAuthClientId", "selrifen"),
                    ("ServiceNowOAuthClientSecret", "oauth-secret"))) == 0, run.Output);
                Assert.Contains("testconnection of CMDB for cmdb01 succeeded.", run.Output);
            }
        }

        /// <summary>A caller's extra headers go with the ServiceNow request (the request manager called in process).</summary>
        [Fact]
        public void ServiceNow_request_sends_the_callers_extra_headers()
        {
            int port = LegacyRun.ClosedPort();
            var instance = new HttpListener();
            instance.Prefixes.Add("http://127.0.0.1:" + port + "/");
            instance.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = instance.GetContext();
                        context.Response.StatusCode = context.Request.Headers["Accept"] == "application/json" ? 200 : 406;
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The listener stopped.
                }
            }) { IsBackground = true }.Start();
            try
            {
                var manager = new Cmdb.RestClient.ServiceNowRequestManager(new Cmdb.CmdbServerProperties
                {
                    CmdbInstance = "http://127.0.0.1:" + port, UserName = "cmdbapi", Password = "snow-secret",
                    SecurityProtocol = Cmdb.SecurityProtocolEnum.DefaultTLS_1_2, ServiceNowUseProxyServer = Cmdb.ProxyServer.No,
                });
                Assert.NotNull(manager.ExecuteGetStringRequest("api/now/table/cmdb_ci_server", null, true,
                    new Dictionary<string, string> { { "Accept", "application/json" } }));
            }
            finally
            {
                instance.Stop();
            }
        }

        /// <summary>
        /// ServiceNow through its ODBC driver (a Windows driver that can't be had here): the policy plays back a capture
        /// of the clients, client zones and zones, as the plugin's capture mode records them, and stores them.
        /// </summary>
        [Fact]
        public void ServiceNow_odbc_policy_plays_back_a_capture()
        {
            using (var run = new LocalRun())
            {
                PluginCapture.Write(run.TaskFolder("cmdb", "cmdb01", "policy"), "CMDB", "26E34708", "PolicyCapture",
                    ("GetClientRecords", new List<CmdbClient>
                    {
                        new CmdbClient { CmdbBackupClientName = "erp01.corp.local", CmdbClientRecordId = "9d0e", ClientNickName = "erp01", BackupRequired = 1 },
                    }),
                    ("GetClientZonesRecords", new List<CmdbClientZone>
                    {
                        new CmdbClientZone { CmdbBackupClientName = "erp01.corp.local", CmdbClientRecordId = "9d0e", ZoneTypeName = "Site", PqZoneName = "Oslo" },
                    }),
                    ("GetZoneRecords", new List<CmdbZone> { new CmdbZone { ZoneName = "Oslo", FqZoneName = "Site\\Oslo", ZoneTypeName = "Site" } }));

                Assert.True(run.Cli("-p", "-s", "cmdb01", "-e", "cmdb", "-properties", run.Properties(
                    ("Product", "ServiceNow"), ("Instance", "corp"), ("CaptureMode", "Playback"))) == 0, run.Output);

                Assert.Equal(new[] { "erp01.corp.local|9d0e|erp01|1" },
                    run.Query("SELECT cmdb_backup_client_name, cmdb_client_record_id, clientnickname, backup_required FROM cmdb_client"));
                Assert.Equal(new[] { "9d0e|Site|Oslo" }, run.Query("SELECT cmdb_client_record_id, zonetypename, pq_zonename FROM cmdb_client_zone"));
                Assert.Equal(new[] { "Site\\Oslo|Oslo" }, run.Query("SELECT fqzonename, zonename FROM cmdb_zones"));
            }
        }

        [Fact]
        public void Test_connection_logs_in_to_sql_server_and_fails_on_a_wrong_password()
        {
            using (var run = new LocalRun())
            {
                string database = Source(run);
                int port = run.StartSqlServer();
                Func<string, int> testConnection = password => run.Cli("-tc", "-s", "cmdb01", "-e", "CMDB", "-properties", run.Properties(
                    ("Product", "MicrosoftSQL"), ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("SQLDatabase", database),
                    ("DatabaseAuthentication", "SQL"), ("Username", "cmdbreader"), ("Password", password), ("SQLQueryString", Query)));

                Assert.True(testConnection("cmdb-secret") == 0, run.Output);
                Assert.Contains("testconnection of CMDB for cmdb01 succeeded.", run.Output);

                Assert.Equal(1, testConnection("wrong"));
                Assert.Contains("TestConnectionException: Failed to open connection to SQL engine 127.0.0.1," + port + ", database " + database +
                    " with username cmdbreader.", run.Output);
            }
        }

        /// <summary>
        /// Rows are keyed by record id: a repeated id (app01-old) is no second client but still adds its zone, a row
        /// without one is dropped; "n" turns backup off.
        /// </summary>
        [Fact]
        public void Policy_collects_the_clients_and_zones_of_a_sql_server_query()
        {
            using (var run = new LocalRun())
            {
                string database = Source(run);
                int port = run.StartSqlServer();
                Assert.True(run.Cli("-p", "-s", "cmdb01", "-e", "CMDB", "-properties", run.Properties(
                    ("Product", "MicrosoftSQL"), ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("SQLDatabase", database),
                    ("DatabaseAuthentication", "SQL"), ("Username", "cmdbreader"), ("Password", "cmdb-secret"), ("SQLQueryString", Query))) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "app01.corp.local|a1f3|app01|Ann Lee|Windows Server 2022|10.1.0.21|1686817800000|1",
                    "app02.corp.local|b7c2|app02|Bob Ray|RHEL 9|10.1.0.22|0|0",
                }, run.Query(Clients));
                Assert.Equal(new[] { "app01-old.corp.local|a1f3|Site|London", "app01.corp.local|a1f3|Site|London", "app02.corp.local|b7c2|Site|Paris" },
                    run.Query("SELECT cmdb_backup_client_name, cmdb_client_record_id, zonetypename, pq_zonename FROM cmdb_client_zone ORDER BY 1"));
                Assert.Equal(new[] { "Site\\London", "Site\\Paris" }, run.Query("SELECT fqzonename FROM cmdb_zones ORDER BY 1"));
            }
        }

        /// <summary>The ODBC string's placeholders take the instance, user and password; the query is in the source's own dialect.</summary>
        [Fact]
        public void Custom_odbc_query_gives_the_clients_and_a_wrong_password_fails_the_test_connection()
        {
            using (var run = new LocalRun())
            {
                string database = Source(run);
                Func<string, string, int> cli = (task, password) => run.Cli(task, "-s", "cmdb01", "-e", "CMDB", "-properties", run.Properties(
                    ("Product", "Custom"), ("Instance", database), ("Username", "cmdbreader"), ("Password", password),
                    ("CustomOdbcConnectionString", OdbcString), ("SQLQueryString", Query.Replace("[zonetype_Site]", "zonetype_Site"))));

                Assert.True(cli("-p", "cmdb-secret") == 0, run.Output);
                Assert.Equal(new[] { "app01.corp.local|a1f3|app01", "app02.corp.local|b7c2|app02" },
                    run.Query("SELECT cmdb_backup_client_name, cmdb_client_record_id, clientnickname FROM cmdb_client ORDER BY 2"));
                Assert.Equal(new[] { "Site\\London", "Site\\Paris" }, run.Query("SELECT fqzonename FROM cmdb_zones ORDER BY 1"));

                Assert.Equal(1, cli("-tc", "wrong"));
                Assert.Contains("TestConnectionException: Failed to create database connection", run.Output);
            }
        }
    }
}
