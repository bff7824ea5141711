using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// A wizard opened by a history navigation (a menu link, #&amp;&amp;TargetView=...) rather than by a toolbar: the
    /// window has shown no view before it, and its Finish saves and closes the pop-up back to the main page.
    /// </summary>
    [Collection("TormeVanSite")]
    public class HistoryWizardTests
    {
        private readonly SiteFixture _site;

        public HistoryWizardTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void WizardOpenedFromTheMenuFinishesAndCloses()
        {
            // Global Settings' menu link as 178 left it, the wizard itself (188 shows a view with the wizard on its toolbar).
            const string view = "<Action Name=\"AdminGeneralSettings\" Title=\"Global Settings\" Command=\"ShowView\" ViewName=\"AdminGeneralSettingsView\"";
            const string wizard = "<Action Name=\"AdminGeneralSettings\" Title=\"Global Settings\" Command=\"ShowWizard\" ViewName=\"EditGeneralSettingsWizard\"";
            string packages = "/tmp/history-packages-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            object before = _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL");
            _site.Server.Execute("UPDATE zuimetadata SET metadata = REPLACE(metadata, @view, @wizard)", new SqlParameter("@view", view), new SqlParameter("@wizard", wizard));
            try
            {
                _site.SignInAsAdmin();
                var window = new SiteWindow(_site);
                Assert.Null(window.Navigate("&&TargetView=AdminGeneralSettings").Error);
                SiteFixture.Response finish = window.FinishWizard(wizard + " Group=\"\" />", "", new Dictionary<string, string> { ["txtPackagePath"] = packages });
                Assert.Contains("ClosePopupDialogAndResetView", finish.Body);
                Assert.Equal(packages, _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL"));
            }
            finally
            {
                _site.Server.Execute("UPDATE zuimetadata SET metadata = REPLACE(metadata, @wizard, @view)", new SqlParameter("@view", view), new SqlParameter("@wizard", wizard));
                _site.Server.Execute("UPDATE zparams SET paramvalue = @value WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL",
                    new SqlParameter("@value", before ?? DBNull.Value));
            }
        }
    }
}
