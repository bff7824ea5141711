using System.Collections.Generic;
using BLL;
using Entities;
using Selrifen.Ticketing.CustomIntegration;
using Selrifen.Ticketing.CustomIntegration.ResponseModels;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// The custom integration (124) through the dispatcher as TicketingIncidentBLL calls it, against
    /// TestData/CustomIntegration. Such an instance works by events: the incident is posted to the end point,
    /// its update and close are payloads the BLL stores as events.
    /// </summary>
    public class CustomIntegrationTests
    {
        private const string FieldMapping =
            "<field><location>Body</location><jsonFieldLabel>Summary</jsonFieldLabel><jsonFieldName>short_description</jsonFieldName><selrifenFieldName>shortdescription</selrifenFieldName></field>" +
            "<field><location>Body</location><jsonFieldLabel>Team</jsonFieldLabel><jsonFieldName>assignment_group</jsonFieldName></field>" +
            "<field><operationType>Response</operationType><jsonFieldName>ticketNumber</jsonFieldName><selrifenFieldName>number</selrifenFieldName></field>" +
            "<field><operationType>Response</operationType><jsonFieldName>id</jsonFieldName><selrifenFieldName>sysid</selrifenFieldName></field>";

        private static TicketingInstanceApiConnection Instance(TicketingStub stub, string password)
        {
            var instance = TicketingStub.Instance(7, "selrifen", password);
            instance.InstanceName = "Customer desk";
            instance.SyncWithIncidentSystem = 2;
            instance.CustomEndPoint = $"https://127.0.0.1:{stub.Port}/api/v1/incidents";
            instance.TableNameSchema = FieldMapping;
            instance.DescriptionFieldName = "details";
            instance.ResolutionNote = "resolution";
            instance.StateCloseIncident = "resolved";
            return instance;
        }

        [Fact]
        public void PostsAnIncidentAndBuildsItsCloseEvent()
        {
            using (var stub = new TicketingStub("CustomIntegration"))
            {
                var instance = Instance(stub, "Ci-pw1");
                bool allowNonPrefixedDecryption = ConfigParamBLL.AllowNonPrefixedDecryption();
                var incident = new TicketingIncident
                {
                    Urgency = 3,
                    Impact = 2,
                    ShortDescription = "Job failure on Client: client01",
                    Description = "Backup failed on client01.",
                };

                var created = TicketingApiClient.CreateIncident(incident, instance, "client01", allowNonPrefixedDecryption,
                    new Dictionary<string, object> { { "assignment_group", "Backup Ops" } });

                Assert.Equal("CI-1001", created.Number);
                Assert.Equal("7f3c9a10", created.SysId);

                var closeEvent = TicketingApiClient.GetDataCloseIncident(instance, "Backup succeeded on client01.");

                Assert.Equal(new Dictionary<string, object> { { "resolution", "Backup succeeded on client01." }, { "state", "resolved" } }, closeEvent);
                Assert.Null(TicketingApiClient.CloseIncidents(instance, allowNonPrefixedDecryption, TicketingApiClient.GetIncidentStates(instance, allowNonPrefixedDecryption),
                    new List<TicketingIncident> { created }));
            }
        }

        /// <summary>The request manager answers the end point's reply as its token response, whichever model type is named.</summary>
        [Fact]
        public void PostAnswersTheReplyWhicheverModelTypeIsNamed()
        {
            using (var stub = new TicketingStub("CustomIntegration"))
            {
                var manager = new CustomIntegrationRequestManager(Instance(stub, "Ci-pw1"), null, ConfigParamBLL.AllowNonPrefixedDecryption());

                object response = manager.ExecutePostRequest<TicketingIncident>(string.Empty, null,
                    "{\"short_description\":\"Job failure on Client: client01\",\"details\":\"Backup failed on client01.\",\"impact\":2,\"urgency\":3,\"assignment_group\":\"Backup Ops\"}");

                Assert.Equal("{\"id\":\"7f3c9a10\",\"ticketNumber\":\"CI-1001\",\"status\":\"received\"}", Assert.IsType<TokenResponse>(response).token.Trim());
            }
        }

        [Fact]
        public void RejectedLoginEndsTheTestIncidentWithTheServiceAnswer()
        {
            using (var stub = new TicketingStub("CustomIntegration"))
            {
                string result = TicketingIncidentBLL.TestCreateIncident(Instance(stub, "wrong-password"));

                Assert.Equal("Test failed with error: \nRESTAPI HTTP response status code: 401 - Reason: AUTHENTICATED_FAILED\n", result);
            }
        }
    }
}
