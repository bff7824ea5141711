using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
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
    /// A customized dashboard's export (its page with export=yes: the dashboard an e-mail bloc's zones show, as a PDF and an
    /// image) in a browser, mailed by hand (SendDashboardByEmail), and the application server's export of a dashboard's
    /// e-mail schedule (MailScheduledObject), which drives Chromium itself.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class DashboardExportBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private ChromeDriver _browser;

        public DashboardExportBrowserTests(SiteFixture site)
        {
            _site = site;
        }

        public void Dispose() => _browser?.Quit();

        /// <summary>Two zone types, each with a zone, and an e-mail bloc of the first's zone; the zone types' names and the bloc.</summary>
        private (string inBloc, string outOfBloc, int bloc) ZonesAndBloc(string tag)
        {
            _site.SignInAsAdmin();
            var types = new[] { "Regions " + tag, "Rivers " + tag };
            foreach (string type in types)
            {
                _site.Call("AddZoneType", new { zoneTypeName = type, zoneTypeDesc = "export test", cardinality = 0 });
                int typeId = ((System.Collections.IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Where(t => (string)t["Name"] == type).Select(t => (int)t["ID"]).Single();
                _site.Call("AddZone", new { zoneName = "Zone of " + type, zoneDesc = "z", zone_id = 0, zonetype_id = typeId });
            }
            int zone = Convert.ToInt32(_site.Server.Scalar("SELECT zone_id FROM zones WHERE zonename = @name", new SqlParameter("@name", "Zone of " + types[0])));
            Assert.Equal(0, _site.Call("SaveEmailBloc", new { emailBloc = new { Name = "North team " + tag, EmailAddresses = "north@example.test", UNCPath = "", ZoneIds = new[] { zone } } }));
            return (types[0], types[1], _site.Server.AsAdmin(c => c.GetEmailBlocsList()).Single(b => b.Name == "North team " + tag).Id.Value);
        }

        /// <summary>A customized dashboard of the user's with one tile, the Zones by Zone Type chart; its id.</summary>
        private int Dashboard(string name, bool defaultForMe)
        {
            int chart = Convert.ToInt32(_site.Server.Scalar("SELECT MIN(s.savedreport_id) FROM zrfx_savedreport s JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = s.reportderivedtype_id WHERE d.reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4'"));
            var saved = (Dictionary<string, object>)_site.Call("SetDashboardCustomization", new
            {
                dashboardDTO = new
                {
                    Sid = AppServerFixture.AdminSid, Rolename = "Administrator", AccessType = "ONLYME", DefaultForMe = defaultForMe,
                    Dashboard = new { DashboardSettingsId = 0, DashboardName = name, type_dashboard = "STANDARD" },
                    Reports = new[] { new { SavedreportId = chart, TileNum = 1, TileControl = 0, WidgetType = "ChartBar" } },
                },
            });
            return (int)((Dictionary<string, object>)((Dictionary<string, object>)saved["dashboardDTO"])["Dashboard"])["DashboardSettingsId"];
        }

        /// <summary>The e-mail settings pointed at the receiver.</summary>
        private void MailTo(SmtpReceiver smtp) => _site.Call("SaveEmailGeneralSettings", new
        {
            settings = new
            {
                Server = "127.0.0.1", Port = smtp.Port, SendAnon = true, AccountName = "", Password = "**********",
                SenderEmail = "selrifen@example.test", SenderName = "Selrifen", RequireSSL = false, UseStartTLS = false,
                UseReportUrl = false, ReportUrl = "", TestEmailRecipient = "admin@example.test", Authentication = "1", ClientSecret = "**********",
            },
        });

        /// <summary>The dashboard of customized tiles on (the feature switch DashboardNewVue, switched through the server, which caches its settings) while the action runs.</summary>
        private void WithVueDashboard(System.Action action)
        {
            string old = _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'DashboardNewVue' AND hostnode_id IS NULL") as string;
            _site.Server.AsAdmin(c => c.UpdateConfigParam("DashboardNewVue", "TRUE", false));
            try { action(); }
            finally { _site.Server.AsAdmin(c => c.UpdateConfigParam("DashboardNewVue", old ?? "", false)); }
        }

        /// <summary>
        /// The export page as the application server opens it (its address naming the dashboard, an e-mail bloc and export=yes),
        /// signed in: the dashboard named, not the user's default, its tile the chart of the bloc's zones only; its buttons fill
        /// the text boxes with it as a PDF and a PNG image, which SendDashboardByEmail mails, the PDF attached.
        /// </summary>
        [Fact]
        public void ExportPageGivesTheBlocsDashboardAsPdfAndImageWhichIsMailed()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var (inBloc, outOfBloc, bloc) = ZonesAndBloc(tag);
            Dashboard("Home " + tag, true);
            int dashboard = Dashboard("Ops " + tag, false);
            WithVueDashboard(() =>
            {
                var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
                options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--no-first-run", "--disable-background-networking", "--window-size=1280,1000",
                    "--user-data-dir=" + Path.Combine(Path.GetTempPath(), "tormevan-browser-" + Guid.NewGuid().ToString("N")));
                var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
                service.HideCommandPromptWindow = true;
                _browser = new ChromeDriver(service, options, TimeSpan.FromMinutes(5));
                var wait = new WebDriverWait(_browser, TimeSpan.FromMinutes(3));
                wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException));
                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
                _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
                _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
                _browser.FindElement(By.Id("BtnLogin")).Click();
                wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());

                // The address ExportDashboardBLL opens, once the site has taken its export token off. Without a licence the
                // dashboard isn't in the menu: opened by its action, as a toolbar button does.
                string state = "TargetView=NewDashboard&idDashboard=" + dashboard + "&idEmailBloc=" + bloc + "&export=yes";
                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx?dashboardPdfExport=1&" + state + "#&&" + state));
                wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
                ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(SiteWindow.DashboardAction));
                IWebElement tile = wait.Until(b => b.FindElements(By.CssSelector(".selrifen-dashboard [data-tile] .highcharts-root")).FirstOrDefault(t => t.Text.Contains(inBloc)));
                Assert.Equal("Ops " + tag, _browser.FindElement(By.CssSelector(".selrifen-dashboard h2")).Text);
                Assert.DoesNotContain(outOfBloc, tile.Text);

                _browser.FindElement(By.Id("pdf_button")).Click();
                string pdf = wait.Until(b => b.FindElement(By.Id("pdf_textbox")).GetAttribute("value") is string v && v.Length > 0 ? v : null);
                Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(Convert.FromBase64String(pdf), 0, 5));
                _browser.FindElement(By.Id("image_button")).Click();
                string image = wait.Until(b => b.FindElement(By.Id("image_textbox")).GetAttribute("value") is string v && v.Length > 0 ? v : null);
                Assert.Equal("PNG", Encoding.ASCII.GetString(Convert.FromBase64String(image), 1, 3));
                using (var smtp = new SmtpReceiver())
                {
                    MailTo(smtp);
                    var sent = (Dictionary<string, object>)_site.Call("SendDashboardByEmail", new
                    {
                        to = "ops@example.test", subject = "Ops dashboard", message = "This week.", fileName = "Ops_" + tag,
                        pdfInBase64 = pdf, imageInBase64 = image, idDashboard = dashboard,
                    });
                    Assert.True((bool)sent["Success"], (string)sent["Message"]);
                    Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                    string message = smtp.Received.Task.Result;
                    Assert.Contains("RCPT TO:<ops@example.test>", message);
                    Assert.Contains("Subject: Ops dashboard", message);
                    Assert.Contains("Ops_" + tag + ".pdf", message);
                    Assert.Contains("%PDF-", SmtpReceiver.DecodedAttachments(message));
                }
            });
        }
    }
}
