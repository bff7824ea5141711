using System;
using System.Collections.Generic;
using BLL;
using Entities;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// Jira Server (054) through the dispatcher as TicketingIncidentBLL calls it, against TestData/JiraOnPrem.
    /// </summary>
    public class JiraOnPremTests
    {
        private static TicketingInstanceApiConnection Instance(TicketingStub stub, string password)
        {
            var instance = TicketingStub.Instance(3, "selrifen.svc", password);
            instance.InstanceName = "127.0.0.1";
            instance.APIPortNumber = stub.Port;
            instance.PrimaryAffectedService = "OPS";
            return instance;
        }

        [Fact]
        public void CreatesUpdatesAndClosesAnIssue()
        {
            using (var stub = new TicketingStub("JiraOnPrem"))
            {
                var instance = Instance(stub, "Jira-pw1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident
                {
                    Id = 7,
                    Urgency = 2,
                    Impact = 2,
                    ShortDescription = "Job failure on Client: client01",
                    Description = "Backup failed on client01.",
                };
                var fields = new Dictionary<string, object> { { "labels", "backup" }, { "DetailsForWorknotes", "Job 4711 failed" } };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption, fields);

                Assert.Equal("10002", created.SysId);
                Assert.Equal("OPS-12", created.Number);
                Assert.Equal("To Do", created.State);
                Assert.Equal(1, stub.Answered("POST /rest/api/2/issue/OPS-12/comment -> 201", 1));

                var updated = TicketingApiClient.UpdateIncidentDescription(created, "\nAdditional failure occurred at 2024-03-01 11:00. The backup_id is 4711.\n",
                    instance, allowNonPrefixedDecryption, "Job 4711 failed again");

                Assert.EndsWith("The backup_id is 4711.\n", updated.Description);
                Assert.Equal(2, stub.Answered("POST /rest/api/2/issue/OPS-12/comment -> 201", 2));

                var states = TicketingApiClient.GetIncidentStates(instance, allowNonPrefixedDecryption);
                Assert.Contains(states, s => s.Id == "3" && s.Description == "Done");
                var closed = TicketingApiClient.CloseIncidents(instance, allowNonPrefixedDecryption, states,
                    new List<TicketingIncident> { new TicketingIncident { Id = 7, SysId = created.SysId, Number = created.Number, Description = "Backup succeeded on client01." } });

                Assert.Single(closed);
                Assert.Equal(1, stub.Answered("POST /rest/api/2/issue/OPS-12/transitions -> 204", 1));
            }
        }

        [Fact]
        public void IncidentUpdatesTakePriorityZeroForAnIssueWithoutPriority()
        {
            using (var stub = new TicketingStub("JiraOnPrem"))
            {
                var instance = Instance(stub, "Jira-pw1");
                instance.LastCheckDateTime = new DateTime(2024, 3, 1, 12, 0, 0);

                var incidents = TicketingApiClient.GetAllIncidentUpdates(instance, ConfigParamBLL.AllowNonPrefixedDecryption());

                Assert.Equal(new[] { "OPS-12|2", "OPS-13|0" }, incidents.ConvertAll(i => i.Number + "|" + i.Priority));
            }
        }

        [Fact]
        public void RejectedLoginEndsTheTestIncidentWithTheServiceAnswer()
        {
            using (var stub = new TicketingStub("JiraOnPrem"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "wrong-password"));

                Assert.StartsWith("Test failed with error: ", result);
                Assert.Contains("401 - Authentication Failure", result);
                Assert.Contains("Reason: AUTHENTICATED_FAILED", result);
            }
        }
    }
}
