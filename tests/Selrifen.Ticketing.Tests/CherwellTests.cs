using System.Collections.Generic;
using BLL;
using Entities;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// Cherwell (112) through the dispatcher as TicketingIncidentBLL calls it, against TestData/Cherwell.
    /// </summary>
    public class CherwellTests
    {
        private static TicketingInstanceApiConnection Instance(TicketingStub stub, string password)
        {
            var instance = TicketingStub.Instance(6, "CSDAdmin", password);
            instance.InstanceName = "127.0.0.1:" + stub.Port;
            instance.ClientId = "9f3e2d10-6c0e-4a55-9d4e-2b7a1c8e5f01";
            instance.PrimaryAffectedService = "ShortDescription";
            return instance;
        }

        [Fact]
        public void CreatesAndUpdatesAnIncidentAndLeavesClosingToCherwell()
        {
            using (var stub = new TicketingStub("Cherwell"))
            {
                var instance = Instance(stub, "Cw-pw1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident
                {
                    Urgency = 2,
                    Impact = 2,
                    ShortDescription = "Job failure on Client: client01",
                    Description = "Backup failed on client01.",
                };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption, new Dictionary<string, object>());

                Assert.Equal("944d0f3a8e2f4d6a9e7b5c3d1a0f2e4b", created.SysId);
                Assert.Equal("101234", created.Number);
                Assert.Equal("New", created.State);
                Assert.Equal("True", created.Active);
                Assert.Equal("Backup Team", created.AssignmentGroup);
                Assert.Equal("Sam Support", created.AssignedTo);

                TicketingApiClient.UpdateIncidentDescription(created, "\nAdditional failure occurred at 2024-03-01 11:00. The backup_id is 4711.\n", instance, allowNonPrefixedDecryption);

                var closed = TicketingApiClient.CloseIncidents(instance, allowNonPrefixedDecryption, new List<Entities.TicketingSystem.IncidentState>(),
                    new List<TicketingIncident> { new TicketingIncident { Id = 1, SysId = created.SysId, Number = created.Number, Description = "Backup succeeded on client01." } });

                Assert.Null(closed);
            }
        }

        [Fact]
        public void RejectedLoginEndsTheTestIncidentWithTheServiceAnswer()
        {
            using (var stub = new TicketingStub("Cherwell"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "wrong-password"));

                Assert.Equal("Test failed with error: Cherwell REST API Authorization failed. Check your username, password and client id properties. Review log file for details.", result);
            }
        }
    }
}
