using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using Common.Crypto;
using DAL;
using DAL.TicketingIncidentsDAL;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// The periodic incident pull (TicketingIncidentBLL.PullAllIncidentUpdateInfo, as the application server runs it) of a
    /// ServiceNow instance kept in the central database, with EnableServiceNowNewSettings on: the backup incidents whose
    /// jobs have succeeded since are closed (TestData/ServiceNow), or in event mode get a close event to send.
    /// </summary>
    public class IncidentCloseTests
    {
        private const string SysIdSucceeding = "5e2a1c0fdb0f2010a1b2c3d4e5f60001", SysIdFailing = "5e2a1c0fdb0f2010a1b2c3d4e5f60002";

        /// <summary>A ServiceNow instance closing incidents in state 2 on any successful job of the last 24 hours, with
        /// two incidents: one on a client whose job has since succeeded, one on a client still failing; their ids.</summary>
        private static (int Instance, int Succeeding, int Failing) MakeInstance(TicketingStub stub, int sync)
        {
            Execute("DELETE FROM zparams WHERE paramname = 'EnableServiceNowNewSettings'; " +
                    "INSERT INTO zparams (paramname, paramvalue) VALUES ('EnableServiceNowNewSettings', 'true')");
            int instance = Scalar("INSERT INTO zticket_instance_api_connection (instance_name, display_name, user_name, user_name_open_incident, " +
                "typeintegration_id, sn_table_name, password, user_sys_id, user_sys_id_open_incident, is_https, custom_endpoint, state_closeincident, " +
                "resolution_code, resolution_note, states_codes, close_codes, allow_closeincident, condition_closeincident, stateslist_allowcloseincident, " +
                "success_backupdays_closeincident, success_backuphours_closeincident, sync_withIncidentSystem, selrifen_id_fieldname, selrifen_id_prefix, " +
                "retryRequest, retryInterval, last_check_datetime_utc) VALUES ('selrifendev', 'Close test', 'selrifen.svc', 'selrifen.svc', 1, 'incident', " +
                "@password, '6816f79cc0a8016401c5a33be04be441', '6816f79cc0a8016401c5a33be04be441', 1, @url, '7', 'Solved (Permanently)', 'close_notes', " +
                "'<state><value>2</value><label>In Progress</label></state><state><value>7</value><label>Closed</label></state>', " +
                "'<resolutioncode><value>Solved (Permanently)</value><label>Solved (Permanently)</label></resolutioncode>', 1, 2, '2', 0, 24, @sync, " +
                "'correlation_id', 'SEL', 1, 10, '2024-03-01'); SELECT LAST_INSERT_ID()",
                new SqlParameter("@password", AESEncryption.Encrypt("Snow-pw1", TicketingStub.EncryptionKey)),
                new SqlParameter("@url", $"https://127.0.0.1:{stub.Port}/api/now"), new SqlParameter("@sync", sync));
            int server = Scalar("INSERT INTO servers (serverfqname, product_id) VALUES ('nbu-master.example.test', 1); SELECT LAST_INSERT_ID()");
            int Incident(string sysId, string client, params int[] laterJobs)
            {
                int clientId = Scalar("INSERT INTO clients (server_id, clientfqname) VALUES (@server, @client); SELECT LAST_INSERT_ID()",
                    new SqlParameter("@server", server), new SqlParameter("@client", client));
                int incident = Scalar("INSERT INTO zticket_incident (snow_instance_id, sn_table_name, sys_id, number, state, active) " +
                    "VALUES (@instance, 'incident', @sys, 'INC', 'New', 'True'); SELECT LAST_INSERT_ID()", new SqlParameter("@instance", instance), new SqlParameter("@sys", sysId));
                // The failure the incident was opened for, three hours ago, then the later jobs (1 success, 0 failed).
                Execute("INSERT INTO backupjobs (server_id, client_id, target_id, level_id, joblocaldatetime, jobstatus) VALUES (@server, @client, 0, 0, NOW() - INTERVAL 3 HOUR, 0); " +
                        "INSERT INTO zticket_incident_backup (snow_incident_id, backup_id) VALUES (@incident, LAST_INSERT_ID()); " +
                        "INSERT INTO zticket_incident_entity (incident_id, entity_type, server_id, client_id, target_id, level_id, backupjobdatetime) " +
                        "VALUES (@incident, 'client', @server, @client, 0, 0, NOW() - INTERVAL 3 HOUR)",
                    new SqlParameter("@server", server), new SqlParameter("@client", clientId), new SqlParameter("@incident", incident));
                foreach (int status in laterJobs)
                    Execute("INSERT INTO backupjobs (server_id, client_id, target_id, level_id, joblocaldatetime, jobdurationseconds, jobstatus) " +
                            "VALUES (@server, @client, 0, 0, NOW() - INTERVAL 1 HOUR, 95, @status)",
                        new SqlParameter("@server", server), new SqlParameter("@client", clientId), new SqlParameter("@status", status));
                return incident;
            }
            return (instance, Incident(SysIdSucceeding, "client-ok.example.test", 1), Incident(SysIdFailing, "client-bad.example.test", 0));
        }

        [Fact]
        public void PullClosesTheIncidentWhoseJobsSucceedAgain_AndKeepsTheFailingOne()
        {
            using (var stub = new TicketingStub("ServiceNow"))
            {
                var (instance, succeeding, failing) = MakeInstance(stub, 1);

                TicketingIncidentBLL.PullAllIncidentUpdateInfo(instance);

                Assert.Equal(1, stub.Answered("PUT /api/now/table/incident/" + SysIdSucceeding, 1));
                Assert.Equal(0, stub.Answered("PUT /api/now/table/incident/" + SysIdFailing, 0));
                Assert.Equal("Closed|False", Scalar<string>("SELECT CONCAT(state, '|', active) FROM zticket_incident WHERE snow_incident_id = @id", new SqlParameter("@id", succeeding)));
                Assert.Equal("In Progress|True", Scalar<string>("SELECT CONCAT(state, '|', active) FROM zticket_incident WHERE snow_incident_id = @id", new SqlParameter("@id", failing)));
            }
        }

        [Fact]
        public void InEventMode_PullAddsOneCloseEventToSend()
        {
            using (var stub = new TicketingStub("ServiceNow"))
            {
                var (instance, succeeding, _) = MakeInstance(stub, 2);

                TicketingIncidentBLL.PullAllIncidentUpdateInfo(instance);
                TicketingIncidentBLL.PullAllIncidentUpdateInfo(instance);

                var toSend = Assert.Single(IncidentEventDAL.Instance.GetAllIncidentEventsToSend(instance));
                Assert.Equal((int)Selrifen.Ticketing.Common.IncidentEventType.CLOSE, toSend.EventType);
                Assert.Equal(succeeding, toSend.IncidentId);
                Assert.Contains("Backup Status: Successful", toSend.MappedFields);
                Assert.Equal(0, stub.Answered("PUT ", 0));
            }
        }

        private static void Execute(string sql, params SqlParameter[] parameters) => Scalar<object>(sql, parameters);

        private static int Scalar(string sql, params SqlParameter[] parameters) => Convert.ToInt32(Scalar<object>(sql, parameters));

        private static T Scalar<T>(string sql, params SqlParameter[] parameters)
        {
            using (var connection = DbHelper.GetConnection())
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return (T)command.ExecuteScalar();
            }
        }
    }
}
