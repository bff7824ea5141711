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
    /// The wizards' other steps in a browser (headless Chromium), as an administrator works them: a target renaming rule
    /// added in a client's properties wizard, a backup server given a schedule in its wizard, a tile added to the Health Check
    /// dashboard through Customize Dashboard.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class WizardStepsBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public WizardStepsBrowserTests(SiteFixture site)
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
        public void TargetRenamingServerScheduleAndDashboardTile()
        {
            // A backup product whose plugin the data collection server (host node 1) holds and which collects backup activity,
            // a server of it with a client, a zone type (the client
            // wizard's first step needs one) and a schedule group.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), server = "srv-" + tag, client = "cli-" + tag, schedule = "Nightly " + tag;
            int product = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, @descriptor, '<Properties/>')",
                new SqlParameter("@id", product), new SqlParameter("@name", "Steps" + product),
                new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"));
            _site.Server.Execute("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", new SqlParameter("@id", product));
            _site.Server.Execute("IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = 1) INSERT INTO zinstallations (hostnode_id, hostname, name, dusstatus, is_enabled) VALUES (1, 'dcs.example.test', 'dcs.example.test', 'master', 1)");
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id, pluginproperties, hostnode_id) VALUES (@name, @id, '<Properties/>', 1)", new SqlParameter("@name", server), new SqlParameter("@id", product));
            _site.Server.Execute("INSERT INTO clients (server_id, clientfqname) SELECT server_id, @client FROM servers WHERE serverfqname = @name",
                new SqlParameter("@name", server), new SqlParameter("@client", client));
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc, cardinality) VALUES (@type, 'steps test', 0)", new SqlParameter("@type", "Sites " + tag));
            _site.Server.Execute("INSERT INTO zschedulegroups (groupname) VALUES (@name)", new SqlParameter("@name", schedule));
            // Two zones of a zone type, added as the site adds them (AddZone drops the server's cached Zones choices), and a
            // saved report of the Zones Administration grid (the template's copy), which the dashboard's tiles offer.
            string tile = "Zones tile " + tag, brest = "Brest " + tag, sete = "Sete " + tag;
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = "Coasts " + tag, zoneTypeDesc = "steps test", cardinality = 0 });
            int zoneType = ((System.Collections.IEnumerable)_site.Call("GetZoneTypes")).Cast<System.Collections.Generic.Dictionary<string, object>>()
                .Where(t => (string)t["Name"] == "Coasts " + tag).Select(t => (int)t["ID"]).Single();
            foreach (string zone in new[] { brest, sete })
                _site.Call("AddZone", new { zoneName = zone, zoneDesc = "z", zone_id = 0, zonetype_id = zoneType });
            _site.Server.Execute("INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2)");
            _site.Server.Execute("INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml) " +
                "SELECT (SELECT MAX(commandobject_id) FROM zcommandobject), reportderivedtype_id, @name, UUID(), savedreport_xml FROM zrfx_savedreport " +
                "WHERE savedreport_guid = '5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21'", new SqlParameter("@name", tile));
            string tileGuid = _site.Server.Scalar("SELECT savedreport_guid FROM zrfx_savedreport WHERE savedreport_name = @name", new SqlParameter("@name", tile)).ToString();

            SignIn();

            // Target renaming: in the client's properties wizard, a rule added in the step's grid (its form), Finish.
            OpenAction("<Action Name=\"OperationsBackupClients\" Title=\"Backup Clients\" Command=\"ShowView\" ViewName=\"OperationsBackupClients\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"5395db6d-df41-473c-b0bf-d0d89e08f963\" /></Params></Action>");
            _wait.Until(b => Row(client)).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("ClientProperties").Click();
            Step("Target Renaming");
            InFrame(() =>
            {
                // Its Add once the grid's first page is in: the grid's "Loading" line (no style sheet) moves the pager as it goes.
                _wait.Until(b => Loaded("TargetRenamingGridTable") ? b.FindElements(By.CssSelector("[id^=add_TargetRenamingGridTable]")).FirstOrDefault(a => a.Displayed) : null).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("form.FormGrid #precedence")).FirstOrDefault(e => e.Displayed)).SendKeys("1");
                _browser.FindElement(By.CssSelector("form.FormGrid #matchingtarget")).SendKeys("C:");
                _browser.FindElement(By.CssSelector("form.FormGrid #matchtype")).SendKeys("left");
                _browser.FindElement(By.CssSelector("form.FormGrid #replacementtarget")).SendKeys("System drive " + tag);
                Choose(_browser.FindElement(By.CssSelector("form.FormGrid #clientfqname")), client);
                _browser.FindElement(By.Id("sData")).Click();
                return _wait.Until(b => b.FindElements(By.CssSelector("[id^=TargetRenamingGridTable] tr.jqgrow")).Any(r => r.Text.Contains("System drive " + tag)));
            });
            Finish();
            Assert.Equal("C:%|" + client, _site.Server.Scalar("SELECT CONCAT(g.matchingtarget, '|', c.clientfqname) FROM ztargetgroups g JOIN clients c ON c.client_id = g.client_id " +
                "WHERE g.replacementtarget = @name", new SqlParameter("@name", "System drive " + tag)));

            // The server's schedule: in its edit wizard's Schedules step, its backup activity given the schedule group at
            // high priority, Finish.
            OpenAction("<Action Name=\"OperationsBackupServers\" Title=\"Backup Servers\" Command=\"ShowView\" ViewName=\"OperationsBackupServers\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"de6fb675-8b19-4143-bbe4-60d7ae7ea64c\" /></Params></Action>");
            // The screen lists one data collector's servers (other tests' collectors may come first): the server's chosen, Run.
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_sourceList] option[value='1']")).FirstOrDefault()).Click();
            IWebElement grid = _wait.Until(b => b.FindElement(By.CssSelector("#MasterTable")));
            _browser.FindElement(By.CssSelector("[id$=_RunReportButton]")).Click();
            _wait.Until(b => { try { return !grid.Displayed && false; } catch (StaleElementReferenceException) { return true; } });
            _wait.Until(b => Row(server)).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("EditServer").Click();
            Step("Schedules");
            InFrame(() =>
            {
                Choose(Visible("[id$=_Wizard_Schedule_BackupActivity]"), schedule);
                Choose(Visible("[id$=_Wizard_Schedule_priority_BackupActivity]"), "High Priority");
            });
            Finish();
            Assert.Equal(schedule + "|Y|3", _site.Server.Scalar("SELECT CONCAT(g.groupname, '|', c.scheduledyesno, '|', c.priority) FROM zschedulecommand c " +
                "JOIN zschedulegroups g ON g.schedule_id = c.schedule_id JOIN servers s ON s.server_id = c.server_id WHERE s.serverfqname = @name", new SqlParameter("@name", server)));

            // Customize Dashboard (its menu action): one tile, the Zones Administration report saved above, for me.
            OpenAction("<Action Name=\"DashboardCustomization\" Title=\"Customize Dashboard\" Command=\"ShowWizard\" ViewName=\"DashboardCustomizationWizard\" Group=\"\">" +
                "<Params><Param Name=\"View\" Value=\"HealthCheckDashboardView\" /></Params></Action>");
            InFrame(() => Visible("[id$=_rbOneTile]").Click());
            Step("Tiles");
            InFrame(() =>
            {
                Choose(Visible("[id$=_wddReportTypes]"), "Zones Administration");
                _wait.Until(b => Visible("[id$=_wddSavedReports] option[value='" + tileGuid + "']")).Click();
            });
            Step("Confirm");
            InFrame(() => Visible("[id$=_ApplyToMe]").Click());
            Finish();
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zdashboardsettings s JOIN zdashboardsettingsreport t ON t.dashboardsettings_id = s.dashboardsettings_id " +
                "JOIN zrfx_savedreport r ON r.savedreport_id = t.savedreport_id JOIN zwebusers u ON u.user_id = s.user_id " +
                "WHERE s.dashboardname = 'HealthCheckDashboardView' AND u.sid = @sid AND r.savedreport_guid = @guid",
                new SqlParameter("@sid", AppServerFixture.AdminSid), new SqlParameter("@guid", tileGuid))));

            // The Health Check dashboard shows the tile: its saved report's grid, both zones.
            OpenAction("<Action Name=\"HealthCheckDashboard\" Title=\"Health Check\" Command=\"ShowView\" ViewName=\"HealthCheckDashboardView\" Group=\"\" />");
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_WidgetTitle]")).Any(t => t.Text == tile));
            _wait.Until(b => Row(brest) != null && Row(sete) != null);

            // The tile's Criteria: its Zones criterion's Edit opens the zones' selector, Sete ticked, OK, then Finish; the
            // tile's grid shows only Sete.
            _wait.Until(b => b.FindElements(By.CssSelector("a[id$=_EditSettings]")).FirstOrDefault(a => a.Displayed)).Click();
            InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("div.Visible a[id$=_btEdit]")).FirstOrDefault(a => a.Displayed)).Click());
            InFrame(() =>
            {
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_FilterTextBox]")).FirstOrDefault(e => e.Displayed)).SendKeys(sete);
                _browser.FindElement(By.CssSelector("[id$=_FilterButton]")).Click();
                _wait.Until(b => b.FindElements(By.TagName("label")).All(l => l.Text != brest) ? b.FindElements(By.TagName("label")).FirstOrDefault(l => l.Text == sete) : null).Click();
            });
            _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
            InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("div.Visible [id$=_CriteriaControlValueContainer]")).Any(c => c.Text == sete)));
            Finish();
            _wait.Until(b => Row(sete) != null && Row(brest) == null);
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

        /// <summary>Opens an action behind the licence, as its menu link's toolbar button does (ToolbarButtonClick), once the page's postback ended.</summary>
        private void OpenAction(string action) => _wait.Until(b => (bool)((IJavaScriptExecutor)b).ExecuteScript(
            "if (Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack()) return false; " +
            "ToolbarButtonClick('', '', arguments[0], null, 'False', 'False'); return true;", Uri.EscapeDataString(action)));

        private IWebElement ToolbarButton(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + action + "]")).FirstOrDefault(a => a.Displayed));

        /// <summary>The grid (its ID's start) is drawn and not loading.</summary>
        private bool Loaded(string grid) => (bool)((IJavaScriptExecutor)_browser).ExecuteScript(
            "var t = $('table.ui-jqgrid-btable[id^=' + arguments[0] + ']')[0]; return !!(t && t.grid && !t.grid.hDiv.loading);", grid);

        /// <summary>The grid's row that holds a text.</summary>
        private IWebElement Row(string text) =>
            _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text));

        /// <summary>The wizard's active step's element (in the pop-up's frame).</summary>
        private IWebElement Visible(string selector) =>
            _wait.Until(b => b.FindElements(By.CssSelector("div.Visible " + selector)).FirstOrDefault(e => e.Displayed));

        /// <summary>Runs in the pop-up's frame (once it shows), then back on the main page.</summary>
        private T InFrame<T>(Func<T> action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { return action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }

        private void InFrame(System.Action action) => InFrame(() => { action(); return true; });

        /// <summary>A list's option chosen by its text, as a click chooses it.</summary>
        private void Choose(IWebElement list, string text) => _wait.Until(b => list.FindElements(By.TagName("option")).FirstOrDefault(o => o.Text == text)).Click();

        /// <summary>The wizard's step by its link above the pop-up.</summary>
        private void Step(string title) =>
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup .wizard-steps a")).FirstOrDefault(a => a.Text == title)).Click();

        /// <summary>The wizard's Finish; the pop-up closes.</summary>
        private void Finish()
        {
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
        }
    }
}
