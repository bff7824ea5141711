using System;
using System.Collections.Generic;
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
            // A view's elements are replaced as its partial postbacks and grids redraw it.
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException));
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void SignInMenuGlobalSettingsLicenceKeyDashboardReportAndRoleWizard()
        {
            // The data: a zone type with two zones, and the user's dashboard with a tile of the Zones by Zone Type chart.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), type = "Regions " + tag, lyon = "Lyon " + tag, nice = "Nice " + tag;
            // The zones added as the site adds them (AddZone drops the server's cached Zones choices, which earlier tests read).
            int chart = Convert.ToInt32(_site.Server.Scalar("SELECT MIN(s.savedreport_id) FROM zrfx_savedreport s JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = s.reportderivedtype_id WHERE d.reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4'"));
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = type, zoneTypeDesc = "browser test", cardinality = 0 });
            int typeId = ((System.Collections.IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Where(t => (string)t["Name"] == type).Select(t => (int)t["ID"]).Single();
            foreach (string zone in new[] { lyon, nice })
                _site.Call("AddZone", new { zoneName = zone, zoneDesc = "z", zone_id = 0, zonetype_id = typeId });
            _site.Call("SetDashboardCustomization", new
            {
                dashboardDTO = new
                {
                    Sid = AppServerFixture.AdminSid, Rolename = "Administrator", AccessType = "ONLYME", DefaultForMe = true,
                    Dashboard = new { DashboardSettingsId = 0, DashboardName = "Browser " + tag, type_dashboard = "STANDARD" },
                    Reports = new[] { new { SavedreportId = chart, TileNum = 1, TileControl = 0, WidgetType = "ChartBar" } },
                },
            });
            // The dashboard of customized tiles (Dashboard: the feature switch DashboardNewVue), switched through the server, which
            // caches its settings.
            string vueDashboard = _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'DashboardNewVue' AND hostnode_id IS NULL") as string;
            _site.Server.AsAdmin(c => c.UpdateConfigParam("DashboardNewVue", "TRUE", false));
            object packages = _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL");
            try
            {
                // Sign in: the main page's menu (drawn from GetNavigationMenu) holds Global Settings.
                SignIn();
                IWebElement settings = _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).FirstOrDefault());
                Assert.Equal("Global Settings", settings.Text);

                // The licence keys: a key that doesn't verify is refused and licenses nothing.
                _browser.FindElement(By.CssSelector("[data-id=TopRightMenuContainer] .manage-licenses")).Click();
                _wait.Until(b => b.FindElement(By.CssSelector(".licenses .license-key"))).SendKeys("NOT-A-VALID-KEY-4567");
                _browser.FindElement(By.CssSelector(".licenses .add-key")).Click();
                _wait.Until(b => b.FindElement(By.CssSelector(".licenses .error")).Text == "Invalid key");
                Assert.Equal("This function requires a valid license.", _browser.FindElement(By.CssSelector(".licenses .status")).Text);
                Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zproductlicenses WHERE productlicense = 'NOT-A-VALID-KEY-4567'")));

                // The dashboard (without a licence the menu holds none: opened by its action, as a toolbar button does): its
                // tile draws the chart of its report's rows, one bar a zone type.
                OpenAction(SiteWindow.DashboardAction);
                _wait.Until(b => b.FindElements(By.CssSelector(".selrifen-dashboard [data-tile] .highcharts-root")).Any(tile => tile.Text.Contains(type)));

                // The roles wizard over the dashboard (its action, as the roles view's Add button opens it): the role added is
                // listed, and the wizard returns to the dashboard.
                OpenAction(SiteWindow.WizardAction("AddRole", "ObladexRoleWizard", "Add"));
                FinishWizard(new Dictionary<string, string> { ["txtRoleName"] = "Auditors " + tag, ["txtRoleDescription"] = "Reads audits" });
                Assert.Contains(_site.Server.AsAdmin(c => c.GetZRoles()), r => r.Name == "Auditors " + tag && r.Description == "Reads audits");
                _wait.Until(b => b.Title.StartsWith("Dashboard - "));

                // The Zones Administration report from its link. Its criteria panel (the new design, asked for by the page's
                // request) lists the zones; ticking one leaves the grid with that zone's rows.
                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx?CriteriaPanelNewDesign=1#&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21"));
                _wait.Until(b => Rows().Contains(lyon) && Rows().Contains(nice));
                // The menu and the report's toolbar come after the page, above its criteria: once they are drawn, the criteria stay where they are clicked.
                _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any() && b.FindElements(By.CssSelector("[data-id=TopToolbarContainer] button")).Any());
                _wait.Until(b => b.FindElements(By.CssSelector("[data-criteria=Zones] label")).FirstOrDefault(l => l.Text == lyon)).FindElement(By.TagName("input")).Click();
                _browser.FindElement(By.CssSelector(".apply-criteria")).Click();
                _wait.Until(b => !Rows().Contains(nice));
                Assert.Contains(lyon, Rows());

                // Global Settings from the menu: its view's Edit opens its wizard in the pop-up, and Finish saves its step.
                _browser.FindElement(By.CssSelector("[data-id=LeftNavContainer] a")).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=EditGeneralSettings]")).FirstOrDefault(a => a.Displayed)).Click();
                // On the fresh database the wizard leaves its SQL Server step for its E-mail step.
                Step("E-mail");
                Step("SQL Server");
                FinishWizard(new Dictionary<string, string> { ["txtPackagePath"] = "/tmp/browser-packages-" + tag });
                _wait.Until(b => Equals("/tmp/browser-packages-" + tag, _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL")));
                // The save refreshed the session's configuration (WizardFX.RefreshView), so the window is opened again on Global
                // Settings (the master page's ForceRedirect).
                _wait.Until(b => b.Title.StartsWith("Global Settings - "));
            }
            finally
            {
                _site.Server.AsAdmin(c => c.UpdateConfigParam("DashboardNewVue", vueDashboard ?? "", false));
                _site.Server.Execute("UPDATE zparams SET paramvalue = @value WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL",
                    new SqlParameter("@value", packages ?? DBNull.Value));
            }
        }

        [Fact]
        public void ClassicCriteriaEditorLeavesTheChosenZones()
        {
            // The zones added as the site adds them (AddZone drops the server's cached Zones choices, which earlier tests read).
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), type = "Rivers " + tag, loire = "Loire " + tag, rhone = "Rhone " + tag;
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = type, zoneTypeDesc = "browser test", cardinality = 0 });
            int typeId = ((System.Collections.IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Where(t => (string)t["Name"] == type).Select(t => (int)t["ID"]).Single();
            foreach (string zone in new[] { loire, rhone })
                _site.Call("AddZone", new { zoneName = zone, zoneDesc = "z", zone_id = 0, zonetype_id = typeId });
            SignIn();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());

            // The Zones Administration report from its link, its criteria in the classic editor: the Zones criterion's edit
            // link opens its selector in the pop-up; the zone found by its filter is ticked, then OK.
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx#&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21"));
            _wait.Until(b => Rows().Contains(loire) && Rows().Contains(rhone));
            _wait.Until(b => b.FindElements(By.CssSelector("a[id$=_btEdit]")).FirstOrDefault(a => a.Displayed)).Click();
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_FilterTextBox]")).FirstOrDefault()).SendKeys(loire);
            _browser.FindElement(By.CssSelector("[id$=_FilterButton]")).Click();
            _wait.Until(b => b.FindElements(By.TagName("label")).All(l => l.Text != rhone) ? b.FindElements(By.TagName("label")).FirstOrDefault(l => l.Text == loire) : null).Click();
            _browser.SwitchTo().DefaultContent();
            _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);

            // The criteria show that zone; Run then leaves the grid with its rows alone.
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_CriteriaControlValueContainer]")).Any(c => c.Text == loire));
            _browser.FindElement(By.CssSelector("[id$=_RunReportButton]")).Click();
            _wait.Until(b => Rows() != "" && !Rows().Contains(rhone));
            Assert.Contains(loire, Rows());
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
        }

        /// <summary>
        /// The pop-up wizard's step of a title, from its step link (the wizard's own check first), once the frame shows it. The
        /// pop-up draws its step links again after each answer of the frame, so a link found may be gone before its click.
        /// </summary>
        private void Step(string title)
        {
            _browser.SwitchTo().DefaultContent();
            _wait.Until(b =>
            {
                IWebElement link = b.FindElements(By.CssSelector("#SelrifenPopup .wizard-steps a")).FirstOrDefault(a => a.Text == title);
                link?.Click();
                return link != null;
            });
            _browser.SwitchTo().Frame(_browser.FindElement(By.CssSelector("#SelrifenPopup iframe")));
            _wait.Until(b => b.FindElement(By.CssSelector("[id$=_lblActiveStep]")).Text == title);
            _browser.SwitchTo().DefaultContent();
        }

        /// <summary>Opens an action on the main page as the client script's toolbar buttons do (ToolbarButtonClick).</summary>
        private void OpenAction(string action) =>
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(action));

        /// <summary>
        /// The wizard the pop-up shows: its step's text boxes (by control ID) filled, then its Finish pressed (and it closes,
        /// or the page that held it is opened again).
        /// </summary>
        private void FinishWizard(IDictionary<string, string> step)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            foreach (var field in step)
            {
                IWebElement box = _wait.Until(b => b.FindElements(By.CssSelector("[id$=_" + field.Key + "]")).FirstOrDefault());
                box.Clear();
                box.SendKeys(field.Value);
            }
            _browser.SwitchTo().DefaultContent();
            _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
            _wait.Until(b => !b.FindElements(By.Id("SelrifenPopup")).Any(p => p.Displayed));
        }

        /// <summary>The report grid's rows' text.</summary>
        private string Rows() =>
            string.Join("\n", _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text));
    }
}
