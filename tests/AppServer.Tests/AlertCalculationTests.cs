using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace AppServer.Tests
{
    /// <summary>
    /// The alert calculation as its outside caller runs it (LaunchAlertCalculation over the service contract), on backup-log
    /// rows, collection runs and media pools of each test's own, and what it leaves: fired alerts (GetFiredAlerts), the
    /// incidents it raises on a ticketing instance (ServiceNow, stood in for by stubs/HttpStub) and those it queues.
    /// </summary>
    [Collection("AppServer")]
    public class AlertCalculationTests
    {
        private const int BackupFailures = 2, DataCollectionFailures = 3, Storage = 4, ServiceNow = 1;
        private static readonly Guid BackupActivity = new Guid("a05f2ab2-34bf-477e-b772-64bc31001a2e");
        private static readonly Guid DataCollection = new Guid("0b595920-6bec-4f78-960a-516f984048b9");
        private static readonly Guid StorageCollections = new Guid("38803b36-d231-4dea-823c-8e5542c3eeff");

        private readonly AppServerFixture _server;
        private readonly string _tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public AlertCalculationTests(AppServerFixture server)
        {
            _server = server;
            // Failed incidents are queued to be opened again (read by the calculation, cached for a minute: set for every run).
            _server.Execute("DELETE FROM zparams WHERE paramname = 'UseQueueInTicketingIntegration'; " +
                "INSERT INTO zparams (paramname, paramvalue) VALUES ('UseQueueInTicketingIntegration', 'TRUE')");
            _server.Execute("INSERT IGNORE INTO backupproducts (product_id, productname) VALUES (9370, 'AlertTests')");
            _server.Execute("INSERT IGNORE INTO levels (level_id, canonicallevelname) VALUES (9370, 'Full')");
        }

        [Fact]
        public void BackupFailuresFireTheAlertTheyMeetOncePerNewFailure()
        {
            int serverId = AddServer("bkp-" + _tag);
            int alpha = AddClient(serverId, "alpha-" + _tag), beta = AddClient(serverId, "beta-" + _tag);
            long[] alphaJobs = AddJobs(serverId, alpha, 0, 0, 0);
            AddJobs(serverId, beta, 0, 1);
            // Three consecutive failures meet an alert at three (mailed), not one at four.
            int atThree = AddAlert(BackupFailures, "consecutive_per_client", 3, BackupActivity, serverId, emails: "ops@test.local");
            int atFour = AddAlert(BackupFailures, "consecutive_per_client", 4, BackupActivity, serverId);
            try
            {
                using (var smtp = new SmtpReceiver())
                {
                    foreach (var setting in new Dictionary<string, string> { ["EmailServer"] = "127.0.0.1", ["EmailPort"] = smtp.Port.ToString(),
                        ["EmailFromEmail"] = "selrifen@test.local", ["EmailFromName"] = "Selrifen", ["EmailSendAnon"] = "true", ["StartTLS"] = "false" })
                        _server.AsAdmin(c => c.UpdateConfigParam(setting.Key, setting.Value, false));
                    _server.AsAdmin(c => c.LaunchAlertCalculation(0, ""));

                    // The mail names the alert's server and client, its report (csv) the failed backups the alert was fired for.
                    Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                    Assert.Contains("Subject: Alert (bkp-" + _tag + ", alpha-" + _tag + "): consecutive_per_client 3 " + _tag,
                        System.Text.RegularExpressions.Regex.Replace(smtp.Received.Task.Result, "\r?\n[ \t]", " "));
                    Assert.Equal(3, SmtpReceiver.DecodedAttachments(smtp.Received.Task.Result).Split('\n').Count(l => l.Contains("alpha-" + _tag)));
                }

                Alert fired = Assert.Single(_server.AsAdmin(c => c.GetFiredAlertsByConfigId(atThree)));
                Assert.Equal(3, fired.ResultCount);
                Assert.Empty(_server.AsAdmin(c => c.GetFiredAlertsByConfigId(atFour)));
                Assert.Contains(_server.AsAdmin(c => c.GetFiredAlerts()), a => a.AlertId == fired.AlertId && a.AlertConfigId == atThree);
                Assert.Equal(string.Join(",", alphaJobs), _server.Scalar("SELECT GROUP_CONCAT(backup_id ORDER BY backup_id) FROM zrfx_alertbackup WHERE alert_id = @id",
                    new SqlParameter("@id", fired.AlertId)));

                // The same rows again: the states have seen them, nothing new fires.
                _server.AsAdmin(c => c.LaunchAlertCalculation(0, ""));
                Assert.Single(_server.AsAdmin(c => c.GetFiredAlertsByConfigId(atThree)));

                // A fourth failure is a new state: both alerts fire (the first one again).
                AddJobs(serverId, alpha, 0);
                _server.AsAdmin(c => c.LaunchAlertCalculation(0, ""));
                Assert.Equal(new[] { 4, 3 }, _server.AsAdmin(c => c.GetFiredAlertsByConfigId(atThree)).Select(a => a.ResultCount).ToArray());
                Assert.Equal(4, Assert.Single(_server.AsAdmin(c => c.GetFiredAlertsByConfigId(atFour))).ResultCount);
            }
            finally
            {
                _server.AsAdmin(c => c.DeleteAlertConfigById(atThree));
                _server.AsAdmin(c => c.DeleteAlertConfigById(atFour));
            }
        }

        [Fact]
        public void AlertOnTicketingInstanceRaisesItsIncidentThereAndQueuesOneThatFails()
        {
            int serverId = AddServer("bkp-" + _tag);
            int gamma = AddClient(serverId, "gamma-" + _tag), delta = AddClient(serverId, "delta-" + _tag);
            long[] gammaJobs = AddJobs(serverId, gamma, 0, 0);
            long[] deltaJobs = AddJobs(serverId, delta, 0, 0);
            foreach (long job in gammaJobs.Concat(deltaJobs))
                _server.Execute("INSERT INTO jobmessagelog (backup_id, messagedatetime, errorset, errorcount, proprietaryerrorcode, messagetext) " +
                    "VALUES (@id, UTC_TIMESTAMP(), 1, 1, 'E42', 'Tape drive offline')", new SqlParameter("@id", job));
            // The stand-in opens an incident only for the alert's data (else 404); its "down" path answers 503.
            string incident = "\"short_description\":\"Job failure on Client: gamma-" + _tag + " on Backup Server: bkp-" + _tag + ".\"";
            using (var stub = new ServiceNowStandIn(
                "GET /ok/table/sys_user | 200 | users.json\nGET /down/table/sys_user | 200 | users.json\n" +
                "POST /ok/table/incident | 201 | created.json | | body " + incident + " | body Alert gamma " + _tag + " | body E42 | body Tape drive offline\n" +
                "POST /ok/table/incident | 201 | created2.json | | body delta-" + _tag + " | body Restarted by hand\n" +
                "POST /down/table/incident | 503 | down.json\n"))
            {
                int okInstance = AddInstance(stub.Url + "/ok"), downInstance = AddInstance(stub.Url + "/down");
                int onOk = AddAlert(BackupFailures, "consecutive_per_client", 2, BackupActivity, serverId, "Alert gamma " + _tag, okInstance, gamma);
                int onDown = AddAlert(BackupFailures, "consecutive_per_client", 2, BackupActivity, serverId, "Alert delta " + _tag, downInstance, delta);
                try
                {
                    _server.AsAdmin(c => c.LaunchAlertCalculation(0, ""));

                    // The incident as the stand-in answered it, with the client it covers and its failed backups.
                    Assert.Equal("INC0010001 client " + gamma + " " + string.Join(",", gammaJobs), _server.Scalar(
                        "SELECT CONCAT(i.number, ' ', e.entity_type, ' ', e.client_id, ' ', (SELECT GROUP_CONCAT(b.backup_id ORDER BY b.backup_id) " +
                        "FROM zticket_incident_backup b WHERE b.snow_incident_id = i.snow_incident_id)) FROM zticket_incident i " +
                        "JOIN zticket_incident_entity e ON e.incident_id = i.snow_incident_id WHERE i.alertconfig_id = @id", new SqlParameter("@id", onOk)));
                    // The one that failed: queued for its state with its backups' errors, and the send's error kept.
                    Assert.Equal("delta-" + _tag + " E42 Tape drive offline", _server.Scalar(
                        "SELECT CONCAT(q.entity_name, ' ', e.errorcode, ' ', e.errormessage) FROM zticket_incident_queue q " +
                        "JOIN zticket_incident_queue_error e ON e.incidentqueue_id = q.incidentqueue_id " +
                        "JOIN zrfx_alertassetstate s ON s.alertstate_id = q.alertstate_id AND s.client_id = @client " +
                        "WHERE q.alertconfig_id = @id AND q.incident_generated = 0", new SqlParameter("@id", onDown), new SqlParameter("@client", delta)));
                    Assert.Contains("ServiceNow API did not return a valid result", (string)_server.Scalar(
                        "SELECT CONCAT(backup_id, ' ', errormessage) FROM zticket_incident_failed WHERE alertconfig_id = @id AND backup_id = @job",
                        new SqlParameter("@id", onDown), new SqlParameter("@job", deltaJobs[0])));
                    Assert.Equal(0L, Convert.ToInt64(_server.Scalar("SELECT COUNT(*) FROM zticket_incident WHERE alertconfig_id = @id", new SqlParameter("@id", onDown))));

                    // CreateIncident, as the outside caller opens one on an alert's state, its description added.
                    TicketingInstanceApiConnection instance = _server.AsAdmin(c => c.GetTicketingInstanceById(okInstance));
                    var state = new AlertAssetState
                    {
                        AlertConfigId = onOk, AlertStateId = -1, ServerId = serverId, ClientId = delta, LastJobDateTimeLocal = new DateTime(2024, 3, 1, 10, 0, 0),
                        BackupJob = new List<AlertAssetStateBackupDetail> { new AlertAssetStateBackupDetail { BackupId = deltaJobs[1], ClientName = "delta-" + _tag, ServerName = "bkp-" + _tag, TargetName = "/data", JobDateTime = "2024-03-01 10:00" } },
                    };
                    TicketingIncident opened = _server.AsAdmin(c => c.CreateIncident(instance, "client", state, "delta-" + _tag, "Restarted by hand.\n"));
                    Assert.Equal("INC0010002", opened.Number);
                    Assert.Equal(deltaJobs[1], Convert.ToInt64(_server.Scalar("SELECT b.backup_id FROM zticket_incident_backup b " +
                        "JOIN zticket_incident i ON i.snow_incident_id = b.snow_incident_id WHERE i.number = 'INC0010002' AND i.alertconfig_id = @id",
                        new SqlParameter("@id", onOk))));
                }
                finally
                {
                    _server.AsAdmin(c => c.DeleteAlertConfigById(onOk));
                    _server.AsAdmin(c => c.DeleteAlertConfigById(onDown));
                }
            }
        }

        [Fact]
        public void DataCollectionAndStorageAlertsFireOnceOnWhatIsNew()
        {
            int serverId = AddServer("dc-" + _tag);
            foreach (int status in new[] { 2, 2, 0 })
                _server.Execute("INSERT INTO zrequests (server_id, commandtype_id, statuscode, errormessagetext, daterequested) " +
                    "VALUES (@server, (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = 'BackupActivity'), @status, 'Login failed', UTC_TIMESTAMP(3))",
                    new SqlParameter("@server", serverId), new SqlParameter("@status", status));
            // Media pools: 5 GB free of 100 (under the alert's 10 GB), 90 GB free.
            const long GB = 1L << 30;
            int full = AddPool(serverId, "full-" + _tag, 100 * GB, 95 * GB);
            AddPool(serverId, "roomy-" + _tag, 100 * GB, 10 * GB);
            int collections = AddAlert(DataCollectionFailures, "datacollection_failures", 2, DataCollection, serverId);
            int storage = AddAlert(Storage, "storage_threshold_gb", 0, StorageCollections, serverId, lessThan: 10);
            try
            {
                _server.AsAdmin(c => c.LaunchAlertCalculation(0, ""));
                _server.AsAdmin(c => c.LaunchAlertCalculation(0, ""));

                Assert.Equal("2", _server.Scalar("SELECT GROUP_CONCAT(n) FROM (SELECT COUNT(*) AS n FROM alerts_data_collection a " +
                    "JOIN alerts_data_collection_detail d ON d.alerts_data_collection_id = a.alerts_data_collection_id WHERE a.alertconfig_id = @id " +
                    "GROUP BY a.alerts_data_collection_id) x", new SqlParameter("@id", collections)));
                Assert.Equal(full + " 5", _server.Scalar("SELECT GROUP_CONCAT(CONCAT(st.mediapool_id, ' ', ROUND(st.byteusage / POW(2, 30)))) " +
                    "FROM alerts_storage a JOIN alerts_storage_state st ON st.alerts_storage_id = a.alerts_storage_id WHERE a.alertconfig_id = @id",
                    new SqlParameter("@id", storage)));
            }
            finally
            {
                _server.AsAdmin(c => c.DeleteAlertConfigById(collections));
                _server.AsAdmin(c => c.DeleteAlertConfigById(storage));
            }
        }

        private int AddServer(string name) =>
            Convert.ToInt32(_server.Scalar("INSERT INTO servers (serverfqname, product_id) VALUES (@name, 9370); SELECT LAST_INSERT_ID()", new SqlParameter("@name", name)));

        private int AddClient(int serverId, string name) =>
            Convert.ToInt32(_server.Scalar("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@server, 9370, @name); SELECT LAST_INSERT_ID()",
                new SqlParameter("@server", serverId), new SqlParameter("@name", name)));

        /// <summary>A client's jobs (1 success, 0 failure) of the last hours, oldest first, written now; their backup ids.</summary>
        private long[] AddJobs(int serverId, int clientId, params int[] statuses)
        {
            var ids = new List<long>();
            for (int i = 0; i < statuses.Length; i++)
                ids.Add(Convert.ToInt64(_server.Scalar(
                    "INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, jobdatetimelocal, jobstatus) " +
                    "VALUES (@server, @client, 0, 9370, UTC_TIMESTAMP() - INTERVAL @ago MINUTE, UTC_TIMESTAMP() - INTERVAL @ago MINUTE, @status); SELECT LAST_INSERT_ID()",
                    new SqlParameter("@server", serverId), new SqlParameter("@client", clientId), new SqlParameter("@ago", 60 * (statuses.Length - i)),
                    new SqlParameter("@status", statuses[i]))));
            return ids.ToArray();
        }

        private int AddPool(int serverId, string name, long capacity, long used)
        {
            int id = Convert.ToInt32(_server.Scalar("INSERT INTO mediapool (mediapoolname, server_id) VALUES (@name, @server); SELECT LAST_INSERT_ID()",
                new SqlParameter("@name", name), new SqlParameter("@server", serverId)));
            _server.Execute("INSERT INTO mediapoolinventory (server_id, mediapool_id, pulleddate, capacity, bytecount) VALUES (@server, @pool, UTC_DATE(), @capacity, @used)",
                new SqlParameter("@server", serverId), new SqlParameter("@pool", id), new SqlParameter("@capacity", capacity), new SqlParameter("@used", used));
            return id;
        }

        /// <summary>
        /// An alert of a type and calculation on a saved report of its report with one backup server (and client) chosen, as the
        /// administrator; with an instance, it raises incidents there, with addresses it mails.
        /// </summary>
        private int AddAlert(int type, string calculation, int moreThan, Guid report, int serverId, string name = null, int? instance = null,
            int? clientId = null, int lessThan = 0, string emails = null)
        {
            var criteria = new Dictionary<string, QueryCriteriaItem> { ["BackupServers"] = new QueryCriteriaItem { Name = "BackupServers", Values = new List<object> { serverId } } };
            if (clientId != null)
                criteria["BackupClients"] = new QueryCriteriaItem { Name = "BackupClients", Values = new List<object> { clientId.Value } };
            name = name ?? calculation + " " + moreThan + " " + _tag;
            int savedReportId = _server.AsAdmin(c => c.SaveReport(new SavedReport
            {
                reportderivedtype_id = c.GetReportByGUID(report).Id, reportderivedtype_guid = report, savedreport_name = name,
                savedreport_guid = Guid.NewGuid(), AccessSettings = -1, SchedulePriority = ESchedulePriority.Normal, criteria = criteria,
            }, false)).Key;
            return _server.AsAdmin(c => c.AddAlertConfig(new AlertConfig
            {
                AlertName = name, AlertConfigTypeId = type, CalculationType = calculation, SavedReportId = savedReportId, SignalIfMoreThanCount = moreThan,
                SignalIfLessThanCount = lessThan, Enabled = true, FileTypes = "csv", AlertPropertiesXml = "<Properties/>", AlertEmails = emails,
                OutcomeTypeId = instance != null ? (int)AlertTypes.GENERATEINCIDENTS : emails != null ? (int)AlertTypes.EMAIL : (int?)null, SnowInstanceId = instance,
            }));
        }

        /// <summary>A ServiceNow instance reached at the end point given (its Table API under it), as the administrator adds one.</summary>
        private int AddInstance(string endPoint) =>
            _server.AsAdmin(c => c.AddTicketingInstance(new TicketingInstanceApiConnection
            {
                InstanceName = "selrifendev", DisplayName = "Desk " + endPoint, TypeIntegration = ServiceNow, UserName = "selrifen.svc",
                UserNameOpenIncident = "selrifen.svc", Password = c.EncryptPassword("Snow-pw1"), CustomEndPoint = endPoint, TableName = "incident",
                SyncWithIncidentSystem = 1, DefaultImpact = 2, DefaultUrgency = 3, FailureThreshold = 3, MaxNumFailuresDetail = 5, RetryRequest = 1,
                TableNameSchema = "{\"result\":[]}",
                StatesCodes = "<state><value>1</value><label>New</label></state><state><value>7</value><label>Closed</label></state>",
            }));

        /// <summary>stubs/HttpStub serving ServiceNow's Table API from the routes given, over HTTP on a free port.</summary>
        private sealed class ServiceNowStandIn : IDisposable
        {
            private readonly Process _stub;
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "servicenow-" + Guid.NewGuid().ToString("N"));

            public string Url { get; }

            public ServiceNowStandIn(string routes)
            {
                Directory.CreateDirectory(_folder);
                File.WriteAllText(Path.Combine(_folder, "routes.txt"), routes);
                File.WriteAllText(Path.Combine(_folder, "users.json"), "{\"result\":[{\"sys_id\":\"6816f79cc0a8016401c5a33be04be441\",\"user_name\":\"selrifen.svc\"}]}");
                foreach (string number in new[] { "1", "2" })
                    File.WriteAllText(Path.Combine(_folder, number == "1" ? "created.json" : "created2.json"), "{\"result\":{\"sys_id\":\"9d385017c611228701d22104cc95c37" + number +
                        "\",\"number\":\"INC001000" + number + "\",\"state\":\"1\",\"active\":\"true\",\"opened_at\":\"2024-03-01 10:00:00\",\"category\":\"inquiry\"}}");
                File.WriteAllText(Path.Combine(_folder, "down.json"), "{\"error\":{\"message\":\"Instance unavailable\"},\"status\":\"failure\"}");
                // From the tests' own folder: they run in the runner's AppDomain (xunit.runner.json), whose base is the runner's.
                string root = Path.GetDirectoryName(typeof(AlertCalculationTests).Assembly.Location);
                while (!File.Exists(Path.Combine(root, "Selrifen.sln"))) root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
                _stub = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(root, "stubs", "HttpStub", "bin", "Release", "HttpStub.dll") +
                    "\" --folder \"" + _folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                string line;
                while ((line = _stub.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening on ")) { }
                Url = line.Substring("Listening on ".Length).TrimEnd('/');
                _stub.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            }

            public void Dispose()
            {
                _stub.Kill();
                _stub.WaitForExit();
                Directory.Delete(_folder, true);
            }
        }
    }
}
