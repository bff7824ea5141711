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
    /// The favourites list and the administration screens of Zones, Rule Groups, Rules and Price Lists in headless Chromium,
    /// as an administrator works them: a report's star, the screens' toolbar dialogs over the rows chosen in their grids.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class AdminScreensBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public AdminScreensBrowserTests(SiteFixture site)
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
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException));
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void FavouritesZonesRuleGroupsRulesAndPriceListsAreWorkedFromTheirScreens()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), report = "Favourite " + tag;
            // A saved report of the administrator's; a price list no client holds and one a client holds; a rule group with two rules.
            _site.Server.Execute("INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2)");
            _site.Server.Execute("INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, user_id) " +
                "SELECT (SELECT MAX(commandobject_id) FROM zcommandobject), reportderivedtype_id, @name, @guid, '', (SELECT user_id FROM zwebusers WHERE sid = @sid) " +
                "FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379'",
                new SqlParameter("@name", report), new SqlParameter("@guid", tag + "-0000-4000-8000-000000000000"), new SqlParameter("@sid", AppServerFixture.AdminSid));
            foreach (string list in new[] { "Free " + tag, "Held " + tag })
                _site.Server.Execute("INSERT INTO pricelist (pricelistname) VALUES (@name)", new SqlParameter("@name", list));
            _site.Server.Execute("INSERT INTO clients (server_id, clientfqname, pricelist_id) SELECT 0, @client, pricelist_id FROM pricelist WHERE pricelistname = @list",
                new SqlParameter("@client", "held-" + tag), new SqlParameter("@list", "Held " + tag));
            _site.Server.Execute("INSERT INTO zrulegroup (groupname, group_evaluationorder) VALUES (@group, 1000)", new SqlParameter("@group", "Old " + tag));
            foreach (string rule in new[] { "Moved " + tag, "Dropped " + tag })
                _site.Server.Execute("INSERT INTO zrule (group_id, evaluationorder, rulename) SELECT group_id, @order, @rule FROM zrulegroup WHERE groupname = @group",
                    new SqlParameter("@order", rule.StartsWith("Moved") ? 1 : 2), new SqlParameter("@rule", rule), new SqlParameter("@group", "Old " + tag));

            SignIn();

            // The report's star marks it a favourite, then no longer; the favourites list shows each.
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx#&&TargetView=CustomReportViewAction&&Ticket=" + tag + "-0000-4000-8000-000000000000"));
            Star("\u2606").Click();
            Favourites(report, 1, list => list.Contains(report));
            _wait.Until(b => b.FindElements(By.CssSelector("[data-favorite] a")).FirstOrDefault(a => a.Text == report)).Click();
            Star("\u2605").Click();
            Favourites(report, 0, list => !list.Contains(report));

            // Zones: a zone type added with two zones; one renamed, the other deleted.
            Open("AdminZones", "db48690d-f2e1-437f-be3e-14db6c4cd379", "a[data-action=AddZoneType]");
            Button("AddZoneType");
            Dialog(".zone-type-name").SendKeys("Regions " + tag);
            Dialog(".zone-names").SendKeys("North " + tag + "\nSouth " + tag);
            Dialog(".save").Click();
            Done(() => Rows().Contains("Regions " + tag + "\\North " + tag) && Rows().Contains("Regions " + tag + "\\South " + tag));
            // A second zone type of that name is refused: the dialog shows the code's message.
            Button("AddZoneType");
            Dialog(".zone-type-name").SendKeys("Regions " + tag);
            Dialog(".save").Click();
            Assert.StartsWith("A zone type of that name exists.", _wait.Until(b => b.FindElements(By.CssSelector(".toolbar-dialogs .error")).FirstOrDefault(e => e.Text != "")).Text);
            _wait.Until(b => b.FindElements(By.CssSelector(".toolbar-dialogs button")).FirstOrDefault(e => e.Text == "Cancel")).Click();
            Choose("\\North " + tag);
            Button("EditZone");
            Dialog(".dialog-name").Clear();
            Dialog(".dialog-name").SendKeys("Nord " + tag);
            Dialog(".save").Click();
            Done(() => Rows().Contains("\\Nord " + tag) && !Rows().Contains("\\North " + tag));
            Choose("\\South " + tag);
            Button("DeleteZones");
            Dialog(".confirm").Click();
            Done(() => !Rows().Contains("\\South " + tag));
            Assert.Contains("\\Nord " + tag, Rows());

            // Rule groups: one added, then moved up over the group before it.
            Open("AdminRuleGroups", "189597c9-a11e-4f00-9dce-c5482a223f06", "a[data-action=AddRuleGroup]");
            Button("AddRuleGroup");
            Dialog(".dialog-name").SendKeys("New " + tag);
            Dialog(".save").Click();
            Done(() => Rows().Contains("New " + tag));
            int order = Convert.ToInt32(_site.Server.Scalar("SELECT group_evaluationorder FROM zrulegroup WHERE groupname = @group", new SqlParameter("@group", "New " + tag)));
            Choose("New " + tag);
            Button("MoveUpRuleGroup");
            Done(() => Convert.ToInt32(_site.Server.Scalar("SELECT group_evaluationorder FROM zrulegroup WHERE groupname = @group", new SqlParameter("@group", "New " + tag))) == order - 1);

            // Rules: the second moved up over the first, which is then moved into the new group, the other deleted; then a run of
            // the rules applied, which Rules.exe takes by its switch and request id.
            Open("AdminRules", "7a5d658e-4bb4-462b-9ffa-f97882346b11", "a[data-action=ApplyRules]");
            Choose("Dropped " + tag);
            Button("MoveUpRules");
            Done(() => Convert.ToInt32(_site.Server.Scalar("SELECT evaluationorder FROM zrule WHERE rulename = @rule", new SqlParameter("@rule", "Dropped " + tag))) == 1);
            Choose("Moved " + tag);
            Button("MoveRulesToGroup");
            _wait.Until(b => b.FindElements(By.CssSelector(".toolbar-dialogs .rule-group option")).FirstOrDefault(o => o.Text == "New " + tag)).Click();
            Dialog(".move").Click();
            Done(() => _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Any(r => r.Text.Contains("Moved " + tag) && r.Text.Contains("New " + tag)));
            Choose("Dropped " + tag);
            Button("DeleteRules");
            Dialog(".confirm").Click();
            Done(() => !Rows().Contains("Dropped " + tag));
            Button("ApplyRules");
            _wait.Until(b => b.FindElements(By.CssSelector(".apply-rules input[value='-incrAll']")).FirstOrDefault()).Click();
            Dialog(".apply").Click();
            Dialog(".queued");
            object request = _site.Server.Scalar("SELECT MAX(r.request_id) FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id " +
                "WHERE t.commandtype = 'Rules' AND r.commandaction = '-incrAll' AND r.statuscode = 3");
            Assert.NotNull(request);
            Assert.Contains("Launch Rules completed for requestId = " + request, RuleWizardBrowserTests.RunRules(_site, "-incrAll " + request));
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT rulesapplied FROM clients WHERE clientfqname = @client", new SqlParameter("@client", "held-" + tag))));

            // Price lists: one no client holds is deleted; one a client holds is refused.
            Open("AdminPriceLists", "61e2b070-7e42-4009-8bb3-755d46f00dfc", "a[data-action=DeletePriceLists]");
            Choose("Free " + tag);
            Button("DeletePriceLists");
            Dialog(".confirm").Click();
            Done(() => !Rows().Contains("Free " + tag));
            Choose("Held " + tag);
            Button("DeletePriceLists");
            Assert.Equal("A price list chosen is assigned to clients: it can't be deleted.",
                _wait.Until(b => b.FindElements(By.CssSelector(".toolbar-dialogs .error")).FirstOrDefault(e => e.Text != "")).Text);
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM pricelist WHERE pricelistname = @list", new SqlParameter("@list", "Held " + tag))));
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

        /// <summary>
        /// A licensed screen, opened by its action as a toolbar button opens one (without a licence the menu doesn't hold it),
        /// once what it shows first is there.
        /// </summary>
        private void Open(string action, string report, string shown)
        {
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(
                "<Action Name=\"" + action + "\" Title=\"\" Command=\"ShowView\" ViewName=\"" + action + "\" Group=\"\">" +
                (report == null ? "" : "<Params><Param Name=\"ReportGUID\" Value=\"" + report + "\" /></Params>") + "</Action>"));
            _wait.Until(b => b.FindElements(By.CssSelector(shown)).Any(e => e.Displayed) && Idle());
        }

        /// <summary>The favourites list (once the star's change is stored), once it shows what is waited for.</summary>
        private void Favourites(string report, int stored, Func<string, bool> shown)
        {
            _wait.Until(b => Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrfx_favoritesavedreport f JOIN zrfx_savedreport r ON r.savedreport_id = f.savedreport_id " +
                "WHERE r.savedreport_name = @name AND f.user_sid = @sid", new SqlParameter("@name", report), new SqlParameter("@sid", AppServerFixture.AdminSid))) == stored);
            Open("FavoritesReport", null, ".favorites");
            _wait.Until(b => b.FindElements(By.CssSelector(".favorites")).FirstOrDefault(f => f.Text.StartsWith("Favorites") && shown(f.Text)));
        }

        /// <summary>The report screen's favourite star, once it reads as given.</summary>
        private IWebElement Star(string text) => _wait.Until(b => b.FindElements(By.CssSelector("a.favorite")).FirstOrDefault(a => a.Displayed && a.Text == text));

        /// <summary>
        /// Waits for the dialog's work to show (the dialog closed, the grid read again); the dialog's error, if it shows one
        /// instead, fails the test.
        /// </summary>
        private void Done(Func<bool> shown)
        {
            string error = null;
            _wait.Until(b => Idle() && shown() || (error = b.FindElements(By.CssSelector(".toolbar-dialogs .error")).Select(e => e.Text).FirstOrDefault(t => t != "")) != null);
            Assert.Null(error);
        }

        /// <summary>No toolbar dialog open, and the grid (if the screen has one) not loading.</summary>
        private bool Idle() => (bool)((IJavaScriptExecutor)_browser).ExecuteScript(
            "var t = $('#MasterTable')[0]; return !$('.toolbar-dialogs').children().length && (!t || !!(t.grid && !t.grid.hDiv.loading));");

        private void Button(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + action + "]")).FirstOrDefault(a => a.Displayed && a.GetAttribute("disabled") == null)).Click();

        /// <summary>An element of the toolbar's dialog shown.</summary>
        private IWebElement Dialog(string selector) => _wait.Until(b => b.FindElements(By.CssSelector(".toolbar-dialogs " + selector)).FirstOrDefault(e => e.Displayed));

        /// <summary>The grid's row holding a text, ticked.</summary>
        private void Choose(string text) =>
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text))).FindElement(By.CssSelector("input.cbox")).Click();

        /// <summary>The report grid's rows' text.</summary>
        private string Rows() => string.Join("\n", _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text));
    }
}
