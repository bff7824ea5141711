using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>A ticketing system instance (the ticketing settings page: SelrifenUI.asmx/AddTicketingInstance, GetTicketingInstances).</summary>
    [Collection("TormeVanSite")]
    public class TicketingInstanceTests
    {
        private readonly SiteFixture _site;

        public TicketingInstanceTests(SiteFixture site)
        {
            _site = site;
        }

        private object Add(string name, string displayName) => _site.Call("AddTicketingInstance", new
        {
            windowGuid = Guid.Empty, name, display_name = displayName, typeticketingsystem = 1, sn_table_name = "incident",
            username = "svc-selrifen", password = "Ticket-Pass-1", defaultImpact = 2, defaultUrgency = 2, failureThreshold = 3,
            is_https = 1, port_number = 443, api_port_number = 443, states_codes = "", close_codes = "",
        });

        [Fact]
        public void InstanceIsAddedWithItsPasswordEncryptedAndADuplicateNameRefused()
        {
            _site.SignInAsAdmin();
            string display = "ServiceNow " + Guid.NewGuid().ToString("N").Substring(0, 8);

            Add("sn.example.test", display);

            var instance = ((IEnumerable)_site.Call("GetTicketingInstances")).Cast<Dictionary<string, object>>().Single(i => (string)i["DisplayName"] == display);
            Assert.Equal("sn.example.test", instance["InstanceName"]);
            Assert.Equal("incident", instance["TableName"]);
            Assert.Equal(true, instance["IsHTTPS"]);
            Assert.StartsWith("AES", (string)instance["Password"]);
            var error = Assert.Throws<InvalidOperationException>(() => Add("other.example.test", display));
            Assert.Contains("There is another active instance with the same Instance Name", error.Message);
        }
    }
}
