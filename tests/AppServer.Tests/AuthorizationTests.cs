using System;
using System.ServiceModel;
using Xunit;

namespace AppServer.Tests
{
    /// <summary>The role each operation demands is granted through the policy store's groups; others are refused.</summary>
    [Collection("AppServer")]
    public class AuthorizationTests
    {
        private readonly AppServerFixture _server;

        public AuthorizationTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void RestrictedUserIsRefusedAnOperationHisRoleLacks()
        {
            _server.AsAdmin(c => c.UpdateConfigParam("AppServerTestGuarded", "kept", false));

            Assert.ThrowsAny<CommunicationException>(() =>
                _server.Call<object>(AppServerFixture.ReaderName, AppServerFixture.ReaderSid, c => { c.UpdateConfigParam("AppServerTestGuarded", "changed", false); return null; }));

            Assert.Equal("kept", _server.AsAdmin(c => c.GetConfigParam("AppServerTestGuarded", false)));
            // Reading is in his role.
            Assert.Equal("kept", _server.Call(AppServerFixture.ReaderName, AppServerFixture.ReaderSid, c => c.GetConfigParam("AppServerTestGuarded", false)));
        }

        [Fact]
        public void CallerNamingNoUserIsRefused()
        {
            Assert.ThrowsAny<CommunicationException>(() => _server.Call<string>(null, null, c => c.GetConfigParam("AppServerTestGuarded", false)));
        }
    }
}
