using System;
using System.Data.SqlClient;
using System.Diagnostics;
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
    /// The rules' screen (Administration → Rules, 197_web_ui_rules.sql) in headless Chromium: its Add opens the rule wizard
    /// in the pop-up, whose criteria lists' edit links open their selectors in its place and return to it; Rules.exe
    /// then applies the rules made (by backup server; by backup clients and media server).
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class RuleWizardBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public RuleWizardBrowserTests(SiteFixture site)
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
        public void RuleAddedWithCriteriaAndZonesIsInItsGroupAndRulesPutsItsClientsInItsZone()
        {
            // Two backup servers with a client each, a zone type with two zones, a rule group.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), group = "Group " + tag, type = "Cantons " + tag;
            int product = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (@id, @name, @name)", new SqlParameter("@id", product), new SqlParameter("@name", "RuleWizard" + product));
            foreach (string server in new[] { "gva", "zrh" })
            {
                _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, @id)", new SqlParameter("@name", server + "01-" + tag), new SqlParameter("@id", product));
                _site.Server.Execute("INSERT INTO clients (server_id, product_id, clientfqname) SELECT server_id, @id, @client FROM servers WHERE serverfqname = @name",
                    new SqlParameter("@name", server + "01-" + tag), new SqlParameter("@id", product), new SqlParameter("@client", "web-" + server + "-" + tag));
            }
            foreach (string zoneType in new[] { "Areas " + tag, type })
                _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc, cardinality) VALUES (@type, 'rule wizard test', 0)", new SqlParameter("@type", zoneType));
            foreach (string zone in new[] { "Geneva", "Zurich" })
                _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT @zone, 'z', @fq, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                    new SqlParameter("@zone", zone + " " + tag), new SqlParameter("@fq", type + "\\" + zone + " " + tag), new SqlParameter("@type", type));
            // Two more clients of zrh01, and two media servers: web-zrh and db-gva wrote to ms-a, db-zrh to ms-b.
            foreach (string client in new[] { "db-zrh", "db-gva" })
                _site.Server.Execute("INSERT INTO clients (server_id, product_id, clientfqname) SELECT server_id, @id, @client FROM servers WHERE serverfqname = @name",
                    new SqlParameter("@name", client.Replace("db-", "") + "01-" + tag), new SqlParameter("@id", product), new SqlParameter("@client", client + "-" + tag));
            foreach (string media in new[] { "ms-a", "ms-b" })
                _site.Server.Execute("INSERT INTO mediaserver (mediaservername) VALUES (@media)", new SqlParameter("@media", media + "-" + tag));
            foreach (var (client, media) in new[] { ("web-zrh", "ms-a"), ("db-gva", "ms-a"), ("db-zrh", "ms-b") })
                _site.Server.Execute("INSERT INTO medialog (backup_id, client_id, mediaserver_id) SELECT 0, c.client_id, m.mediaserver_id FROM clients c, mediaserver m WHERE c.clientfqname = @client AND m.mediaservername = @media",
                    new SqlParameter("@client", client + "-" + tag), new SqlParameter("@media", media + "-" + tag));
            _site.Server.Execute("INSERT INTO zrulegroup (groupname, group_evaluationorder) VALUES (@group, 99)", new SqlParameter("@group", group));
            _site.Server.Execute("INSERT INTO zrule (group_id, evaluationorder, rulename) SELECT group_id, 1, @rule FROM zrulegroup WHERE groupname = @group",
                new SqlParameter("@rule", "Existing " + tag), new SqlParameter("@group", group));
            _existing = "Existing " + tag;

            SignIn();
            // The rules' screen is licensed (LicenseFeatureRules): without a licence key the menu doesn't hold it, so it is
            // opened by its action, as a toolbar button opens one (the tests hold no key).
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(
                "<Action Name=\"AdminRules\" Title=\"Rules\" Command=\"ShowView\" ViewName=\"AdminRules\" Group=\"\"><Params><Param Name=\"ReportGUID\" Value=\"7a5d658e-4bb4-462b-9ffa-f97882346b11\" /></Params></Action>"));

            // An unfinished wizard: a zone chosen, then the pop-up closed.
            Add();
            Type("txtRuleName", "Unfinished " + tag);
            Choose("Assign to Zone(s)", type, "Zurich " + tag);
            _browser.FindElement(By.CssSelector("#SelrifenPopup .close-popup")).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);

            // The rule: its name, group and search term typed, a backup server and a zone chosen through their selectors. Its
            // price lists hold Unassigned once, the database's (1), which it takes.
            Add();
            Assert.Equal("", InFrame(() => Box("txtRuleName").GetAttribute("value")));
            Assert.Equal(new[] { "1" }, InFrame(() => Box("ddlPriceList").FindElements(By.TagName("option")).Where(o => o.Text == "Unassigned").Select(o => o.GetAttribute("value")).ToArray()));
            Type("txtRuleName", "Geneva " + tag);
            InFrame(() => Option("ddlRuleGroupSelector", group));
            InFrame(() => Option("ddlRuleSearchScopeSelector", "Client Name"));
            Type("txtRuleSearchTerm", "web-*-" + tag);
            InFrame(() => { _wait.Until(b => b.FindElements(By.LinkText("Criteria")).FirstOrDefault()).Click(); return 0; });
            Choose("Backup Servers", null, "gva01-" + tag);
            Assert.Equal("Geneva " + tag, InFrame(() => Box("txtRuleName").GetAttribute("value")));
            Assert.Equal("web-*-" + tag, InFrame(() => Box("txtRuleSearchTerm").GetAttribute("value")));
            Choose("Assign to Zone(s)", type, "Geneva " + tag);
            Finish();
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Any(r => r.Text.Contains(group) && r.Text.Contains("Geneva " + tag)));
            Assert.Equal("Unassigned", _site.Server.Scalar("SELECT p.pricelistname FROM zrule r JOIN pricelist p ON p.pricelist_id = r.pricelist_id WHERE r.rulename = @rule",
                new SqlParameter("@rule", "Geneva " + tag)));

            // A rule of backup clients (two ticked) and a media server (its list those the clients wrote to), chosen in their selectors.
            Add();
            Type("txtRuleName", "Media " + tag);
            InFrame(() => Option("ddlRuleGroupSelector", group));
            InFrame(() => { _wait.Until(b => b.FindElements(By.LinkText("Criteria")).FirstOrDefault()).Click(); return 0; });
            Choose("Backup Clients", null, "*-zrh-" + tag, "web-zrh-" + tag, "db-zrh-" + tag);
            InFrame(() => { _wait.Until(b => b.FindElements(By.LinkText("Criteria")).FirstOrDefault()).Click(); return 0; });
            Choose("Media Servers", null, "ms-*-" + tag, "ms-a-" + tag);
            Choose("Assign to Zone(s)", type, "Zurich " + tag);
            Finish();
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Any(r => r.Text.Contains("Media " + tag)));

            // A second rule keeps none of the first's choices; under the first's name it isn't added, and leaves no criteria.
            int criteriaSets = Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrulecriteria"));
            Add();
            Assert.Equal("", InFrame(() => Box("txtRuleName").GetAttribute("value")));
            Type("txtRuleName", "Geneva " + tag);
            InFrame(() => Option("ddlRuleGroupSelector", group));
            Press("wibtnFinish");
            Type("txtRuleName", "Empty " + tag);
            Finish();
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Any(r => r.Text.Contains("Empty " + tag)));
            Assert.Equal(criteriaSets + 1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrulecriteria")));
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrule WHERE rulename = @rule", new SqlParameter("@rule", "Geneva " + tag))));

            // A rule's zones: how many, the first by name.
            string Zones(string rule) => _site.Server.Scalar("SELECT COUNT(*) FROM zrulezone rz JOIN zrule r ON r.rule_id = rz.rule_id WHERE r.rulename = @rule", new SqlParameter("@rule", rule)) + " " +
                _site.Server.Scalar("SELECT MIN(z.zonename) FROM zrulezone rz JOIN zrule r ON r.rule_id = rz.rule_id JOIN zones z ON z.zone_id = rz.zone_id WHERE r.rulename = @rule", new SqlParameter("@rule", rule));
            Assert.Equal("1 Geneva " + tag, Zones("Geneva " + tag));
            Assert.Equal("0 ", Zones("Empty " + tag));
            Assert.DoesNotContain("BackupServers", (string)_site.Server.Scalar("SELECT c.rulecriteria_xml FROM zrulecriteria c JOIN zrule r ON r.querycriteriaset_id = c.rulecriteria_id WHERE r.rulename = @rule",
                new SqlParameter("@rule", "Empty " + tag)));

            // Rules.exe -reapplyAll (run as README says, against the site's server, as its administrator) puts the client of
            // the server chosen, and only that one, in the first rule's zone; and of the clients chosen, the one that wrote to
            // the media server chosen in the second's.
            Assert.Contains("Launch Rules completed", RunRules(_site, "-reapplyAll -1"));
            string ZonesOf(string client) => _site.Server.Scalar("SELECT COUNT(*) FROM clientzones cz JOIN clients c ON c.client_id = cz.client_id WHERE c.clientfqname = @c", new SqlParameter("@c", client + "-" + tag)) + " " +
                _site.Server.Scalar("SELECT MIN(z.zonename) FROM clientzones cz JOIN clients c ON c.client_id = cz.client_id JOIN zones z ON z.zone_id = cz.zone_id WHERE c.clientfqname = @c", new SqlParameter("@c", client + "-" + tag));
            Assert.Equal("1 Geneva " + tag, ZonesOf("web-gva"));
            Assert.Equal("1 Zurich " + tag, ZonesOf("web-zrh"));
            Assert.Equal("0 ", ZonesOf("db-zrh"));
            Assert.Equal("0 ", ZonesOf("db-gva"));
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

        private string _existing;

        /// <summary>The rules' toolbar's Add, once the screen's grid shows the rules: the rule wizard in the pop-up.</summary>
        private void Add()
        {
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Any(r => r.Text.Contains(_existing)));
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=RuleAdd]")).FirstOrDefault(a => a.Displayed)).Click();
            InFrame(() => Box("txtRuleName"));
        }

        /// <summary>Runs in the pop-up's frame (once it shows), then back on the main page.</summary>
        private T InFrame<T>(Func<T> action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { return action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }

        private IWebElement Box(string id) => _wait.Until(b => b.FindElements(By.CssSelector("[id$=_" + id + "]")).FirstOrDefault());

        /// <summary>A list's option chosen (clicked).</summary>
        private IWebElement Option(string id, string text)
        {
            IWebElement option = Box(id).FindElements(By.TagName("option")).First(o => o.Text == text);
            option.Click();
            return option;
        }

        private void Type(string id, string text) => InFrame(() =>
        {
            IWebElement box = Box(id);
            box.Clear();
            box.SendKeys(text);
            return box;
        });

        /// <summary>A criteria list's Edit (by its title, or a zone type's): its selector in the pop-up, the item ticked, OK; then the rule wizard again.</summary>
        private void Choose(string title, string qualifier, string item) => Choose(title, qualifier, item, item);

        /// <summary>As above, the list filtered by filter and the items ticked.</summary>
        private void Choose(string title, string qualifier, string filter, params string[] items)
        {
            InFrame(() =>
            {
                _wait.Until(b => b.FindElements(By.XPath("//*[normalize-space(text())='" + title + "']/following::a[text()='Edit'][1]")).FirstOrDefault(a => a.Displayed)).Click();
                return 0;
            });
            // The selector's steps, one a zone type: the zone type's step.
            if (qualifier != null)
            {
                _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup .wizard-steps a")).FirstOrDefault(a => a.Text == qualifier)).Click();
                InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("[id$=_lblActiveStep]")).Any(l => l.Text == qualifier)));
            }
            InFrame(() =>
            {
                // The selector's step shown (its panel's class; the site has no style sheet to hide the others).
                _wait.Until(b => b.FindElements(By.CssSelector("div.Visible [id$=_FilterTextBox]")).FirstOrDefault()).SendKeys(filter);
                IWebElement filterButton = _wait.Until(b => b.FindElements(By.CssSelector("div.Visible [id$=_FilterButton]")).FirstOrDefault());
                filterButton.Click();
                // The list filtered: the step drawn again.
                _wait.Until(b => { try { return !filterButton.Enabled && false; } catch (StaleElementReferenceException) { return true; } });
                foreach (string item in items)
                    _wait.Until(b => b.FindElements(By.XPath("//div[@class='Visible']//label[text()='" + item + "']")).FirstOrDefault()).Click();
                return 0;
            });
            Press("wibtnFinish");
            InFrame(() => _wait.Until(b => items.All(item => b.FindElements(By.XPath("//*[contains(text(), '" + item + "')]")).Any()) && b.FindElements(By.CssSelector("[id$=_txtRuleName]")).Any()));
        }

        private void Press(string button) => _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=" + button + "]")).FirstOrDefault(e => e.Displayed)).Click();

        private void Finish()
        {
            Press("wibtnFinish");
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
        }

        /// <summary>
        /// Rules.exe with the arguments given, from a copy of 107's output whose account is the site's administrator (in
        /// zwebusers and the server's policy store), finding the site's server through WcfEndpointUri and the database
        /// through the registry.
        /// </summary>
        internal static string RunRules(SiteFixture site, string arguments)
        {
            string root = SiteFixture.RepositoryRoot();
            string folder = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N")), registry = Path.Combine(folder, "registry");
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(root, "107_Rules", "bin", "Release"))) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            string config = Path.Combine(folder, "Rules.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("user=\"SELRIFEN\\SelrifenService\" sid=\"S-1-5-21-3000-3000-3000-1000\"",
                "user=\"" + AppServerFixture.AdminName + "\" sid=\"" + AppServerFixture.AdminSid + "\""));
            string sql = Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen";
            string host = sql.Split(';')[0], database = sql.Split(';')[1];
            Key(registry, "software/dalneno/dcs/install", ("ServerName", host.Split(',')[0]), ("Instance", "," + host.Split(',')[1]), ("DatabaseName", database),
                ("DbAuthType", "1"), ("UserName", "sa"), ("UserPassword", global::Common.Crypto.AESEncryption.Encrypt("Selrifen-1", "ENCRYPTION_KEY_PLACEHOLDER")));
            Key(registry, "software/dalneno/dcs/options", new[] { ("DatabaseName", database) });
            object old = site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'WcfEndpointUri' AND hostnode_id IS NULL");
            site.Server.Execute(old == null ? "INSERT INTO zparams (paramname, paramvalue) VALUES ('WcfEndpointUri', @uri)" : "UPDATE zparams SET paramvalue = @uri WHERE paramname = 'WcfEndpointUri' AND hostnode_id IS NULL",
                new SqlParameter("@uri", site.Server.Address.ToString()));
            try
            {
                var start = new ProcessStartInfo("mono", "Rules.exe " + arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
                using (Process rules = Process.Start(start))
                {
                    var error = rules.StandardError.ReadToEndAsync();
                    string output = rules.StandardOutput.ReadToEnd() + error.Result;
                    Assert.True(rules.WaitForExit(120000) && rules.ExitCode == 0, output);
                    return output;
                }
            }
            finally
            {
                site.Server.Execute(old == null ? "DELETE FROM zparams WHERE paramname = 'WcfEndpointUri' AND hostnode_id IS NULL" : "UPDATE zparams SET paramvalue = @uri WHERE paramname = 'WcfEndpointUri' AND hostnode_id IS NULL",
                    new SqlParameter("@uri", old ?? DBNull.Value));
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A key of Mono's registry file store: values.xml in the key's folder.</summary>
        private static void Key(string registry, string key, params (string Name, string Value)[] values)
        {
            string folder = Path.Combine(registry, "LocalMachine", key);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "values.xml"), new System.Xml.Linq.XElement("values", values.Select(v =>
                new System.Xml.Linq.XElement("value", new System.Xml.Linq.XAttribute("name", v.Name), new System.Xml.Linq.XAttribute("type", "string"), v.Value))).ToString());
        }
    }
}
