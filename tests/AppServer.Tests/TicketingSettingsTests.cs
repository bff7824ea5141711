using System;
using System.Linq;
using Entities;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class TicketingSettingsTests
    {
        /// <summary>The custom integration (070_ticketing.sql): it posts events to an endpoint of the user's choosing.</summary>
        private const int CustomIntegration = 7;

        private readonly AppServerFixture _server;

        public TicketingSettingsTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AdministratorAddsListsAndUpdatesTicketingInstance()
        {
            string name = "Ops desk " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var instance = new TicketingInstanceApiConnection
            {
                InstanceName = "127.0.0.1", DisplayName = name, TypeIntegration = CustomIntegration, UserName = "selrifen",
                UserNameOpenIncident = "selrifen", CustomEndPoint = "http://127.0.0.1:9/events", FailureThreshold = 3, RetryRequest = 2,
            };

            int id = _server.AsAdmin(c => c.AddTicketingInstance(instance));

            Assert.True(id > 0);
            TicketingInstanceApiConnection listed = _server.AsAdmin(c => c.GetAllActiveTicketingInstances()).Single(i => i.InstanceId == id);
            Assert.Equal(name, listed.DisplayName);
            Assert.Equal("selrifen", listed.UserSysId);   // the custom integration's user id is its user name
            Assert.Equal("http://127.0.0.1:9/events", listed.CustomEndPoint);

            listed.DisplayName = name + " (night)";
            listed.FailureThreshold = 5;
            Assert.Equal(id, _server.AsAdmin(c => c.UpdateTicketingInstance(listed)));

            TicketingInstanceApiConnection updated = _server.AsAdmin(c => c.GetTicketingInstanceById(id));
            Assert.Equal(name + " (night)", updated.DisplayName);
            Assert.Equal(5, updated.FailureThreshold);
            Assert.Equal(2, updated.RetryRequest);
        }
    }
}
