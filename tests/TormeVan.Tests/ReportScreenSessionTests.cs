using System;
using System.Net;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>A report screen (a saved report's link) keeps the session it was opened in.</summary>
    [Collection("TormeVanSite")]
    public class ReportScreenSessionTests
    {
        private static readonly Guid ZonesTemplate = new Guid("5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21");
        private readonly SiteFixture _site;

        public ReportScreenSessionTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void AnotherPageOpensAfterAReportScreenWithoutANewSignIn()
        {
            _site.SignInAsAdmin();
            Assert.Null(new SiteWindow(_site).Navigate("&&TargetView=CustomReportViewAction&&Ticket=" + ZonesTemplate).Error);

            SiteFixture.Response page = _site.Get("Default.aspx");
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Null(new SiteWindow(_site).Open(SiteWindow.DashboardAction).Error);
        }
    }
}
