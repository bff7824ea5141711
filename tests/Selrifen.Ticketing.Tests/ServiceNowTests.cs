using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Entities;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// ServiceNow (155) through the dispatcher (061 TicketingApiClient) as TicketingIncidentBLL calls it, against
    /// TestData/ServiceNow: the Table API under the instance's custom end point.
    /// </summary>
    public class ServiceNowTests
    {
        private static TicketingInstanceApiConnection Instance(TicketingStub stub, string password)
        {
            var instance = TicketingStub.Instance(1, "selrifen.svc", password);
            instance.InstanceName = "selrifendev";
            instance.CustomEndPoint = $"https://127.0.0.1:{stub.Port}/api/now";
            instance.TableName = "incident";
            instance.UserSysId = "6816f79cc0a8016401c5a33be04be441";
            instance.UserSysIdOpenIncident = instance.UserSysId;
            instance.StatesCodes = "<state><value>1</value><label>New</label></state><state><value>2</value><label>In Progress</label></state>" +
                                   "<state><value>6</value><label>Resolved</label></state><state><value>7</value><label>Closed</label></state>";
            instance.CloseCodes = "<resolutioncode><value>Solved (Permanently)</value><label>Solved (Permanently)</label></resolutioncode>";
            instance.ResolutionCode = "Solved (Permanently)";
            instance.ResolutionNote = "close_notes";
            instance.StateCloseIncident = "7";
            return instance;
        }

        [Fact]
        public void CreatesUpdatesAndClosesAnIncident()
        {
            using (var stub = new TicketingStub("ServiceNow"))
            {
                var instance = Instance(stub, "Snow-pw1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident
                {
                    Urgency = 3,
                    Impact = 2,
                    ShortDescription = "Job failure on Client: client01",
                    Description = "Backup failed on client01.",
                    TableName = instance.TableName,
                };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption, new Dictionary<string, object>());

                Assert.Equal("9d385017c611228701d22104cc95c371", created.SysId);
                Assert.Equal("INC0010001", created.Number);
                Assert.Equal("New", created.State);
                Assert.Equal(new DateTime(2024, 3, 1, 10, 0, 0), created.CreatedDateTime);
                Assert.Equal("Backup Operations", created.AssignmentGroup);
                Assert.Equal("Beth  Anglin", created.AssignedTo);

                var updated = TicketingApiClient.UpdateIncidentDescription(created, "\nAdditional failure occurred at 2024-03-01 11:00. The backup_id is 4711.\n",
                    instance, allowNonPrefixedDecryption, "Job 4711 failed again");

                Assert.Equal("In Progress", updated.State);
                Assert.EndsWith("The backup_id is 4711.\n", updated.Description);

                var states = TicketingApiClient.GetIncidentStates(instance, allowNonPrefixedDecryption);
                var closed = TicketingApiClient.CloseIncidents(instance, allowNonPrefixedDecryption, states, new List<TicketingIncident>
                {
                    new TicketingIncident { Id = 1, SysId = created.SysId, Number = created.Number, Description = "Backup succeeded on client01 at 2024-03-02 08:55." },
                });

                var incidentClosed = Assert.Single(closed);
                Assert.Equal("Closed", incidentClosed.State);
                Assert.False(incidentClosed.Active);
                Assert.Equal("Solved (Permanently)", incidentClosed.Close_code);
            }
        }

        [Fact]
        public void CreatesAnIncidentLeavingOutACustomFieldWithNoValue()
        {
            using (var stub = new TicketingStub("ServiceNow"))
            {
                var instance = Instance(stub, "Snow-pw1");
                var incident = new TicketingIncident { Urgency = 3, Impact = 2, ShortDescription = "Job failure on Client: client01", Description = "Backup failed on client01.", TableName = instance.TableName };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", ConfigParamBLL.AllowNonPrefixedDecryption(),
                    new Dictionary<string, object> { { "u_backup_window", null } });

                Assert.Equal("INC0010001", created.Number);
            }
        }

        [Fact]
        public void ARequestCarriesTheCallersExtraHeaders()
        {
            using (var stub = new TicketingStub("ServiceNow"))
            {
                var manager = new ServiceNow.ServiceNowRequestManager(Instance(stub, "Snow-pw1"), ConfigParamBLL.AllowNonPrefixedDecryption());
                Assert.NotNull(manager.ExecuteGetStringRequest($"https://127.0.0.1:{stub.Port}/api/now/table/sys_user_group", null, true,
                    new Dictionary<string, string> { { "Accept", "application/json" } }));
            }
        }

        [Fact]
        public void RejectedLoginEndsTheTestIncidentWithTheServiceAnswer()
        {
            using (var stub = new TicketingStub("ServiceNow"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "wrong-password"));

                Assert.StartsWith("Test failed with error: ", result);
                Assert.Contains("User Not Authenticated", result);
            }
        }
    }
}
