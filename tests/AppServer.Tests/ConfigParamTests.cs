using System;
using System.ServiceModel;
using Xunit;

namespace AppServer.Tests
{
    [CollectionDefinition("AppServer")]
    public class AppServerCollection : ICollectionFixture<AppServerFixture> { }

    [Collection("AppServer")]
    public class ConfigParamTests
    {
        private readonly AppServerFixture _server;

        public ConfigParamTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AdministratorSetsAndReadsConfigParameter()
        {
            string value = "v-" + Guid.NewGuid().ToString("N");
            _server.AsAdmin(c => c.UpdateConfigParam("AppServerTestParam", value, false));

            Assert.Equal(value, _server.AsAdmin(c => c.GetConfigParam("AppServerTestParam", false)));
        }
    }
}
