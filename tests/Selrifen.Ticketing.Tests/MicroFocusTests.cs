using System;
using System.Collections.Generic;
using BLL;
using Entities;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// Micro Focus Service Manager (089) through the dispatcher as TicketingIncidentBLL calls it, against
    /// TestData/MicroFocus.
    /// </summary>
    public class MicroFocusTests
    {
        private static TicketingInstanceApiConnection Instance(TicketingStub stub, string password)
        {
            var instance = TicketingStub.Instance(2, "falcon", password);
            instance.InstanceName = "127.0.0.1";
            instance.APIPortNumber = stub.Port;
            instance.TableName = "incident";
            instance.PrimaryAffectedService = "Backup Service";
            return instance;
        }

        [Fact]
        public void CreatesAndUpdatesAnIncidentAndLeavesClosingToServiceManager()
        {
            using (var stub = new TicketingStub("MicroFocus"))
            {
                var instance = Instance(stub, "Mf-pw1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident
                {
                    Urgency = 3,
                    Impact = 2,
                    ShortDescription = "Job failure on Client: client01",
                    Description = "Backup failed on client01.",
                };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption, new Dictionary<string, object>());

                Assert.Equal("IM10001", created.SysId);
                Assert.Equal("IM10001", created.Number);
                Assert.Equal("Open", created.State);
                Assert.Equal("True", created.Active);
                Assert.Equal("Backup Ops", created.AssignmentGroup);

                var updated = TicketingApiClient.UpdateIncidentDescription(created, "\nAdditional failure occurred at 2024-03-01 11:00. The backup_id is 4711.\n", instance, allowNonPrefixedDecryption);

                Assert.Equal("Work In Progress", updated.State);
                Assert.Equal("Backup failed on client01.\nAdditional failure occurred at 2024-03-01 11:00. The backup_id is 4711.\n", updated.Description);

                var closed = TicketingApiClient.CloseIncidents(instance, allowNonPrefixedDecryption, TicketingApiClient.GetIncidentStates(instance, allowNonPrefixedDecryption),
                    new List<TicketingIncident> { new TicketingIncident { Id = 1, SysId = created.SysId, Number = created.Number, Description = "Backup succeeded on client01." } });

                Assert.Null(closed);
            }
        }

        /// <summary>Service Manager names the assignee in one field, which the incident keeps once.</summary>
        [Fact]
        public void CreatedAndUpdatedIncidentsAreAssignedToTheServiceDesksAssignee()
        {
            using (var stub = new TicketingStub("MicroFocus"))
            {
                var instance = Instance(stub, "Mf-pw1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident { Urgency = 3, Impact = 2, ShortDescription = "Job failure on Client: client01", Description = "Backup failed on client01." };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption, new Dictionary<string, object>());
                Assert.Equal("BOB.HELPDESK", created.AssignedTo);

                var updated = TicketingApiClient.UpdateIncidentDescription(created, "\nAdditional failure occurred at 2024-03-01 11:00.\n", instance, allowNonPrefixedDecryption);
                Assert.Equal("BOB.HELPDESK", updated.AssignedTo);
            }
        }

        [Fact]
        public void PullsTheIncidentsUpdatedSinceTheDayBeforeTheLastCheck()
        {
            using (var stub = new TicketingStub("MicroFocus"))
            {
                var updates = TicketingApiClient.GetAllIncidentUpdates(Instance(stub, "Mf-pw1"), ConfigParamBLL.AllowNonPrefixedDecryption());

                var incident = Assert.Single(updates);
                Assert.Equal("IM10001", incident.Number);
                Assert.Equal("Closed", incident.State);
                Assert.False(incident.Active);
            }
        }

        [Fact]
        public void RejectedLoginEndsTheTestIncidentWithTheServiceAnswer()
        {
            using (var stub = new TicketingStub("MicroFocus"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "wrong-password"));

                Assert.Equal("Test failed with error: Not Authorized\n - The remote server returned an error: (401) Unauthorized.", result);
            }
        }
    }
}
