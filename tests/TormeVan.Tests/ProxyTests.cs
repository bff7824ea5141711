using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using AppServer.DataContracts;
using AppServer.Tests;
using Common.Enums;
using TormeVan.PelroRix;
using Xunit;

namespace TormeVan.Tests
{
    [CollectionDefinition("TormeVanAppServer")]
    public class AppServerCollection : ICollectionFixture<AppServerFixture> { }

    /// <summary>The web UI's proxy (Server1Client over its Server1 contract) against the running application server.</summary>
    [Collection("TormeVanAppServer")]
    public class ProxyTests
    {
        private readonly AppServerFixture _server;

        public ProxyTests(AppServerFixture server)
        {
            _server = server;
        }

        private T AsAdmin<T>(Func<Server1Client, T> call)
        {
            var client = new Server1Client(AppServerFixture.Binding(), new EndpointAddress(_server.Address));
            try
            {
                using (new OperationContextScope(client.InnerChannel))
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("SelrifenUser", "urn:selrifen:auth", AppServerFixture.AdminName));
                    OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("SelrifenSid", "urn:selrifen:auth", AppServerFixture.AdminSid));
                    return call(client);
                }
            }
            finally
            {
                client.Abort();
            }
        }

        [Fact]
        public void ProxyAddsZoneTypesAndZonesAndReadsThemBack()
        {
            string typeName = "UI sites " + Guid.NewGuid().ToString("N").Substring(0, 8);

            Assert.Equal(ERole.Administrator, AsAdmin(c => c.GetMostPrivilegedRoleForCurrentUser()));
            AsAdmin(c => { c.AddZoneType(new ZoneType { Name = typeName, Description = "web UI test" }); return 0; });
            ZoneType type = AsAdmin(c => c.GetZoneTypes()).Single(t => t.Name == typeName);

            // AddZone takes its zone by reference: the proxy's wrapped message gives back the stored zone's id.
            var zone = new Zone { Name = "Berlin", TypeId = type.ID };
            Assert.Equal(EDBResult.Success, AsAdmin(c => c.AddZone(ref zone)));
            Assert.True(zone.ID > 0);
            Assert.Contains(AsAdmin(c => c.GetZonesByZoneType(type.ID, false)), z => z.ID == zone.ID && z.Name == "Berlin");
        }

        [Fact]
        public void HandlerFindsTheAddZoneTypeWebMethodByName()
        {
            // ScriptingWebService looks the web method up by the URL's last segment (SelrifenUI.asmx/AddZoneType).
            var method = typeof(SelrifenUI).GetMethod("AddZoneType");

            Assert.Equal(new[] { typeof(string), typeof(string), typeof(int) }, method.GetParameters().Select(p => p.ParameterType));
        }
    }
}
