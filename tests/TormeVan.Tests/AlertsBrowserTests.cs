using System;
using System.Data.SqlClient;
using System.Linq;
using AppServer.Tests;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// Alerts in a browser (headless Chromium), as a user works them: one added from each of two reports' toolbars (Zones
    /// Administration, Data Collection), both listed on the Alerts screen, one's threshold edited there, the other deleted.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class AlertsBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public AlertsBrowserTests(SiteFixture site)
        {
            _site = site;
            var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--window-size=1280,1000",
                "--user-data-dir=" + System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tormevan-browser-" + Guid.NewGuid().ToString("N")));
            var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.HideCommandPromptWindow = true;
            _browser = new ChromeDriver(service, options, TimeSpan.FromMinutes(5));
            _wait = new WebDriverWait(_browser, TimeSpan.FromMinutes(3));
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException), typeof(NoSuchFrameException));
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void AlertsAddedFromTwoReportsAreListedOneEditedTheOtherDeleted()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), zones = "Zones " + tag, collections = "Collections " + tag;
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());

            // From each report's screen (its saved report's link), its toolbar's Add Alert: the wizard on the report shown.
            AddAlert("5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21", zones);
            AddAlert("4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d62", collections);

            // The Alerts screen is licensed (LicenseFeatureRules): opened by its action, as a toolbar button opens one.
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx"));
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(
                "<Action Name=\"OperationsAlertConfig\" Title=\"Alerts\" Command=\"ShowView\" ViewName=\"OperationsAlertConfig\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"300e9894-256a-4504-8ef7-38183b7bfc5d\" /></Params></Action>"));
            _wait.Until(b => Row(zones) != null && Row(collections) != null);
            Assert.Contains("Data Collection Failures", Row(collections).Text);

            // Edit: the wizard on the alert chosen, its threshold changed.
            Row(zones).FindElement(By.CssSelector("input.cbox")).Click();
            Toolbar("EditAlert");
            InFrame(() =>
            {
                IWebElement count = _wait.Until(b => b.FindElements(By.CssSelector("[id$=_neCount]")).FirstOrDefault(e => e.Displayed));
                Assert.Equal(zones, _browser.FindElement(By.CssSelector("[id$=_txtAlertName]")).GetAttribute("value"));
                count.Clear();
                count.SendKeys("7");
                return true;
            });
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
            Assert.Equal(7, Convert.ToInt32(_site.Server.Scalar("SELECT signalifmorethan_count FROM zrfx_alertconfig WHERE alert_name = @name", new SqlParameter("@name", zones))));

            // Delete: the other alert chosen is gone from the screen and the database.
            _wait.Until(b => Row(collections)).FindElement(By.CssSelector("input.cbox")).Click();
            Toolbar("DeleteAlerts");
            _wait.Until(b => Row(collections) == null && Row(zones) != null);
            Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrfx_alertconfig WHERE alert_name = @name", new SqlParameter("@name", collections))));
        }

        /// <summary>Adds an alert from the toolbar of a saved report's screen: its name and an address, then Finish.</summary>
        private void AddAlert(string savedReportGuid, string name)
        {
            // A page of its own (the address differs before its fragment): the window opens on the report.
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx?CriteriaPanelNewDesign=1&report=" + savedReportGuid +
                "#&&TargetView=CustomReportViewAction&&Ticket=" + savedReportGuid));
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=TopToolbarContainer] button[data-action=AddNewAlert]")).FirstOrDefault(e => e.Displayed)).Click();
            InFrame(() =>
            {
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_txtAlertName]")).FirstOrDefault()).SendKeys(name);
                _browser.FindElement(By.CssSelector("[id$=_txtAlertEmails]")).SendKeys("ops@example.test");
                return true;
            });
            _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrfx_alertconfig WHERE alert_name = @name", new SqlParameter("@name", name))));
        }

        /// <summary>Presses a button of the screen's toolbar (by its action's name).</summary>
        private void Toolbar(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + action + "]")).FirstOrDefault(a => a.Displayed)).Click();

        /// <summary>The grid's row that holds a text.</summary>
        private IWebElement Row(string text) =>
            _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text));

        /// <summary>Runs in the pop-up's frame (once it shows), then back on the main page.</summary>
        private T InFrame<T>(Func<T> action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { return action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }
    }
}
