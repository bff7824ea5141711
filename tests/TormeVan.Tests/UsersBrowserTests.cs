using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using AppServer.Tests;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// Users and Roles in headless Chromium: an administrator adds two of the directory's accounts to a role, gives one two
    /// zones, bars the role from a report and deletes the other; then the one left signs in and sees only what it may.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class UsersBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public UsersBrowserTests(SiteFixture site)
        {
            _site = site;
            var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--window-size=1280,1000",
                "--user-data-dir=" + Path.Combine(Path.GetTempPath(), "tormevan-browser-" + Guid.NewGuid().ToString("N")));
            var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.HideCommandPromptWindow = true;
            _browser = new ChromeDriver(service, options, TimeSpan.FromMinutes(5));
            _wait = new WebDriverWait(_browser, TimeSpan.FromMinutes(3));
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException), typeof(NoSuchFrameException));
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void UsersAddedToARoleSeeTheirZonesAndNotTheReportsTheRoleIsBarredFrom()
        {
            // A zone type with three zones; zones enforced for operators; the two accounts in no role, the operators barred from nothing.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), type = "Sites " + tag;
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc, cardinality) VALUES (@type, 'users test', 0)", new SqlParameter("@type", type));
            foreach (string zone in new[] { "Alpha", "Beta", "Gamma" })
                _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT @zone, 'z', @fq, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                    new SqlParameter("@zone", zone + " " + tag), new SqlParameter("@fq", type + "\\" + zone + " " + tag), new SqlParameter("@type", type));
            _site.Server.Execute("UPDATE zwebusers SET isdeleted = 1 WHERE sid IN (@operator, @colleague)",
                new SqlParameter("@operator", AppServerFixture.OperatorSid), new SqlParameter("@colleague", SiteFixture.ColleagueSid));
            _site.Server.Execute("DELETE FROM zreportsecurity WHERE usergroup = 1");
            object level = _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'ZoneEnforcement' AND hostnode_id IS NULL");
            _site.Server.Execute(level == null ? "INSERT INTO zparams (paramname, paramvalue) VALUES ('ZoneEnforcement', 'Operators and Standard Users')"
                : "UPDATE zparams SET paramvalue = 'Operators and Standard Users' WHERE paramname = 'ZoneEnforcement' AND hostnode_id IS NULL");
            try
            {
                SignIn(AppServerFixture.AdminName);
                Open("AdminUsers", "61211f9f-f443-49b0-a1d5-9118875d9b2a", "UsersOperator");

                // The Operator role's users: the two accounts found in the directory and added to it.
                Button("UsersOperator");
                _wait.Until(b => Idle());
                Button("AddUsers");
                Dialog(".user-filter").SendKeys("app");
                Dialog(".find-users").Click();
                foreach (string user in new[] { AppServerFixture.OperatorName, SiteFixture.ColleagueName })
                    _wait.Until(b => b.FindElements(By.CssSelector(".toolbar-dialogs [data-user] label")).FirstOrDefault(l => l.Text == user)).Click();
                Dialog("button.add-users").Click();
                _wait.Until(b => Idle() && Rows().Contains(AppServerFixture.OperatorName) && Rows().Contains(SiteFixture.ColleagueName));

                // The operator's zones: two of the type's three, ticked in the zones wizard.
                Choose(AppServerFixture.OperatorName);
                Button("AssignZoneToUsers");
                InFrame(() =>
                {
                    _wait.Until(b => b.FindElements(By.CssSelector("[id$=_ZoneTypes] option")).FirstOrDefault(o => o.Text == type)).Click();
                    _browser.FindElement(By.CssSelector("[id$=_FilterButton]")).Click();
                    // The type's node of the filtered tree (the tree shown before the filter may hold it too), opened unless it shows its zones.
                    _wait.Until(b => !PostingBack(b));
                    IWebElement node = _wait.Until(b => b.FindElements(By.XPath("//a[text()='" + type + "']")).FirstOrDefault(a => a.Displayed));
                    if (!_browser.FindElements(By.XPath("//a[text()='Alpha " + tag + "']")).Any(a => a.Displayed))
                        node.FindElement(By.XPath("preceding::a[contains(@href, 'TreeView_ToggleExpand')][1]")).Click();
                    Tick("Alpha " + tag);
                    Tick("Beta " + tag);
                    return 0;
                });
                Finish();
                Assert.Equal(2, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zwebuserzone uz JOIN zwebusers u ON u.user_id = uz.user_id " +
                    "JOIN zones z ON z.zone_id = uz.zone_id JOIN zonetypes t ON t.zonetype_id = z.zonetype_id WHERE u.sid = @sid AND t.zonetypename = @type",
                    new SqlParameter("@sid", AppServerFixture.OperatorSid), new SqlParameter("@type", type))));

                // The operators barred from the Price Lists report, in the reports wizard of the operator's role.
                Choose(AppServerFixture.OperatorName);
                Button("AssignReportsToRoles");
                InFrame(() =>
                {
                    _wait.Until(b => b.FindElements(By.CssSelector("[id$=_listBoxEnabled] option")).FirstOrDefault(o => o.Text == "Price Lists")).Click();
                    _browser.FindElement(By.CssSelector("[id$=_btnDisable]")).Click();
                    return _wait.Until(b => b.FindElements(By.CssSelector("[id$=_listBoxDisabled] option")).Any(o => o.Text == "Price Lists"));
                });
                Finish();
                Assert.Equal("AdminPriceLists", _site.Server.Scalar("SELECT actionname FROM zreportsecurity WHERE usergroup = 1"));

                // The other account deleted, and its saved report with it.
                _site.Server.Execute("INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2)");
                _site.Server.Execute("INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, user_id) " +
                    "SELECT (SELECT MAX(commandobject_id) FROM zcommandobject), reportderivedtype_id, @name, UUID(), '', (SELECT user_id FROM zwebusers WHERE sid = @sid) " +
                    "FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379'",
                    new SqlParameter("@name", "Colleague's " + tag), new SqlParameter("@sid", SiteFixture.ColleagueSid));
                Choose(SiteFixture.ColleagueName);
                Button("DeleteUsers");
                Dialog(".confirm").Click();
                _wait.Until(b => Idle() && !Rows().Contains(SiteFixture.ColleagueName));
                Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrfx_savedreport WHERE savedreport_name = @name", new SqlParameter("@name", "Colleague's " + tag))));

                // The operator signs in: the zones shown are its two; the Price Lists screen shows no report.
                _wait.Until(b => b.FindElements(By.CssSelector("[data-id=TopRightMenuContainer] a[href='Logout.aspx']")).FirstOrDefault()).Click();
                SignIn(AppServerFixture.OperatorName);
                Open("AdminZones", "db48690d-f2e1-437f-be3e-14db6c4cd379", "AddZoneType");
                _wait.Until(b => Rows().Contains("Alpha " + tag) && Rows().Contains("Beta " + tag));
                Assert.DoesNotContain("Gamma " + tag, Rows());
                Open("AdminPriceLists", "61e2b070-7e42-4009-8bb3-755d46f00dfc", "DeletePriceLists");
                Assert.Empty(_browser.FindElements(By.CssSelector("[id$=_DashboardContainer] .DashboardItemContainer")));
            }
            finally
            {
                _site.Server.Execute("DELETE FROM zreportsecurity WHERE usergroup = 1");
                _site.Server.Execute(level == null ? "DELETE FROM zparams WHERE paramname = 'ZoneEnforcement' AND hostnode_id IS NULL"
                    : "UPDATE zparams SET paramvalue = @level WHERE paramname = 'ZoneEnforcement' AND hostnode_id IS NULL", new SqlParameter("@level", level ?? DBNull.Value));
            }
        }

        private void SignIn(string user)
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _wait.Until(b => b.FindElement(By.Id("TxtUser"))).SendKeys(user);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

        /// <summary>A licensed screen, opened by its action as a toolbar button opens one, once its toolbar's button shows.</summary>
        private void Open(string action, string report, string button)
        {
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(
                "<Action Name=\"" + action + "\" Title=\"\" Command=\"ShowView\" ViewName=\"" + action + "\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"" + report + "\" /></Params></Action>"));
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + button + "]")).Any(a => a.Displayed) && Idle());
        }

        /// <summary>No toolbar dialog open, and the grid (if the screen has one) not loading.</summary>
        private bool Idle() => (bool)((IJavaScriptExecutor)_browser).ExecuteScript(
            "var t = $('#MasterTable')[0]; return !$('.toolbar-dialogs').children().length && (!t || !!(t.grid && !t.grid.hDiv.loading));");

        private void Button(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + action + "]")).FirstOrDefault(a => a.Displayed && a.GetAttribute("disabled") == null)).Click();

        private IWebElement Dialog(string selector) => _wait.Until(b => b.FindElements(By.CssSelector(".toolbar-dialogs " + selector)).FirstOrDefault(e => e.Displayed));

        private void Choose(string text) =>
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text))).FindElement(By.CssSelector("input.cbox")).Click();

        private string Rows() => string.Join("\n", _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text));

        /// <summary>
        /// A zone of the wizard's tree ticked (the tick posts back, and the tree comes back with it ticked: once the postback
        /// has ended, the next tick isn't on a box about to go).
        /// </summary>
        private void Tick(string zone)
        {
            Func<IWebDriver, IWebElement> box = b => b.FindElements(By.CssSelector("input[type=checkbox]"))
                .FirstOrDefault(c => c.FindElements(By.XPath("following-sibling::a[1]")).Any(a => a.Text == zone));
            _wait.Until(b => box(b)?.Displayed == true ? box(b) : null).Click();
            _wait.Until(b => !PostingBack(b) && box(b)?.Selected == true);
        }

        private static bool PostingBack(IWebDriver browser) => (bool)((IJavaScriptExecutor)browser).ExecuteScript(
            "return !!window.Sys && Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack();");

        /// <summary>Runs in the pop-up's frame (once it shows), then back on the main page.</summary>
        private T InFrame<T>(Func<T> action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { return action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }

        private void Finish()
        {
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
        }
    }
}
