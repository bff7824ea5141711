using System.Collections.Generic;
using BLL;
using Entities;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// BMC Remedy (015) through the dispatcher as TicketingIncidentBLL calls it, against TestData/Remedy.
    /// </summary>
    public class RemedyTests
    {
        private static TicketingInstanceApiConnection Instance(TicketingStub stub, string password)
        {
            var instance = TicketingStub.Instance(5, "Selrifen", password);
            instance.InstanceName = "127.0.0.1";
            instance.APIPortNumber = stub.Port;
            instance.PrimaryAffectedService = "PPL000000000107";
            instance.CompanyId = "User Service Restoration";
            instance.CompanyName = "Direct Input";
            return instance;
        }

        [Fact]
        public void CreatesAndUpdatesAnIncidentAndLeavesClosingToRemedy()
        {
            using (var stub = new TicketingStub("Remedy"))
            {
                var instance = Instance(stub, "Remedy-pw1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident
                {
                    Urgency = 3,
                    Impact = 2,
                    ShortDescription = "Job failure on Client: client01",
                    Description = "Backup failed on client01.",
                };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption, new Dictionary<string, object>());

                Assert.Equal("000000000000101", created.SysId);
                Assert.Equal("INC000000000101", created.Number);
                Assert.Equal("Assigned", created.State);
                Assert.Equal("Backup Support", created.AssignmentGroup);
                Assert.Equal("Allen Allbrook", created.AssignedTo);

                TicketingApiClient.UpdateIncidentDescription(created, "\nAdditional failure occurred at 2024-03-01 11:00. The backup_id is 4711.\n", instance, allowNonPrefixedDecryption);

                var closed = TicketingApiClient.CloseIncidents(instance, allowNonPrefixedDecryption, TicketingApiClient.GetIncidentStates(instance, allowNonPrefixedDecryption),
                    new List<TicketingIncident> { new TicketingIncident { Id = 1, SysId = created.SysId, Number = created.Number, Description = "Backup succeeded on client01." } });

                Assert.Null(closed);
            }
        }

        [Fact]
        public void RejectedLoginEndsTheTestIncidentWithTheServiceAnswer()
        {
            using (var stub = new TicketingStub("Remedy"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "wrong-password"));

                Assert.Equal("Test failed with error: ERROR - Authentication failed - Selrifen", result);
            }
        }

        [Fact]
        public void RejectedLoginWithoutAppendedTextStillGivesTheServiceAnswer()
        {
            using (var stub = new TicketingStub("Remedy"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "Remedy-old"));

                Assert.Equal("Test failed with error: ERROR - Password expired - ", result);
            }
        }
    }
}
