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
    /// The backup clients' screen in a browser (headless Chromium), as a user works it: a client chosen in its grid, its
    /// properties wizard (zones, price list, ignore ranges).
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class ClientsBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public ClientsBrowserTests(SiteFixture site)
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
        public void ClientsZonePriceListAndAnIgnoreRangeAreSet()
        {
            // A backup server with a client, a price list and a zone type with two zones.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), client = "web-" + tag, priceList = "Gold " + tag;
            int product = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (@id, @name, @name)", new SqlParameter("@id", product), new SqlParameter("@name", "Clients" + product));
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, @id)", new SqlParameter("@name", "srv-" + tag), new SqlParameter("@id", product));
            _site.Server.Execute("INSERT INTO clients (server_id, clientfqname) SELECT server_id, @client FROM servers WHERE serverfqname = @name",
                new SqlParameter("@name", "srv-" + tag), new SqlParameter("@client", client));
            _site.Server.Execute("INSERT INTO pricelist (pricelistname) VALUES (@name)", new SqlParameter("@name", priceList));
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc, cardinality) VALUES (@type, 'clients test', 0)", new SqlParameter("@type", "Sites " + tag));
            foreach (string zone in new[] { "Lyon " + tag, "Nice " + tag })
                _site.Server.Execute("INSERT INTO zones (zonename, fqzonename, zonetype_id) SELECT @zone, @fq, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                    new SqlParameter("@zone", zone), new SqlParameter("@fq", "Sites " + tag + "\\" + zone), new SqlParameter("@type", "Sites " + tag));

            SignIn();
            // The clients' screen is licensed (LicenseFeatureRules): opened by its action, as a toolbar button opens one.
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(
                "<Action Name=\"OperationsBackupClients\" Title=\"Backup Clients\" Command=\"ShowView\" ViewName=\"OperationsBackupClients\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"5395db6d-df41-473c-b0bf-d0d89e08f963\" /></Params></Action>"));
            _wait.Until(b => Row(client) != null);
            Row(client).FindElement(By.CssSelector("input.cbox")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=ClientProperties]")).FirstOrDefault(a => a.Displayed)).Click();

            // Its zones (the first step): the zone type chosen and filtered, its node opened in the tree, one zone ticked.
            InFrame(() =>
            {
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_ZoneTypes] option")).FirstOrDefault(o => o.Text == "Sites " + tag)).Click();
                Redrawn(_browser.FindElement(By.CssSelector("div.Visible [id$=_FilterButton]")));
                _wait.Until(b => b.FindElements(By.XPath("//a[text()='Sites " + tag + "']/ancestor::tr[1]//a[contains(@href, 'TreeView_ToggleExpand')]")).FirstOrDefault()).Click();
                By nice = By.XPath("//a[text()='Nice " + tag + "']/preceding-sibling::input[@type='checkbox']");
                Redrawn(_wait.Until(b => b.FindElements(nice).FirstOrDefault(c => c.Displayed)));
                return _wait.Until(b => b.FindElements(nice).FirstOrDefault(c => c.Selected));
            });

            // Its price list: the step's list, the new one ticked (the step drawn again).
            Step("Price List");
            InFrame(() =>
            {
                IWebElement label = _wait.Until(b => b.FindElements(By.XPath("//div[@class='Visible']//label[text()='" + priceList + "']")).FirstOrDefault());
                label.Click();
                return _wait.Until(b => { try { return !label.Displayed && false; } catch (StaleElementReferenceException) { return true; } });
            });

            // An ignore range: the step's grid's Add, its form typed in and submitted; the grid lists it.
            Step("Ignore Ranges");
            InFrame(() =>
            {
                // Its Add once the grid's first page is in: the page has no style sheet, so the grid's "Loading" line stands above
                // it in the flow, and the pager moves up as it goes (a click meanwhile meets the step's panel).
                _wait.Until(b => Loaded("IgnoreRangesGridTable_") ? b.FindElements(By.CssSelector("[id^=add_IgnoreRangesGridTable_]")).FirstOrDefault(a => a.Displayed) : null).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("form.FormGrid #ignorestartdatetime")).FirstOrDefault(e => e.Displayed)).SendKeys("2026-12-20 08:00");
                _browser.FindElement(By.CssSelector("form.FormGrid #ignoreenddatetime")).SendKeys("2026-12-21 08:00");
                _browser.FindElement(By.CssSelector("form.FormGrid #comment")).SendKeys("maintenance " + tag);
                _browser.FindElement(By.Id("sData")).Click();
                return _wait.Until(b => b.FindElements(By.CssSelector("[id^=IgnoreRangesGridTable_] tr.jqgrow")).Any(r => r.Text.Contains("maintenance " + tag)));
            });

            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
            Assert.Equal(priceList, _site.Server.Scalar("SELECT p.pricelistname FROM clients c JOIN pricelist p ON p.pricelist_id = c.pricelist_id WHERE c.clientfqname = @client",
                new SqlParameter("@client", client)));
            Assert.Equal("Nice " + tag, _site.Server.Scalar("SELECT GROUP_CONCAT(z.zonename) FROM clientzones cz JOIN clients c ON c.client_id = cz.client_id " +
                "JOIN zones z ON z.zone_id = cz.zone_id WHERE c.clientfqname = @client", new SqlParameter("@client", client)));
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM backupclientignore i JOIN clients c ON c.client_id = i.client_id " +
                "WHERE c.clientfqname = @client AND i.comment = @comment AND i.backupstartdatetime = '2026-12-20 08:00' AND i.isdeleted = 0",
                new SqlParameter("@client", client), new SqlParameter("@comment", "maintenance " + tag))));
        }

        /// <summary>The grid (its ID's start) is drawn and not loading.</summary>
        private bool Loaded(string grid) => (bool)((IJavaScriptExecutor)_browser).ExecuteScript(
            "var t = $('table.ui-jqgrid-btable[id^=' + arguments[0] + ']')[0]; return !!(t && t.grid && !t.grid.hDiv.loading);", grid);

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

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

        /// <summary>Clicks an element whose postback draws the step again, and waits until it has.</summary>
        private void Redrawn(IWebElement element)
        {
            element.Click();
            _wait.Until(b => { try { return !element.Enabled && false; } catch (StaleElementReferenceException) { return true; } });
        }

        /// <summary>The wizard's step by its link above the pop-up.</summary>
        private void Step(string title) =>
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup .wizard-steps a")).FirstOrDefault(a => a.Text == title)).Click();
    }
}
