using System.Collections;
using Selrifen.Licensing;
using Xunit;

namespace Foundation.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void FreeSkuIsParsedAndGrantsItsModule()
        {
            LicenseKey key = LicenseKey.FromString(LicenseModules.DPM_MODULE);
            Assert.NotNull(key);
            Assert.Equal(LicenseModules.DPM_MODULE, key.Sku);

            LicenseModules modules = LicenseModules.Get(new ArrayList { LicenseModules.DPM_MODULE }, "");
            Assert.True(modules.HasModule(LicenseModules.DPM_MODULE));
            Assert.False(modules.HasModule(LicenseModules.NETAPP_MODULE));
        }

        [Theory]
        [InlineData("PERP:ACME:SQL01:Selrifen:host1::2030-01-01:100:0000AbCdEfGhIjKlMnOpQrStUvWxYz0123456789")]
        [InlineData("PERP:SQL01:Selrifen:host1::2030-01-01:100")]
        [InlineData("")]
        public void KeyWithoutValidSignatureIsRefused(string license)
        {
            Assert.Null(LicenseKey.FromString(license));
        }
    }
}
