using System.Collections.Generic;
using BLL;
using Entities;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.ConnectWise;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// ConnectWise Manage (021) through the dispatcher as TicketingIncidentBLL calls it, against TestData/ConnectWise.
    /// </summary>
    public class ConnectWiseTests
    {
        private static TicketingInstanceApiConnection Instance(TicketingStub stub, string privateKey)
        {
            var instance = TicketingStub.Instance(4, "selrifen.api", "unused");
            instance.InstanceName = "127.0.0.1:" + stub.Port;
            instance.CompanyName = "selrifen";
            instance.PublicKey = "pubkey1";
            instance.PrivateKey = privateKey;
            instance.ClientId = "3bd5e5cc-cd4c-4d33-bb8e-7a4e3d8d8f6f";
            // The company list the instance keeps once saved (TicketingIncidentBLL fills it from company/companies).
            instance.TableNameSchema = "[{\"id\":250,\"identifier\":\"selrifen\",\"name\":\"Selrifen\"}]";
            instance.StatesCodes = "<state><value>1</value><label>New</label></state><state><value>5</value><label>Completed</label></state>";
            instance.StateCloseIncident = "5";
            return instance;
        }

        [Fact]
        public void CreatesUpdatesAndClosesATicket()
        {
            using (var stub = new TicketingStub("ConnectWise"))
            {
                var instance = Instance(stub, "privkey1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident
                {
                    Urgency = 2,
                    Impact = 2,
                    ShortDescription = "Job failure on Client: client01",
                    Description = "Backup failed on client01.",
                };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption,
                    new Dictionary<string, object> { { "work_notes", "Job 4711 failed" } });

                Assert.Equal("1234", created.SysId);
                Assert.Equal("1234", created.Number);
                Assert.Equal("New", created.State);
                Assert.Equal("ServiceTicket", created.Category);

                var updated = TicketingApiClient.UpdateIncidentDescription(created, "\nAdditional failure occurred at 2024-03-01 11:00. The backup_id is 4711.\n", instance, allowNonPrefixedDecryption);

                Assert.EndsWith("The backup_id is 4711.\n", updated.Description);

                var states = TicketingApiClient.GetIncidentStates(instance, allowNonPrefixedDecryption);
                var closed = TicketingApiClient.CloseIncidents(instance, allowNonPrefixedDecryption, states,
                    new List<TicketingIncident> { new TicketingIncident { Id = 1, SysId = created.SysId, Number = created.Number, Description = "Backup succeeded on client01." } });

                var ticket = Assert.Single(closed);
                Assert.Equal("Completed", ticket.State);
                Assert.False(ticket.Active);
            }
        }

        [Fact]
        public void AStatusNameHoldingAClosingStateIsResolved()
        {
            var instance = new TicketingInstanceApiConnection { StatesCodes = "<state><value>1</value><label>New</label></state><state><value>5</value><label>Completed</label></state>", StateCloseIncident = "5" };
            bool Active(string status) => new ConnectWiseTicketingSystem<Incident>().IsIncidentActive(new TicketRsp { Status = new StatusRsp { Name = status } }, instance, false);

            Assert.False(Active(">Closed"));
            Assert.False(Active("Completed - Billed"));
            Assert.True(Active("Clo"));
            Assert.True(Active("New"));
            Assert.True(Active("Waiting 5 days"));
        }

        [Fact]
        public void RejectedKeysEndTheTestIncidentWithTheServiceAnswer()
        {
            using (var stub = new TicketingStub("ConnectWise"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "wrong-key"));

                Assert.StartsWith("Test failed with error: Error: ConnectWise REST API - POST service/tickets - ", result);
                Assert.Contains("Invalid API member credentials", result);
            }
        }
    }
}
