using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using Selrifen.Ticketing.Cherwell.Api.ResponseModels;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.ConnectWise;
using Selrifen.Ticketing.CustomIntegration;
using Selrifen.Ticketing.JiraOnPrem;
using Selrifen.Ticketing.JiraOnPrem.ResponseModels;
using Selrifen.Ticketing.MicroFocus;
using Selrifen.Ticketing.Remedy;
using Selrifen.Ticketing.ServiceNow;
using Xunit;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// How each backend maps an incident onto its system's fields (the payloads it builds without a call).
    /// </summary>
    public class FieldMappingTests
    {
        private static TicketingIncident Incident(string shortDescription) => new TicketingIncident
        {
            Urgency = 3,
            Impact = 2,
            ShortDescription = shortDescription,
            Description = "Backup failed on client01.",
        };

        [Fact]
        public void RemedyMapsLevelsToItsTextsCutsTheSummaryAndKeepsTheCallersValues()
        {
            var instance = new TicketingInstanceApiConnection { PrimaryAffectedService = "PPL000000000107", CompanyId = "User Service Restoration", CompanyName = "Direct Input" };
            var data = new Dictionary<string, object> { { "Urgency", "1-Critical" } };

            var body = new RemedyTicketingSystem<Incident>().GetDataCreateIncident(instance, Incident(new string('x', 150)), data);

            var values = (Dictionary<string, object>)body["values"];
            Assert.Equal("2-Significant/Large", values["Impact"]);
            Assert.Equal("1-Critical", values["Urgency"]);
            Assert.Equal(new string('x', 100), values["Description"]);
            Assert.Equal("Backup failed on client01.", values["Detailed_Decription"]);
            Assert.Equal("PPL000000000107", values["Person ID"]);
            Assert.Equal("User Service Restoration", values["Service_Type"]);
            Assert.Equal("Direct Input", values["Reported Source"]);
            Assert.Equal("New", values["Status"]);

            var unknownLevel = new RemedyTicketingSystem<Incident>().GetDataCreateIncident(instance, new TicketingIncident { Impact = 7, Urgency = 0, ShortDescription = "s" }, new Dictionary<string, object>());
            Assert.Equal("7", ((Dictionary<string, object>)unknownLevel["values"])["Impact"]);
        }

        [Fact]
        public void ConnectWiseNestsNamedFieldsResolvesTheCompanyAndMovesWorkNotesIntoTheDescription()
        {
            var instance = new TicketingInstanceApiConnection
            {
                CompanyId = "selrifen",
                DefaultUrgency = 2,
                TableNameSchema = "[{\"id\":250,\"identifier\":\"acme\",\"name\":\"Acme Corp\"}]",
            };
            var system = new ConnectWiseTicketingSystem<Incident>();

            var data = system.GetDataCreateIncident(instance, Incident("Job failure"), new Dictionary<string, object>
            {
                { "company", "Acme Corp" }, { "board", "Service Desk" }, { "work_notes", "Job 4711 failed" },
            });

            Assert.Equal("acme", ((Dictionary<string, object>)data["company"])["identifier"]);
            Assert.Equal("Service Desk", ((Dictionary<string, object>)data["board"])["name"]);
            Assert.Equal(2, ((Dictionary<string, object>)data["priority"])["id"]);
            Assert.Equal("Backup failed on client01.\nJob 4711 failed", data["initialDescription"]);
            Assert.False(data.ContainsKey("work_notes"));

            var unknownCompany = system.GetDataCreateIncident(instance, Incident("Job failure"), new Dictionary<string, object> { { "company", "Nobody Ltd" } });
            Assert.Equal("selrifen", ((Dictionary<string, object>)unknownCompany["company"])["identifier"]);
        }

        [Fact]
        public void ServiceNowClosesWithTheResolutionFieldsBeforeTheInstanceDefaults()
        {
            var system = new ServiceNowTicketingSystem<Incident>();
            var instance = new TicketingInstanceApiConnection
            {
                TableName = "incident",
                ResolutionCode = "Solved (Permanently)",
                ResolutionNote = "close_notes",
                StateCloseIncident = "7",
                ResolutionFields = "<field><fieldName>close_code</fieldName><fieldValue>Duplicate</fieldValue></field>," +
                                   "<field><fieldName>state</fieldName><fieldValue>6</fieldValue></field>",
            };

            var data = system.GetDataCloseIncident(instance, null);

            Assert.Equal(new Dictionary<string, object> { { "close_code", "Duplicate" }, { "state", "6" }, { "close_notes", Constants.DEFAULT_RESOLUTION_NOTE } }, data);

            var customerService = system.GetDataCloseIncident(new TicketingInstanceApiConnection { TableName = "sn_customerservice_case", ResolutionCode = "Solved" }, "done");
            Assert.Equal("Solved", customerService["resolution_code"]);
            Assert.False(customerService.ContainsKey("close_code"));
        }

        [Fact]
        public void CustomIntegrationOffersTheMappingsBodyFieldsAndPutsTheDescriptionInItsField()
        {
            var instance = new TicketingInstanceApiConnection
            {
                DescriptionFieldName = "details",
                TableNameSchema =
                    "<field><jsonFieldLabel>Summary</jsonFieldLabel><jsonFieldName>Short_Description</jsonFieldName></field>" +
                    "<field><location>Header</location><jsonFieldLabel>Key</jsonFieldLabel><jsonFieldName>x-api-key</jsonFieldName></field>" +
                    "<field><operationType>Response</operationType><jsonFieldName>ticketNumber</jsonFieldName><selrifenFieldName>number</selrifenFieldName></field>",
            };
            var system = new CustomIntegrationTicketingSystem<Incident>();

            var labels = system.GetTableFieldLabels(instance, false);
            var data = system.GetDataCreateIncident(instance, Incident("Job failure"), new Dictionary<string, object> { { "short_description", "From the alert" } });

            var label = Assert.Single(labels);
            Assert.Equal("Summary", label.FieldLabel);
            Assert.Equal("short_description", label.FieldName);
            Assert.Equal("Backup failed on client01.", data["details"]);
            Assert.Equal("From the alert", data["short_description"]);
            Assert.False(data.ContainsKey("description"));
        }
    }

    /// <summary>
    /// How each backend reads a system's status as active or closed.
    /// </summary>
    public class StatusMappingTests
    {
        [Theory]
        [InlineData("Closed", null, true)]
        [InlineData("Cerrado", null, true)]
        [InlineData("Resolved", null, true)]
        [InlineData("Completed", "Completed,Cancelled", true)]
        [InlineData("Completed", null, false)]
        [InlineData("In Progress", "Completed", false)]
        public void ConnectWiseStatusIsResolvedByItsBuiltInAndConfiguredNames(string status, string closedStatus, bool resolved)
        {
            Assert.Equal(resolved, new StatusRsp { Name = status }.IsResolved(new List<string>(), closedStatus));
        }

        [Theory]
        [InlineData("Open", "True")]
        [InlineData("Work In Progress", "True")]
        [InlineData("Resolved", "False")]
        [InlineData("Closed", "False")]
        [InlineData("Resuelto", "False")]
        public void MicroFocusStatusDecidesWhetherTheIncidentIsActive(string status, string active)
        {
            var result = new IncidentMicroFocus { IncidentID = "IM10001", Status = status, Description = new[] { "first", null, "second" } }.ToIncidentResult();

            Assert.Equal(active, result["Active"]);
            Assert.Equal("first\nsecond\n", result["Description"]);
        }

        [Fact]
        public void CherwellIncidentIsInactiveOnceResolvedOrClosed()
        {
            var instance = new TicketingInstanceApiConnection { PrimaryAffectedService = "ShortDescription" };
            BusinessObjectIncidentRsp Record(string status, string closed) => new BusinessObjectIncidentRsp
            {
                BusObPublicId = "101234",
                BusObRecId = "944d",
                Fields = new List<BusinessObjectFieldsRsp>
                {
                    new BusinessObjectFieldsRsp { Name = "Status", Value = status },
                    new BusinessObjectFieldsRsp { Name = "ShortDescription", Value = "Job failure" },
                    new BusinessObjectFieldsRsp { Name = "ClosedDateTime", Value = closed },
                },
            };

            var open = Record("In Progress", "").MapToTicketingIncident(instance);
            Assert.Equal("True", open.Active);
            Assert.Equal("Job failure", open.ShortDescription);
            Assert.Equal("False", Record("Resolved", "").MapToTicketingIncident(instance).Active);
            Assert.Equal("False", Record("In Progress", "3/2/2024 9:00:00 AM").MapToTicketingIncident(instance).Active);
        }

        [Fact]
        public void JiraIssueIsActiveUntilItsStatusIsInTheDoneCategory()
        {
            var system = new JiraOnPremTicketingSystem<Incident>();
            JiraCanonicalIncidentResponseRoot Issue(string category) => new JiraCanonicalIncidentResponseRoot
            {
                Fields = new JiraCanonicalIncidentFields { Status = new JiraStatusRsp { Name = "Any", StatusCategory = new StatusCategoryRsp { Key = category } } },
            };

            Assert.True(system.IsIncidentActive(Issue("indeterminate"), null, false));
            Assert.False(system.IsIncidentActive(Issue("done"), null, false));
            Assert.Throws<InvalidOperationException>(() => system.IsIncidentActive(new JiraCanonicalIncidentResponseRoot(), null, false));
        }
    }
}
