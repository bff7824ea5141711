using System.Linq;
using Entities;
using Entities.Dashboards;
using Xunit;

namespace Entities.Tests
{
    public class EntitiesTests
    {
        // Scheduled mailing splits the stored recipient list with this.
        [Fact]
        public void GetEmailAddresses_SplitsOnEverySeparatorAndDropsEmptyParts()
        {
            Assert.Equal(new[] { "a@x.org", "b@y.org", "c@z.org", "d@w.org" },
                EmailingScheduleUtils.GetEmailAddresses("a@x.org, b@y.org;;c@z.org\r\n d@w.org\n"));
            Assert.Empty(EmailingScheduleUtils.GetEmailAddresses(null));
        }

        // Rule reordering removes the selected rules from the group's list with this comparer.
        [Fact]
        public void RuleEqualityComparer_MatchesOnIdAndName()
        {
            var group = new[] { new Rule { ID = 1, Name = "a" }, new Rule { ID = 2, Name = "b" }, new Rule { ID = 3, Name = "c" } };
            var selected = new[] { new Rule { ID = 2, Name = "b" }, new Rule { ID = 3, Name = "other" } };

            var rest = group.Except(selected, new RuleEqualityComparer()).Select(r => r.ID);

            Assert.Equal(new[] { 1, 3 }, rest);
        }

        // Dashboard sharing stores an owner (user id or role) and shows it as an access type.
        [Fact]
        public void DashboardAccessType_UserWinsOverRoleAndRolesMatchWithoutCase()
        {
            var bll = new DashboardAccessTypeBLL();

            Assert.Equal(EnumDashboardAccessType.ONLYME, bll.GetAccessType(7, "Administrator"));
            Assert.Equal(EnumDashboardAccessType.ADMINISTRATORS, bll.GetAccessType(null, "administrator"));
            Assert.Equal(EnumDashboardAccessType.OPERATORS, bll.GetAccessType(null, "OPERATOR"));
            Assert.Equal(EnumDashboardAccessType.EVERYONE, bll.GetAccessType(null, "Guest"));

            var back = bll.GetAccessTypeStructure("OPERATORS", 7, "ignored");
            Assert.Null(back.user_id);
            Assert.Equal("Operator", back.rolename);
            Assert.Equal(7, bll.GetAccessTypeStructure("ONLYME", 7, null).user_id);
        }

        // Closing a data collection incident puts this description on the ticket.
        [Fact]
        public void DataCollectionIncident_CloseDescriptionReadsAnyWarningsAsSuccess()
        {
            var incident = new DataCollectionIncident { StatusCode = 0, Warnings = 2 };

            Assert.StartsWith("Data Collection Status: Successful with Warnings ", incident.CloseDescription());
        }

        // A custom integration maps report columns onto the body fields it posts, never onto response fields.
        [Fact]
        public void GetCustomFields_KeepsOnlyPostFieldsOfTheBody()
        {
            var instance = new TicketingInstanceApiConnection
            {
                TableNameSchema =
                    "<field><jsonFieldName>short_description</jsonFieldName><selrifenFieldName>shortdescription</selrifenFieldName></field>" +
                    "<field><operationType>Response</operationType><jsonFieldName>ticketNumber</jsonFieldName><selrifenFieldName>number</selrifenFieldName></field>",
            };

            Assert.Equal(new[] { "shortdescription" }, instance.GetCustomFields().Keys);
        }
    }
}
