using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using AppServer.Tests;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// The report screen's toolbar in a browser (headless Chromium), as a user works it: the Zones Administration report with
    /// some zones chosen is exported and mailed from its toolbar's dialogs, and an alert is added on it.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class ReportToolbarBrowserTests : IDisposable
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;
        private readonly string _downloads = Path.Combine(Path.GetTempPath(), "tormevan-downloads-" + Guid.NewGuid().ToString("N"));

        public ReportToolbarBrowserTests(SiteFixture site)
        {
            _site = site;
            Directory.CreateDirectory(_downloads);
            var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--window-size=1280,1000",
                "--user-data-dir=" + Path.Combine(Path.GetTempPath(), "tormevan-browser-" + Guid.NewGuid().ToString("N")));
            options.AddUserProfilePreference("download.default_directory", _downloads);
            options.AddUserProfilePreference("download.prompt_for_download", false);
            var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.HideCommandPromptWindow = true;
            _browser = new ChromeDriver(service, options, TimeSpan.FromMinutes(5));
            _wait = new WebDriverWait(_browser, TimeSpan.FromMinutes(3));
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException));
        }

        public void Dispose()
        {
            _browser.Quit();
            Directory.Delete(_downloads, true);
        }

        [Fact]
        public void ReportWithTwoZonesChosenIsExportedMailedAndAlerted()
        {
            // Four zones of the test's own; two of them are chosen in the report's criteria.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), type = "Toolbar " + tag;
            string[] zones = { "Lyon " + tag, "Nice " + tag, "Brest " + tag, "Metz " + tag };
            using (var smtp = new SmtpReceiver())
            {
                // Added through the server, which drops the Zones criterion's cached choices (an earlier test may have read them).
                _site.SignInAsAdmin();
                _site.Call("AddZoneType", new { zoneTypeName = type, zoneTypeDesc = "toolbar test", cardinality = 0 });
                int typeId = (int)((IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Single(t => (string)t["Name"] == type)["ID"];
                foreach (string zone in zones)
                    _site.Call("AddZone", new { zoneName = zone, zoneDesc = "z", zone_id = 0, zonetype_id = typeId });
                // The server's mail settings point at the receiver.
                _site.Call("SaveEmailGeneralSettings", new
                {
                    settings = new
                    {
                        Server = "127.0.0.1", Port = smtp.Port, SendAnon = true, AccountName = "", Password = "**********",
                        SenderEmail = "selrifen@example.test", SenderName = "Selrifen", RequireSSL = false, UseStartTLS = false,
                        UseReportUrl = false, ReportUrl = "", TestEmailRecipient = "admin@example.test", Authentication = "1", ClientSecret = "**********",
                    },
                });

                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
                _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
                _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
                _browser.FindElement(By.Id("BtnLogin")).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx?CriteriaPanelNewDesign=1#&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21"));
                _wait.Until(b => zones.All(Rows().Contains));
                // The menu and the report's toolbar come after the page, above its criteria: once they are drawn, the criteria stay where they are clicked.
                _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any() && b.FindElements(By.CssSelector("[data-id=TopToolbarContainer] button")).Any());
                foreach (string zone in zones.Take(2))
                    _wait.Until(b => b.FindElements(By.CssSelector("[data-criteria=Zones] label")).FirstOrDefault(l => l.Text == zone)).FindElement(By.TagName("input")).Click();
                _browser.FindElement(By.CssSelector(".apply-criteria")).Click();
                _wait.Until(b => !Rows().Contains(zones[2]) && !Rows().Contains(zones[3]));

                // Export: each file holds the two zones chosen, and neither of the others.
                foreach (string fileType in new[] { "csv", "xlsx", "pdf" })
                {
                    Toolbar("ExportReport");
                    _wait.Until(b => b.FindElement(By.CssSelector(".export-report .file-type option[value=" + fileType + "]"))).Click();
                    _browser.FindElement(By.CssSelector(".export-report .export")).Click();
                    string text = Downloaded("report." + fileType);
                    Assert.True(zones.Take(2).All(text.Contains) && !zones.Skip(2).Any(text.Contains), fileType + ": " + text);
                }

                // E-mail, to the addresses as typed with a separator at the end: the mail arrives with the report of the zones
                // chosen attached.
                Toolbar("EmailReport");
                _wait.Until(b => b.FindElement(By.CssSelector(".email-report .addresses"))).SendKeys("ops@example.test;");
                _browser.FindElement(By.CssSelector(".email-report .subject")).SendKeys("Zones " + tag);
                _browser.FindElement(By.CssSelector(".email-report .file-type option[value=csv]")).Click();
                _browser.FindElement(By.CssSelector(".email-report .send")).Click();
                Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(120)), "no message reached the SMTP server");
                string attachments = SmtpReceiver.DecodedAttachments(smtp.Received.Task.Result);
                Assert.True(smtp.Received.Task.Result.Contains("Subject: Zones " + tag) && zones.Take(2).All(attachments.Contains) && !zones.Skip(2).Any(attachments.Contains), attachments);
            }

            // Add Alert: its wizard opens on the report shown, and the alert is stored on a saved report of it.
            Toolbar("AddNewAlert");
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_txtAlertName]")).FirstOrDefault()).SendKeys("Zones " + tag);
            _browser.FindElement(By.CssSelector("[id$=_txtAlertEmails]")).SendKeys("ops@example.test");
            _browser.SwitchTo().DefaultContent();
            _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
            Assert.Equal(ZonesReport.ToString(), _site.Server.Scalar("SELECT d.reportderivedtype_guid FROM zrfx_alertconfig a JOIN zrfx_savedreport s ON s.savedreport_id = a.savedreport_id " +
                "JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = s.reportderivedtype_id WHERE a.alert_name = @name", new SqlParameter("@name", "Zones " + tag))?.ToString());
        }

        /// <summary>Presses a button of the report's toolbar (by its action's name).</summary>
        private void Toolbar(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=TopToolbarContainer] button[data-action=" + action + "]")).FirstOrDefault(e => e.Displayed)).Click();

        /// <summary>A file the browser downloaded, once whole, as text (a workbook's sheets and strings; a PDF's page contents).</summary>
        private string Downloaded(string name)
        {
            string path = Path.Combine(_downloads, name);
            _wait.Until(b => File.Exists(path));
            byte[] bytes = File.ReadAllBytes(path);
            File.Delete(path);
            if (name.EndsWith(".xlsx"))
                using (var zip = new ZipArchive(new MemoryStream(bytes)))
                    return string.Concat(zip.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
            if (name.EndsWith(".pdf"))
            {
                var reader = new iTextSharp.text.pdf.PdfReader(bytes);
                return string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.ASCII.GetString(reader.GetPageContent(p))));
            }
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>The report grid's rows' text.</summary>
        private string Rows() =>
            string.Join("\n", _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text));
    }
}
