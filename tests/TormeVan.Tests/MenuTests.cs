using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>The main page (Default.aspx) and its menu (the GetNavigationMenu web method over the database's UI metadata).</summary>
    [Collection("TormeVanSite")]
    public class MenuTests
    {
        private readonly SiteFixture _site;

        public MenuTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void MainPageShowsTheUserAndTheMenuKeepsOnlyWhatNoLicenceNeeds()
        {
            _site.SignInAsAdmin();
            SiteFixture.Response page = _site.Get("Default.aspx");
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Contains("appadmin", page.Body);

            // Without a licence key only the administration space and its global settings stay (LicenseFeatureRules).
            var menu = ((IEnumerable)_site.Call("GetNavigationMenu")).Cast<Dictionary<string, object>>().ToList();
            var space = Assert.Single(menu);
            Assert.Equal("Administration", space["Title"]);
            var links = ((IEnumerable)space["Links"]).Cast<Dictionary<string, object>>().ToList();
            Assert.Equal(new[] { "#&&TargetView=AdminGeneralSettings" }, links.Select(l => (string)l["Url"]));
        }
    }
}
