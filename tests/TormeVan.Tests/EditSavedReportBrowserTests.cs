using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppServer.Tests;
using Common.Enums;
using Entities;
using Entities.Reports;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>A saved report's Zones criterion edited in its wizard (EditSavedReportWizard) in headless Chromium.</summary>
    [Collection("TormeVanSite")]
    public sealed class EditSavedReportBrowserTests : IDisposable
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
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
        public void SavedReportsZonesCriterionEditedInItsWizardIsStoredAndShown()
        {
            // A saved Zones report without criteria; a zone added as the site adds it.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), zone = "Arles " + tag;
            Guid guid = Guid.NewGuid();
            int id = _site.Server.AsAdmin(c => c.SaveReport(new SavedReport
            {
                reportderivedtype_id = c.GetReportByGUID(ZonesReport).Id, reportderivedtype_guid = ZonesReport, savedreport_name = "Edited " + tag,
                savedreport_guid = guid, AccessSettings = -1, SchedulePriority = ESchedulePriority.Normal, criteria = new Dictionary<string, QueryCriteriaItem>(),
            }, false)).Key;
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = "Towns " + tag, zoneTypeDesc = "z", cardinality = 0 });
            int typeId = (int)((IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Single(t => (string)t["Name"] == "Towns " + tag)["ID"];
            int zoneId = (int)_site.Call("AddZone", new { zoneName = zone, zoneDesc = "z", zone_id = 0, zonetype_id = typeId });

            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx#&&TargetView=CustomReportViewAction&&Ticket=" + guid));
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Any(r => r.Text.Contains(zone)));

            // The wizard on the saved report's row; the Zones criterion's Edit opens its selector in the pop-up, the zone
            // found by its filter is ticked, OK returns to the wizard showing it, Finish.
            Edit(id);
            InFrame(() => _wait.Until(b => b.FindElements(By.XPath("//*[normalize-space(text())='Zones']/following::a[text()='Edit'][1]")).FirstOrDefault(a => a.Displayed)).Click());
            InFrame(() =>
            {
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_FilterTextBox]")).FirstOrDefault(e => e.Displayed)).SendKeys(zone);
                IWebElement filter = _wait.Until(b => b.FindElements(By.CssSelector("[id$=_FilterButton]")).FirstOrDefault(e => e.Displayed));
                filter.Click();
                _wait.Until(b => { try { return !filter.Enabled && false; } catch (StaleElementReferenceException) { return true; } });
                _wait.Until(b => b.FindElements(By.XPath("//label[text()='" + zone + "']")).FirstOrDefault(l => l.Displayed)).Click();
            });
            Press();
            InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("[id$=_CriteriaControlValueContainer]")).Any(c => c.Text == zone)));
            Press();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);

            // Stored: the saved report holds that zone alone; shown: its wizard opened again shows it.
            Assert.Equal(new[] { zoneId }, _site.Server.AsAdmin(c => c.GetSavedReportById(id)).criteria["Zones"].Values.Select(v => Convert.ToInt32(v)).ToArray());
            Edit(id);
            InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("[id$=_CriteriaControlValueContainer]")).Any(c => c.Text == zone)));
        }

        /// <summary>The Edit Saved Report action on the report's row, as a toolbar button opens it (ToolbarButtonClick), once the page's postback ended.</summary>
        private void Edit(int id) => _wait.Until(b => (bool)((IJavaScriptExecutor)b).ExecuteScript("if (Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack()) return false; " +
            "ToolbarButtonClick('', '', arguments[0], arguments[1], 'False', 'False'); return true;",
            Uri.EscapeDataString("<Action Name=\"EditSavedReport\" Title=\"Edit Saved Report\" Command=\"Edit\" ViewName=\"EditSavedReportWizard\" Group=\"\" />"),
            "<Rows><Row><Param ID=\"savedreport_id\" Value=\"" + id + "\" /></Row></Rows>"));

        private void InFrame(System.Action action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }

        private void Press() => _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();
    }
}
