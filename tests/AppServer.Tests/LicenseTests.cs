using System;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class LicenseTests
    {
        private readonly AppServerFixture _server;

        public LicenseTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void KeyWithoutValidSignatureGrantsNoLicence()
        {
            // A key naming a product and modules, but not signed with the licensing key.
            string forged = "SELRIFEN_ENTERPRISE/MOD_SECURITY/MOD_STORAGE:Test Company:1000:" + Guid.NewGuid().ToString("N");
            _server.AsAdmin(c => c.AddProductKey(forged));
            try
            {
                Assert.Contains(_server.AsAdmin(c => c.GetProductLicenses()), l => l.ProductKey == forged);
                Assert.False(_server.AsAdmin(c => c.IsLicensed()));
            }
            finally
            {
                _server.AsAdmin(c => c.DeleteProductKey(forged));
            }
        }
    }
}
