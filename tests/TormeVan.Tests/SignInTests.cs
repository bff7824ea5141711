using System.Net;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Signing in at Login.aspx (the sign-in stand-in checks the password, the application server the user) and out.</summary>
    [Collection("TormeVanSite")]
    public class SignInTests
    {
        private readonly SiteFixture _site;

        public SignInTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void WrongPasswordIsRefusedRightOneSignsInAndLogoutSignsOut()
        {
            _site.NewSession();
            SiteFixture.Response refused = _site.SignIn(AppServerFixture.AdminName, "not-the-password");
            Assert.Equal(HttpStatusCode.OK, refused.Status);
            Assert.Contains("Username or password is incorrect", refused.Body);
            Assert.Equal(HttpStatusCode.Found, _site.Get("Default.aspx").Status);

            SiteFixture.Response signedIn = _site.SignIn(AppServerFixture.AdminName, SiteFixture.Password);
            Assert.Equal(HttpStatusCode.Found, signedIn.Status);
            Assert.Equal("/Default.aspx#&&TargetView=NewDashboard", signedIn.Location);
            SiteFixture.Response main = _site.Get("Default.aspx");
            Assert.Equal(HttpStatusCode.OK, main.Status);
            Assert.Contains("appadmin", main.Body);

            SiteFixture.Response loggedOut = _site.Get("Logout.aspx");
            Assert.Equal(HttpStatusCode.Found, loggedOut.Status);
            Assert.Contains("Login.aspx?reason=logout", loggedOut.Location);
            SiteFixture.Response after = _site.Get("Default.aspx");
            Assert.Equal(HttpStatusCode.Found, after.Status);
            Assert.Contains("Login.aspx", after.Location);
        }
    }
}
