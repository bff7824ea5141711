using System;
using System.Collections;
using System.Collections.Generic;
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
    /// A report saved with its criterion from the report screen's Save, opened from the Saved Reports screen, and its
    /// Zones criterion edited in its wizard (EditSavedReportWizard) from that screen's Edit, in headless Chromium.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class EditSavedReportBrowserTests : IDisposable
    {
        private const string SavedReportsScreen = "<Action Name=\"SavedReports\" Title=\"Saved Reports\" Command=\"ShowView\" ViewName=\"SavedReports\" Group=\"\">" +
            "<Params><Param Name=\"ReportGUID\" Value=\"791d651f-70da-419a-9f7e-ffa7f2926296\" /></Params></Action>";
        private const string BackupServersScreen = "<Action Name=\"OperationsBackupServers\" Title=\"Backup Servers\" Command=\"ShowView\" ViewName=\"OperationsBackupServers\" Group=\"\">" +
            "<Params><Param Name=\"ReportGUID\" Value=\"de6fb675-8b19-4143-bbe4-60d7ae7ea64c\" /></Params></Action>";
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public EditSavedReportBrowserTests(SiteFixture site)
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
        public void ReportSavedWithTwoZonesOpensFromSavedReportsAndItsCriterionIsEdited()
        {
            // Four zones of a type, added as the site adds them, their names starting with the tag (the selector filters by its wildcard, *).
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Two towns " + tag;
            string[] zones = { tag + " Arles", tag + " Nimes", tag + " Sete", tag + " Agde" };
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = "Towns " + tag, zoneTypeDesc = "z", cardinality = 0 });
            int typeId = (int)((IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Single(t => (string)t["Name"] == "Towns " + tag)["ID"];
            int[] ids = zones.Select(zone => (int)_site.Call("AddZone", new { zoneName = zone, zoneDesc = "z", zone_id = 0, zonetype_id = typeId })).ToArray();

            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());

            // The Zones Administration report: its Zones criterion's Edit opens the selector, where two zones are ticked; Run.
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx#&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21"));
            _wait.Until(b => zones.All(Rows().Contains));
            _wait.Until(b => b.FindElements(By.CssSelector("a[id$=_btEdit]")).FirstOrDefault(a => a.Displayed)).Click();
            InFrame(() => Filter(tag + "*"));
            InFrame(() => { foreach (string zone in zones.Take(2)) Label(zone).Click(); });
            Press();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_CriteriaControlValueContainer]")).Any(c => c.Text.Contains(zones[0]) && c.Text.Contains(zones[1])));
            _browser.FindElement(By.CssSelector("[id$=_RunReportButton]")).Click();
            _wait.Until(b => Rows().Contains(zones[0]) && !Rows().Contains(zones[2]));

            // Save: its dialog takes the name and the sharing; the window then shows the saved report (its name after its menu
            // space's, "Administration : ", where the menu holds the report: RelatedReportsNavigation).
            _browser.FindElement(By.CssSelector("[id$=_SaveReportButton]")).Click();
            IWebElement box = _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenSaveReportDialog .report-name")).FirstOrDefault(e => e.Displayed));
            box.Clear();
            box.SendKeys(name);
            _browser.FindElement(By.CssSelector("#SelrifenSaveReportDialog .report-sharing option[value='3']")).Click();
            _browser.FindElement(By.CssSelector("#SelrifenSaveReportDialog .save-report")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_ReportNameHolder]")).Any(e => e.Text == name || e.Text.EndsWith(" : " + name)));
            int id = Convert.ToInt32(_site.Server.Scalar("SELECT savedreport_id FROM zrfx_savedreport WHERE savedreport_name = @name AND access_settings = 3", new SqlParameter("@name", name)));
            Assert.Equal(ids.Take(2), Zones(id));

            // Saved Reports (licensed: opened by its action, as a toolbar button does): its name's link opens it, its criterion kept.
            OpenAction(SavedReportsScreen);
            _wait.Until(b => b.FindElements(By.LinkText(name)).FirstOrDefault(a => a.Displayed)).Click();
            _wait.Until(b => Rows().Contains(zones[0]) && Rows().Contains(zones[1]) && !Rows().Contains(zones[2]) && !Rows().Contains(zones[3]));
            Assert.Contains(_browser.FindElements(By.CssSelector("[id$=_CriteriaControlValueContainer]")), c => c.Text.Contains(zones[0]) && c.Text.Contains(zones[1]));

            // Saved Reports' Edit on its row: the wizard shows the criterion; in its selector one zone is taken off, OK, Finish.
            OpenAction(SavedReportsScreen);
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(name))).FindElement(By.CssSelector("input.cbox")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=EditSavedReport]")).FirstOrDefault(a => a.Displayed && a.GetDomAttribute("disabled") == null)).Click();
            InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("[id$=_CriteriaControlValueContainer]")).Any(c => c.Text.Contains(zones[0]) && c.Text.Contains(zones[1]))));
            InFrame(() => _wait.Until(b => b.FindElements(By.XPath("//*[normalize-space(text())='Zones']/following::a[text()='Edit'][1]")).FirstOrDefault(a => a.Displayed)).Click());
            InFrame(() => Filter(tag + "*"));
            InFrame(() => Label(zones[1]).Click());
            Press();
            InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("[id$=_CriteriaControlValueContainer]")).Any(c => c.Text == zones[0])));
            Press();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
            Assert.Equal(ids.Take(1), Zones(id));

            // Backup Servers, opened by its action as the wizard closes (the window still going back to Saved Reports), shows on the
            // window, with no pop-up over it.
            OpenAction(BackupServersScreen);
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=AddServer]")).Any(a => a.Displayed) &&
                !(bool)((IJavaScriptExecutor)b).ExecuteScript("return Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack();"));
            Assert.False(_browser.FindElement(By.Id("SelrifenPopup")).Displayed);
        }

        /// <summary>The Zones criterion's values of a saved report, as stored.</summary>
        private IEnumerable<int> Zones(int id) =>
            _site.Server.AsAdmin(c => c.GetSavedReportById(id)).criteria["Zones"].Values.Select(v => Convert.ToInt32(v)).OrderBy(v => v).ToArray();

        /// <summary>Opens a screen behind the licence by its action, as its menu link's toolbar button does (ToolbarButtonClick).</summary>
        private void OpenAction(string action) =>
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(action));

        /// <summary>The criteria selector's list filtered by a text (its Filter drawing the list again).</summary>
        private void Filter(string text)
        {
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_FilterTextBox]")).FirstOrDefault(e => e.Displayed)).SendKeys(text);
            IWebElement filter = _wait.Until(b => b.FindElements(By.CssSelector("[id$=_FilterButton]")).FirstOrDefault(e => e.Displayed));
            filter.Click();
            _wait.Until(b => { try { return !filter.Enabled && false; } catch (StaleElementReferenceException) { return true; } });
        }

        private IWebElement Label(string text) => _wait.Until(b => b.FindElements(By.XPath("//label[text()='" + text + "']")).FirstOrDefault(l => l.Displayed));

        private void InFrame(System.Action action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }

        private void Press() => _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();

        /// <summary>The report grid's rows' text.</summary>
        private string Rows() =>
            string.Join("\n", _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text));
    }
}
