using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Licence keys (the product registration screen: SelrifenUI.asmx/AddProductKey, GetLicenseData).</summary>
    [Collection("TormeVanSite")]
    public class LicenceKeyTests
    {
        private readonly SiteFixture _site;

        public LicenceKeyTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void AnInvalidKeyIsRefusedAndNoLicenceIsStored()
        {
            _site.SignInAsAdmin();

            var result = (Dictionary<string, object>)_site.Call("AddProductKey", new { key = "NOT-A-VALID-KEY-0123" });

            Assert.Equal("Invalid key", result["ErrorMessage"]);
            var licences = (Dictionary<string, object>)_site.Call("GetLicenseData");
            Assert.DoesNotContain(((IEnumerable)licences["LicenseGridRows"]).Cast<Dictionary<string, object>>(), row => (string)row["Key"] == "NOT-A-VALID-KEY-0123");
            Assert.Equal("This function requires a valid license.", licences["LicenseStatusMessage"]);
            Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zproductlicenses WHERE productlicense = @key", new SqlParameter("@key", "NOT-A-VALID-KEY-0123"))));
        }
    }
}
