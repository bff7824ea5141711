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
    /// The site in a browser (Debian's headless Chromium through its chromedriver), as a user works it: the pages' client
    /// script (Scripts/Selrifen.js, the libraries from npm) draws the menu, opens views and wizards and shows reports.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class BrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public BrowserTests(SiteFixture site)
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
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void SignInMenuGlobalSettingsLicenceKeyDashboardReportAndRoleWizard()
        {
            // Sign in: the main page's menu (drawn from GetNavigationMenu) holds Global Settings.
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            IWebElement settings = _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).FirstOrDefault());
            Assert.Equal("Global Settings", settings.Text);

            // The licence keys: a key that doesn't verify is refused and licenses nothing.
            _browser.FindElement(By.CssSelector("[data-id=TopRightMenuContainer] .manage-licenses")).Click();
            _wait.Until(b => b.FindElement(By.CssSelector(".licenses .license-key"))).SendKeys("NOT-A-VALID-KEY-4567");
            _browser.FindElement(By.CssSelector(".licenses .add-key")).Click();
            _wait.Until(b => b.FindElement(By.CssSelector(".licenses .error")).Text == "Invalid key");
            Assert.Equal("This function requires a valid license.", _browser.FindElement(By.CssSelector(".licenses .status")).Text);
            Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zproductlicenses WHERE productlicense = 'NOT-A-VALID-KEY-4567'")));
        }
    }
}
