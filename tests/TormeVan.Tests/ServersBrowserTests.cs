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
    /// The backup servers' and price lists' screens in a browser (headless Chromium), as a user works them:
    /// rows chosen in a screen's grid, its toolbar's dialogs and wizards.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class ServersBrowserTests : IDisposable
    {
        private const string BackupServersScreen = "<Action Name=\"OperationsBackupServers\" Title=\"Backup Servers\" Command=\"ShowView\" ViewName=\"OperationsBackupServers\" Group=\"\">" +
            "<Params><Param Name=\"ReportGUID\" Value=\"de6fb675-8b19-4143-bbe4-60d7ae7ea64c\" /></Params></Action>";
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public ServersBrowserTests(SiteFixture site)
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
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException));
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void ServersAddedInTheDialogAreEditedTogetherAndUpdated()
        {
            // A backup product whose plugin the data collection server (host node 1) holds.
            int productId = new Random().Next(100000, 1000000);
            string product = "BrowserBackup" + productId, first = "alpha." + productId, second = "beta." + productId;
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, @descriptor, @schema)",
                new SqlParameter("@id", productId), new SqlParameter("@name", product),
                new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                new SqlParameter("@schema", "<Properties><Property propid=\"port\" name=\"Port\" default=\"1556\"/></Properties>"));
            _site.Server.Execute("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", new SqlParameter("@id", productId));
            _site.Server.Execute("IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = 1) INSERT INTO zinstallations (hostnode_id, hostname, name, dusstatus, is_enabled) VALUES (1, 'dcs.example.test', 'dcs.example.test', 'master', 1)");
            SignIn();
            OpenAction(BackupServersScreen);

            // Add: the dialog takes the product and two names, then its wizard finishes the add; both are listed.
            ToolbarButton("AddServer").Click();
            _wait.Until(b => b.FindElements(By.CssSelector(".add-servers .backup-product option")).FirstOrDefault(o => o.Text == product)).Click();
            _wait.Until(b => b.FindElement(By.CssSelector(".add-servers [data-property=port] input")));
            _browser.FindElement(By.CssSelector(".add-servers .server-names")).SendKeys(first + "\n" + second);
            _browser.FindElement(By.CssSelector(".add-servers .save-servers")).Click();
            FinishWizard(new Dictionary<string, string>());
            _wait.Until(b => Row(first) != null && Row(second) != null);

            // Edit takes the chosen servers: disabled, and opening nothing, until one is ticked. Then both are edited at once,
            // chosen in the grid, a new port typed in once.
            Assert.NotNull(ToolbarButton("EditServer").GetDomAttribute("disabled"));
            ToolbarButton("EditServer").Click();
            Assert.False((bool)((IJavaScriptExecutor)_browser).ExecuteScript("return Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack();"));
            Row(first).FindElement(By.CssSelector("input.cbox")).Click();
            Assert.Null(ToolbarButton("EditServer").GetDomAttribute("disabled"));
            Row(second).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("EditServer").Click();
            FinishWizard(new Dictionary<string, string> { ["port"] = "1557" });
            Assert.Equal(2, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM servers WHERE product_id = @id AND pluginproperties LIKE '%\"1557\"%'",
                new SqlParameter("@id", productId))));

            // Run one's backup update: a request is queued for it.
            _wait.Until(b => Row(first) != null);
            Row(first).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("RunServerManualUpdates").Click();
            FinishWizard(new Dictionary<string, string>());
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrequests r JOIN servers s ON s.server_id = r.server_id WHERE s.serverfqname = @name",
                new SqlParameter("@name", first))));
        }

        [Fact]
        public void AddWizardsTestConnectionIsRefusedForAServerThatDoesNotAnswer()
        {
            // A VAST server (the CLI's VAST plugin) on a port nothing listens on, tested by host node 1's data collection
            // service (its stand-in, running the CLI's test connection).
            int productId = new Random().Next(100000, 1000000), port;
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string display = "VAST " + productId, name = "127.0.0.1:" + port;
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, 'VAST', @display, @descriptor, @schema)",
                new SqlParameter("@id", productId), new SqlParameter("@display", display),
                new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                new SqlParameter("@schema", "<Properties><Property propid=\"UserName\" name=\"User Name\"/><Property propid=\"Password\" name=\"Password\" password=\"yes\"/></Properties>"));
            _site.Server.Execute("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", new SqlParameter("@id", productId));
            _site.Server.Execute("IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = 1) INSERT INTO zinstallations (hostnode_id, hostname, name, dusstatus, is_enabled) VALUES (1, 'dcs.example.test', 'dcs.example.test', 'master', 1)");
            string root = SiteFixture.RepositoryRoot();
            string sql = Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen";
            var service = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
                "\"" + System.IO.Path.Combine(root, "stubs/DataCollectionService/bin/Release/DataCollectionService.exe") + "\" --cli \"" +
                System.IO.Path.Combine(root, "003_SelrifenDataCollectionCLI/bin/Release/Selrifen.DataCollection.CLI.exe") + "\" --database \"Data Source=" +
                sql.Split(';')[0] + ";Initial Catalog=" + sql.Split(';')[1] + ";User ID=sa;Password=Selrifen-1;Encrypt=False\" --hostnode 1")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                SignIn();
                OpenAction(BackupServersScreen);
                ToolbarButton("AddServer").Click();
                _wait.Until(b => b.FindElements(By.CssSelector(".add-servers .backup-product option")).FirstOrDefault(o => o.Text == display)).Click();
                _wait.Until(b => b.FindElement(By.CssSelector(".add-servers [data-property=UserName] input"))).SendKeys("admin");
                _browser.FindElement(By.CssSelector(".add-servers [data-property=Password] input")).SendKeys("Vast-Pass-1");
                _browser.FindElement(By.CssSelector(".add-servers .server-names")).SendKeys(name);
                _browser.FindElement(By.CssSelector(".add-servers .save-servers")).Click();

                // The add wizard's last step: its test connection, then the result in its grid.
                _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_wibtnFinish]")).Any());
                while (!_browser.FindElements(By.CssSelector("[id$=_lbTestConnection]")).Any())
                {
                    _browser.SwitchTo().DefaultContent();
                    _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnNext]")).Click();
                    _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
                    _wait.Until(b => b.FindElements(By.CssSelector("[id$=_wibtnFinish]")).Any());
                }
                _browser.FindElement(By.CssSelector("[id$=_lbTestConnection]")).Click();
                var row = _wait.Until(b => b.FindElements(By.CssSelector("#testConnectionTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains("Failed")));
                Assert.Contains(name, row.Text);
                Assert.Contains("Could not connect to backup server. Check network and credentials.", row.Text);
                _browser.SwitchTo().DefaultContent();
            }
            finally
            {
                service.StandardInput.Close();
                if (!service.WaitForExit(10000)) service.Kill();
            }
        }

        [Fact]
        public void PriceListIsAddedThenEdited()
        {
            string name = "Gold " + Guid.NewGuid().ToString("N").Substring(0, 8);
            SignIn();
            OpenAction("<Action Name=\"AdminPriceLists\" Title=\"Price Lists\" Command=\"ShowView\" ViewName=\"AdminPriceLists\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"61e2b070-7e42-4009-8bb3-755d46f00dfc\" /></Params></Action>");

            // Add: without a name its Finish shows the name's validator and saves nothing; named and charged per job, it is listed.
            int priceLists = Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM pricelist"));
            ToolbarButton("AddPrice").Click();
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_txtPriceName]")).Any());
            _browser.SwitchTo().DefaultContent();
            _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
            _browser.SwitchTo().Frame(_browser.FindElement(By.CssSelector("#SelrifenPopup iframe")));
            Assert.Equal("A price list needs a name.", _wait.Until(b => b.FindElements(By.CssSelector("[id$=_vPriceName]")).FirstOrDefault(v => v.Displayed && v.Text != ""))?.Text);
            _browser.SwitchTo().DefaultContent();
            Assert.Equal(priceLists, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM pricelist")));
            FinishWizard(new Dictionary<string, string> { ["txtPriceName"] = name, ["wceChargePerBackupJob"] = "2.5" });
            _wait.Until(b => Row(name) != null);
            Assert.Equal(2.5m, Convert.ToDecimal(_site.Server.Scalar("SELECT chargeperbackupjob FROM pricelist WHERE pricelistname = @name", new SqlParameter("@name", name))));

            // Edit it: chosen in the grid, renamed.
            Row(name).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("EditPrice").Click();
            FinishWizard(new Dictionary<string, string> { ["txtPriceName"] = name + " Plus" });
            _wait.Until(b => Row(name + " Plus") != null);
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM pricelist WHERE pricelistname LIKE @name", new SqlParameter("@name", name + "%"))));
            Assert.Equal(2.5m, Convert.ToDecimal(_site.Server.Scalar("SELECT chargeperbackupjob FROM pricelist WHERE pricelistname = @name", new SqlParameter("@name", name + " Plus"))));
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

        /// <summary>Opens a screen behind the licence by its action, as its menu link's toolbar button does (ToolbarButtonClick).</summary>
        private void OpenAction(string action) =>
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(action));

        private IWebElement ToolbarButton(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + action + "]")).FirstOrDefault(a => a.Displayed));

        /// <summary>The grid's row that holds a text.</summary>
        private IWebElement Row(string text) =>
            _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text));

        /// <summary>The wizard the pop-up shows: its step's boxes (by control ID) filled, then its Finish pressed (and it closes).</summary>
        private void FinishWizard(IDictionary<string, string> step)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_wibtnFinish]")).Any());
            foreach (var field in step)
            {
                IWebElement box = _wait.Until(b => b.FindElements(By.CssSelector("[id$=_" + field.Key + "]")).FirstOrDefault());
                box.Clear();
                box.SendKeys(field.Value);
            }
            _browser.SwitchTo().DefaultContent();
            _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
        }
    }
}
