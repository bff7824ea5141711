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
    /// Global Settings, tags and the dashboard's tiles in a browser (headless Chromium), as an administrator works them:
    /// the new design's settings (e-mail, reports), the Global Settings wizard's steps (the server's log level, e-mail, the
    /// web log, a data collector, the encryption key saved, SLA, database maintenance; a backup server then saved through its
    /// wizard keeps its properties and the key), the tag management view and the dashboard's Customize.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class SettingsBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public SettingsBrowserTests(SiteFixture site)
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
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException));
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void GlobalSettingsLogLevelTagsAndDashboardTiles()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The data: a saved report of the chart a dashboard offers for its tiles (194_web_ui_tags_tiles.sql).
            _site.Server.Execute("INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2)");
            _site.Server.Execute("INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml) " +
                "SELECT MAX(c.commandobject_id), d.reportderivedtype_id, @name, UUID(), '' FROM zcommandobject c, zrfx_reportderivedtype d " +
                "WHERE d.reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4' GROUP BY d.reportderivedtype_id", new SqlParameter("@name", "Zone chart " + tag));
            // A dashboard of the user's own, the default shown (the tile report types a dashboard offers are cached by dashboard).
            _site.Server.Execute("INSERT INTO zdashboardsettings (dashboardname, user_id_owner, type_dashboard) SELECT @name, user_id, 'NORMAL' FROM zwebusers WHERE sid = @sid",
                new SqlParameter("@name", "Tiles " + tag), new SqlParameter("@sid", AppServerFixture.AdminSid));
            _site.Server.Execute("DELETE FROM zdashboarddefault WHERE user_id = (SELECT user_id FROM zwebusers WHERE sid = @sid)", new SqlParameter("@sid", AppServerFixture.AdminSid));
            _site.Server.Execute("INSERT INTO zdashboarddefault (dashboardsettings_id, user_id) SELECT d.dashboardsettings_id, u.user_id FROM zdashboardsettings d JOIN zwebusers u ON u.sid = @sid WHERE d.dashboardname = @name",
                new SqlParameter("@name", "Tiles " + tag), new SqlParameter("@sid", AppServerFixture.AdminSid));
            // Switches (the dashboard of customized tiles, the configurable key below) are set through the server, which caches its settings.
            string vueDashboard = Param("DashboardNewVue");
            _site.Server.AsAdmin(c => c.UpdateConfigParam("DashboardNewVue", "TRUE", false));
            string level = _site.Server.AsAdmin(c => c.GetAppServerLogLevel());
            // A data collector (not host node 1, which other tests' servers take) with its concurrency per command type, as the
            // installer adds them, and the encryption key made configurable (the security step's key shows only then).
            string collector = "dcs-" + tag;
            int hostNode = new Random().Next(1000, 1000000);
            _site.Server.Execute("INSERT INTO zinstallations (hostnode_id, hostname, dusstatus) VALUES (@id, @name, 'enabled')",
                new SqlParameter("@id", hostNode), new SqlParameter("@name", collector));
            _site.Server.Execute("INSERT INTO zcommandhostconcurrency (hostnode_id, commandtype_id, concurrent_requests) SELECT @id, commandtype_id, 1 FROM zcommandtypes",
                new SqlParameter("@id", hostNode));
            _site.Server.Execute("INSERT INTO zparams (paramname, paramvalue, hostnode_id) SELECT 'SnapshotDirectory', @dir, hostnode_id FROM zinstallations WHERE hostname = @name",
                new SqlParameter("@name", collector), new SqlParameter("@dir", "/snap/" + tag));
            // A backup server of that collector with secrets (password properties) the key encrypts, stored, as before a key
            // is set, with the default key.
            string server = "keyed-" + tag;
            string[] secrets = { "Password", "ApiKey", "ClientSecret", "Token" };
            int product = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, @descriptor, @schema)",
                new SqlParameter("@id", product), new SqlParameter("@name", "Keyed" + product), new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                new SqlParameter("@schema", "<Properties><Property propid=\"port\" name=\"Port\"/>" + string.Concat(secrets.Select(p => "<Property propid=\"" + p + "\" name=\"" + p + "\" password=\"yes\"/>")) + "</Properties>"));
            _site.Server.Execute("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (@node, @id)", new SqlParameter("@node", hostNode), new SqlParameter("@id", product));
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id, pluginproperties, hostnode_id) VALUES (@name, @id, @properties, @node)",
                new SqlParameter("@name", server), new SqlParameter("@id", product), new SqlParameter("@node", hostNode), new SqlParameter("@properties",
                    "<PluginProperties><Property propid=\"port\" value=\"1556\"/>" + string.Concat(secrets.Select(p => "<Property propid=\"" + p + "\" value=\"" +
                    global::Common.Crypto.AESEncryption.Encrypt(p + "-" + tag, "unknown", false) + "\"/>")) + "</PluginProperties>"));
            string keyConfigurable = Param("ConfigurableEncryptionKey");
            _site.Server.AsAdmin(c => c.UpdateConfigParam("ConfigurableEncryptionKey", "TRUE", false));
            // Days above the maintenance step's default (365): the default typed again is no change, and nothing is saved.
            int days = new Random().Next(366, 900), lastKey = Convert.ToInt32(_site.Server.Scalar("SELECT COALESCE(MAX(encryptionkey_id), 0) FROM encryptionkey_version"));
            List<(string Table, int Id, string Value)> kept = null;
            try
            {
                SignIn();

                // Global Settings from the menu: the e-mail and report settings; a change to each is saved.
                _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).FirstOrDefault(a => a.Text == "Global Settings")).Click();
                IWebElement sender = _wait.Until(b => b.FindElement(By.CssSelector(".email-settings [name=SenderName]")));
                Assert.Equal(Param("EmailServer") ?? "", _browser.FindElement(By.CssSelector(".email-settings [name=Server]")).GetAttribute("value"));
                sender.Clear();
                sender.SendKeys("Backups " + tag);
                _browser.FindElement(By.CssSelector(".save-email")).Click();
                _wait.Until(b => Param("EmailFromName") == "Backups " + tag);
                Choose(_browser.FindElement(By.CssSelector(".report-settings [name=DateFormat]")), "DD/MM");
                _browser.FindElement(By.CssSelector(".save-report")).Click();
                _wait.Until(b => Param("DateFormat") == "dd/MM");

                // Tags (licensed, so off the menu: opened by its action, as a toolbar button does): a tag typed in is listed
                // and stored; ticked and deleted, it is gone.
                OpenAction("<Action Name=\"AdminTags\" Title=\"Tags\" Command=\"ShowView\" ViewName=\"TagAdmin\" Group=\"\" />");
                _wait.Until(b => b.FindElement(By.CssSelector(".tag-admin .tag-key"))).SendKeys("Owner " + tag);
                _browser.FindElement(By.CssSelector(".tag-admin .add-tag")).Click();
                _wait.Until(b => b.FindElement(By.CssSelector(".tag-admin [data-tag='Owner " + tag + "'] input"))).Click();
                Assert.Equal(1, Tags(tag));
                _browser.FindElement(By.CssSelector(".tag-admin .delete-tags")).Click();
                _wait.Until(b => !b.FindElements(By.CssSelector(".tag-admin [data-tag='Owner " + tag + "']")).Any());
                Assert.Equal(0, Tags(tag));

                // The dashboard (licensed: opened by its action): Customize adds the saved report as a tile, which the
                // dashboard then shows; customized again, the tile removed, it shows none.
                OpenAction(SiteWindow.DashboardAction);
                _wait.Until(b => b.FindElement(By.CssSelector(".selrifen-dashboard .customize-dashboard"))).Click();
                Choose(_wait.Until(b => b.FindElement(By.CssSelector(".dashboard-customization .tile-report"))), "Zone chart " + tag);
                _browser.FindElement(By.CssSelector(".dashboard-customization .add-tile")).Click();
                _browser.FindElement(By.CssSelector(".dashboard-customization .save-dashboard")).Click();
                _wait.Until(b => b.FindElements(By.CssSelector(".selrifen-dashboard .tile h3")).Any(h => h.Text == "Zone chart " + tag));
                _wait.Until(b => Tiles(tag) == 1);
                _wait.Until(b => b.FindElement(By.CssSelector(".selrifen-dashboard .customize-dashboard"))).Click();
                _wait.Until(b => b.FindElement(By.CssSelector(".dashboard-customization [data-tile-name='Zone chart " + tag + "'] .remove-tile"))).Click();
                _browser.FindElement(By.CssSelector(".dashboard-customization .save-dashboard")).Click();
                _wait.Until(b => Tiles(tag) == 0);
                // Customize shows once the dashboard is read again.
                _wait.Until(b => b.FindElements(By.CssSelector(".selrifen-dashboard .customize-dashboard")).Any());
                Assert.DoesNotContain(_browser.FindElements(By.CssSelector(".selrifen-dashboard .tile h3")), h => h.Text == "Zone chart " + tag);

                // Global Settings again from the menu: its toolbar's Edit opens the wizard, whose SQL step shows the server's log
                // level among its levels and the password masked, and each other step what it reads; Finish saves each change:
                // the level chosen in the server's AppServerLogger.config, the web log in the site's WebUILogger.config, the
                // others in the database.
                _browser.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).First(a => a.Text == "Global Settings").Click();
                _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=EditGeneralSettings]")).FirstOrDefault(a => a.Displayed)).Click();
                _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
                IWebElement levels = _wait.Until(b => b.FindElement(By.CssSelector("[id$=_ddlLogLevel]")));
                Assert.Equal(level, levels.GetAttribute("value"));
                Assert.Equal("password", _browser.FindElement(By.CssSelector("[id$=_txtSQLPassword]")).GetAttribute("type"));
                string other = level == "DEBUG" ? "WARN" : "DEBUG";
                Choose(levels, other);

                // The E-mail step shows the sender saved above; its report link changed is saved at Finish.
                Step("E-mail");
                Assert.Equal("Backups " + tag, _browser.FindElement(By.CssSelector("[id$=_step_1] [id$=_txtSenderName]")).GetAttribute("value"));
                Type(_browser.FindElement(By.CssSelector("[id$=_step_1] [id$=_txtReportURL]")), "http://reports-" + tag + "/");

                Step("Web");
                IWebElement webLog = _browser.FindElement(By.CssSelector("[id$=_step_2] [id$=_txtLogPath]"));
                string shownLog = webLog.GetAttribute("value"), site = shownLog.Substring(0, shownLog.Length - "App_Data/Logs/WebUI.log".Length);
                Assert.Equal(System.IO.Path.Combine(site, "App_Data/Logs/WebUI.log"), shownLog);
                Type(webLog, site + "App_Data/Logs/WebUI-" + tag + ".log");

                Step("Data Collectors");
                Choose(_browser.FindElement(By.CssSelector("[id$=_ddlDataCollectors]")), collector);
                _wait.Until(b => b.FindElement(By.CssSelector("[id$=_lblHostName]")).Text.StartsWith(collector));
                IWebElement snapshots = _browser.FindElement(By.CssSelector("[id$=_txtCacheLocation]"));
                Assert.Equal("/snap/" + tag, snapshots.GetAttribute("value"));
                Type(snapshots, "/snapshots/" + tag);

                // A key whose confirmation differs keeps the wizard on the step, which says so; cleared, the step passes.
                Step("Security");
                Type(_browser.FindElement(By.CssSelector("[id$=_txtEncryptionKey]")), "Key-" + tag);
                Type(_browser.FindElement(By.CssSelector("[id$=_txtConfirmEncryptionKey]")), "Other-" + tag);
                _browser.SwitchTo().DefaultContent();
                _browser.FindElements(By.CssSelector("#SelrifenPopup .wizard-steps a")).First(a => a.Text == "SLA").Click();
                _browser.SwitchTo().Frame(_browser.FindElement(By.CssSelector("#SelrifenPopup iframe")));
                Assert.Equal("Encrption key does not match confirm encryption key.",
                    _wait.Until(b => b.FindElements(By.CssSelector("[id$=_lblEncryptionKeyError]")).FirstOrDefault(e => e.Text != ""))?.Text);
                // The same key in both: leaving the step saves it through the server, which writes it to the registry of each
                // installed host (this machine alone, the others disabled: its registry the test server's own store) and
                // re-encrypts the stored secrets with it (both put back after).
                Type(_browser.FindElement(By.CssSelector("[id$=_txtEncryptionKey]")), "Key-" + tag);
                Type(_browser.FindElement(By.CssSelector("[id$=_txtConfirmEncryptionKey]")), "Key-" + tag);
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_site.Server.RegistryRoot, "LocalMachine", "software", "dalneno"));
                kept = Kept();
                _site.Server.Execute("UPDATE zinstallations SET dusstatus = 'disabled'");
                _site.Server.Execute("UPDATE zapplicationservers SET dusstatus = 'disabled'");
                _site.Server.Execute("INSERT INTO zapplicationservers (hostname, dusstatus) VALUES (@host, 'key-host')", new SqlParameter("@host", global::Common.Utils.GetFullyQualifiedLocalhostName()));

                Step("SLA");
                Assert.Equal("Key-" + tag, _site.Server.AsAdmin(c => c.GetEncryptionKey("911rem")));
                IWebElement daysBack = _browser.FindElement(By.CssSelector("[id$=_txtMaxDays]"));
                Assert.Equal(Param("SlaMaxDaysBack") ?? "31", daysBack.GetAttribute("value"));
                Type(daysBack, days.ToString());

                Step("Database Maintenance");
                IWebElement backupDays = _browser.FindElement(By.CssSelector("[id$=_BackupDataEditor_tbData]"));
                Assert.Equal(Param("DailyLogRetentionDays") ?? "365", backupDays.GetAttribute("value"));
                Type(backupDays, days.ToString());
                _browser.SwitchTo().DefaultContent();
                _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
                // Finish reads the session's configuration again, so the window is opened again (the master page's
                // ForceRedirect) and the pop-up goes with the page it was in.
                _wait.Until(b => !b.FindElements(By.Id("SelrifenPopup")).Any(p => p.Displayed));
                _wait.Until(b => other == _site.Server.AsAdmin(c => c.GetAppServerLogLevel()));
                Assert.Contains("value=\"" + site + "App_Data/Logs/WebUI-" + tag + ".log\"", System.IO.File.ReadAllText(site + "WebUILogger.config"));
                Assert.Equal("/snapshots/" + tag, _site.Server.Scalar("SELECT p.paramvalue FROM zparams p JOIN zinstallations i ON i.hostnode_id = p.hostnode_id " +
                    "WHERE i.hostname = @name AND p.paramname = 'SnapshotDirectory'", new SqlParameter("@name", collector)));
                Assert.Equal("http://reports-" + tag + "/", Param("EmailReportURL"));
                Assert.Equal(days.ToString(), Param("SlaMaxDaysBack"));
                Assert.Equal(days.ToString(), Param("DailyLogRetentionDays"));

                // The key kept: the server, edited in its wizard from the Backup Servers screen (its collector listed again, chosen,
                // Run), a new port typed in, keeps its properties, its secrets read and written again with the key, one after
                // another; the key reads back.
                _site.Server.Execute("UPDATE zinstallations SET dusstatus = 'enabled' WHERE hostnode_id = @id", new SqlParameter("@id", hostNode));
                OpenAction("<Action Name=\"OperationsBackupServers\" Title=\"Backup Servers\" Command=\"ShowView\" ViewName=\"OperationsBackupServers\" Group=\"\">" +
                    "<Params><Param Name=\"ReportGUID\" Value=\"de6fb675-8b19-4143-bbe4-60d7ae7ea64c\" /></Params></Action>");
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_sourceList] option[value='" + hostNode + "']")).FirstOrDefault()).Click();
                IWebElement grid = _wait.Until(b => b.FindElement(By.CssSelector("#MasterTable")));
                _browser.FindElement(By.CssSelector("[id$=_RunReportButton]")).Click();
                _wait.Until(b => { try { return !grid.Displayed && false; } catch (StaleElementReferenceException) { return true; } });
                _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(server))).FindElement(By.CssSelector("input.cbox")).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=EditServer]")).FirstOrDefault(a => a.Displayed)).Click();
                _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
                Type(_wait.Until(b => b.FindElement(By.CssSelector("[id$=_port]"))), "1557");
                _browser.SwitchTo().DefaultContent();
                _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
                _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
                var properties = System.Xml.Linq.XElement.Parse((string)_site.Server.Scalar("SELECT pluginproperties FROM servers WHERE serverfqname = @name", new SqlParameter("@name", server)));
                Assert.Equal("1557", properties.Elements("Property").Single(p => (string)p.Attribute("propid") == "port").Attribute("value").Value);
                foreach (string secret in secrets)
                    Assert.Equal(secret + "-" + tag, global::Common.Crypto.AESEncryption.Decrypt(properties.Elements("Property").Single(p => (string)p.Attribute("propid") == secret).Attribute("value").Value, "Key-" + tag, false));
                Assert.Equal("Key-" + tag, _site.Server.AsAdmin(c => c.GetEncryptionKey("911rem")));
            }
            finally
            {
                if (kept != null)
                {
                    foreach (var (table, id, value) in kept)
                        _site.Server.Execute("UPDATE " + table + " SET " + KeptColumns[table] + " = @id", new SqlParameter("@value", (object)value ?? DBNull.Value), new SqlParameter("@id", id));
                    _site.Server.Execute("DELETE FROM encryptionkey_version WHERE encryptionkey_id > @id", new SqlParameter("@id", lastKey));
                    _site.Server.Execute("DELETE FROM zapplicationservers WHERE dusstatus = 'key-host'");
                }
                _site.Server.AsAdmin(c => c.UpdateConfigParam("ConfigurableEncryptionKey", keyConfigurable ?? "", false));
                _site.Server.AsAdmin(c => c.UpdateConfigParam("DashboardNewVue", vueDashboard ?? "", false));
                _site.Server.AsAdmin(c => c.SetAppServerLogLevel(level));
            }
        }

        /// <summary>
        /// Each stored secret a key change re-encrypts (as Tools.Tests' TalbeLixTests reads them) and each installed host's
        /// status, by its table's key.
        /// </summary>
        private List<(string Table, int Id, string Value)> Kept() =>
            _site.Server.Rows("SELECT 'socks_proxy_servers', socks_proxy_server_id, password FROM socks_proxy_servers UNION ALL " +
                "SELECT 'servers', server_id, pluginproperties FROM servers UNION ALL SELECT 'zticket_instance_api_connection', snow_instance_api_connection_id, password FROM zticket_instance_api_connection UNION ALL " +
                "SELECT 'zparams', zparam_id, paramvalue FROM zparams WHERE paramvalue LIKE 'AES%' UNION ALL SELECT 'zuser', user_id, password FROM zuser UNION ALL " +
                "SELECT 'license_metering', license_metering_id, license_key FROM license_metering UNION ALL SELECT 'zinstallations', hostnode_id, dusstatus FROM zinstallations UNION ALL " +
                "SELECT 'zapplicationservers', applicationserver_id, dusstatus FROM zapplicationservers")
            .Select(r => ((string)r[0], Convert.ToInt32(r[1]), r[2] as string)).ToList();

        private static readonly Dictionary<string, string> KeptColumns = new Dictionary<string, string>
        {
            ["socks_proxy_servers"] = "password = @value WHERE socks_proxy_server_id", ["servers"] = "pluginproperties = @value WHERE server_id",
            ["zticket_instance_api_connection"] = "password = @value WHERE snow_instance_api_connection_id", ["zparams"] = "paramvalue = @value WHERE zparam_id",
            ["zuser"] = "password = @value WHERE user_id", ["license_metering"] = "license_key = @value WHERE license_metering_id",
            ["zinstallations"] = "dusstatus = @value WHERE hostnode_id", ["zapplicationservers"] = "dusstatus = @value WHERE applicationserver_id",
        };

        private string Param(string name) =>
            (string)_site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = @name AND hostnode_id IS NULL", new SqlParameter("@name", name));

        private int Tags(string tag) =>
            Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM tag WHERE tag_key = @key", new SqlParameter("@key", "Owner " + tag)));

        /// <summary>The dashboards' tiles of the test's saved report.</summary>
        private int Tiles(string tag) =>
            Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zdashboardsettingsreport t JOIN zrfx_savedreport r ON r.savedreport_id = t.savedreport_id WHERE r.savedreport_name = @name",
                new SqlParameter("@name", "Zone chart " + tag)));

        /// <summary>In the wizard's frame: the wizard's step by its link above the pop-up, then back in the frame once it shows.</summary>
        private void Step(string title)
        {
            _browser.SwitchTo().DefaultContent();
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup .wizard-steps a")).FirstOrDefault(a => a.Text == title)).Click();
            _browser.SwitchTo().Frame(_browser.FindElement(By.CssSelector("#SelrifenPopup iframe")));
            _wait.Until(b => b.FindElement(By.CssSelector("[id$=_lblActiveStep]")).Text == title);
        }

        /// <summary>A box's text replaced by what is typed.</summary>
        private static void Type(IWebElement box, string text)
        {
            box.Clear();
            box.SendKeys(text);
        }

        /// <summary>A list's choice by its text, clicked as a user picks it.</summary>
        private static void Choose(IWebElement list, string text)
        {
            list.Click();
            list.FindElements(By.TagName("option")).First(o => o.Text == text).Click();
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
        }

        /// <summary>Opens an action on the main page as the client script's toolbar buttons do (ToolbarButtonClick), once the page's postback ended.</summary>
        private void OpenAction(string action) => _wait.Until(b => (bool)((IJavaScriptExecutor)b).ExecuteScript(
            "if (typeof ToolbarButtonClick != 'function' || Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack()) return false; " +
            "ToolbarButtonClick('', '', arguments[0], null, 'False', 'False'); return true;", Uri.EscapeDataString(action)));
    }
}
