using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Views the main page (Default.aspx) opens by partial postbacks, with the ScriptManager's history (stubs/ScriptManagerHistory).</summary>
    [Collection("TormeVanSite")]
    public class ViewTests
    {
        private readonly SiteFixture _site;

        public ViewTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void MenuEntryAndDashboardOpenByPostbackAndTheViewBecomesTheHistoryState()
        {
            _site.SignInAsAdmin();
            var window = new SiteWindow(_site);

            // The menu's link (#&&TargetView=AdminGeneralSettings) reaches the server as a history navigation.
            SiteWindow.Delta settings = window.Navigate("&&TargetView=AdminGeneralSettings");
            Assert.Null(settings.Error);
            Assert.StartsWith("Global Settings - ", settings.Title);

            SiteWindow.Delta dashboard = window.Open(SiteWindow.DashboardAction);
            Assert.Null(dashboard.Error);
            Assert.StartsWith("Dashboard - ", dashboard.Title);
            Assert.Equal("TargetView=NewDashboard", dashboard.Get("hiddenField", "__SCRIPTMANAGERHISTORY"));
        }
    }
}
