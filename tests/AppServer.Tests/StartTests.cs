using System.Text.RegularExpressions;
using Xunit;

namespace AppServer.Tests
{
    public class StartTests
    {
        /// <summary>The service's endpoints given with full addresses and no base address: the server starts and serves.</summary>
        [Fact]
        public void ServerConfiguredWithoutBaseAddressStarts()
        {
            using (var server = new AppServerFixture(config => Regex.Replace(config, @"\s*<baseAddresses>.*?</baseAddresses>", "", RegexOptions.Singleline)
                .Replace("<endpoint address=\"\"", "<endpoint address=\"net.tcp://127.0.0.1:8010/SelrifenServerService\"")))
            {
                Assert.Contains("base address is not found", server.Log() + server.Output);
                server.AsAdmin(c => c.UpdateConfigParam("AppServerStartTestParam", "set", false));
                Assert.Equal("set", server.AsAdmin(c => c.GetConfigParam("AppServerStartTestParam", false)));
            }
        }
    }
}
