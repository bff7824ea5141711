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
    /// The criteria controls of the reports 242_report_criteria_reports.sql gives them in headless Chromium, each report
    /// on its screen: its criterion set and Run, the grid (or chart) the value calls for, or the server's refusal of it.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class ReportCriteriaBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public ReportCriteriaBrowserTests(SiteFixture site)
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
        public void EachReportShowsWhatItsCriterionSays()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), report = Guid.NewGuid().ToString();
            int product = new Random().Next(100000, 1000000), master = product + 1, remote = product + 2;
            // Two report runs of a report, one for an alert, one an export; the product metrics of a backup product and of
            // the report; two data collectors (zz- names sort after others': the first listed is the one chosen at first)
            // with a backup server each; a zone for the chart.
            _site.Server.Execute("INSERT INTO zreportdata (start_time, end_time, user_sid, reportderivedtype_guid, action_type) VALUES (GETUTCDATE(), GETUTCDATE(), 'S-1-0', @report, 'NightlyAlertProcessor'); " +
                "INSERT INTO zreportdata (start_time, end_time, user_sid, reportderivedtype_guid, action_type) VALUES (GETUTCDATE(), GETUTCDATE(), 'S-1-0', @report, 'Export')", new SqlParameter("@report", report));
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (@id, @name, @name); " +
                "INSERT INTO pmbackupproductstatistics (rollupdate, product_id, servercount, clientcount, jobcount, bytecount) VALUES ('2024-03-01', @id, 1, 3, 12, 4096); " +
                "INSERT INTO pmreportdatarollup (rollupdate, reportderivedtype_guid, runcount, usercount) VALUES ('2024-03-01', @report, 5, 4)",
                new SqlParameter("@id", product), new SqlParameter("@name", "Metrics" + tag), new SqlParameter("@report", report));
            foreach (var (id, name, status) in new[] { (master, "zz-dcs-a-", "master"), (remote, "zz-dcs-b-", "enabled") })
                _site.Server.Execute("INSERT INTO zinstallations (hostnode_id, hostname, name, dusstatus, is_enabled) VALUES (@id, @name, @name, @status, 1); " +
                    "INSERT INTO servers (serverfqname, product_id, hostnode_id) VALUES (@server, @product, @id)",
                    new SqlParameter("@id", id), new SqlParameter("@name", name + tag), new SqlParameter("@status", status),
                    new SqlParameter("@server", name.Replace("dcs", "srv") + tag), new SqlParameter("@product", product));
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc, cardinality) VALUES (@type, 'chart', 0); " +
                "INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT @type, 'z', @type, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                new SqlParameter("@type", "Charted " + tag));
            try
            {
                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
                _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
                _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
                _browser.FindElement(By.Id("BtnLogin")).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());

                // Report Actions (its template's link): the runs by action type; AlertCalculation unticked, the export's left.
                OpenLink("6c8e0a2b-4d6f-4a8c-9e1b-3f5a7c9e1b24", "[id*=ReportActionTypeControl]");
                _wait.Until(b => Rows(report).Length == 2);
                Click(By.XPath("//label[text()='AlertCalculation']"));
                Assert.EndsWith("ManualExport", Run(report, 1).Single());

                // Performance Metrics: the backup products' jobs at first; the group Reports lists its metrics, Users chosen.
                OpenLink("7d9f1b3c-5e7a-4b9d-8f2c-4a6b8d0f2c35", "[id$=_MetricGroupName]");
                _wait.Until(b => Rows("Metrics" + tag).SingleOrDefault() == "2024-03-01 00:00:00 Metrics" + tag + " Jobs 12");
                Click(By.XPath("//select[contains(@id, '_MetricGroupName')]/option[text()='Reports']"));
                Assert.Equal(new[] { "Runs", "Users" }, _browser.FindElements(By.CssSelector("[id$=_MetricName] option")).Select(o => o.Text).ToArray());
                Click(By.XPath("//select[contains(@id, '_MetricName') and not(contains(@id, 'Group'))]/option[text()='Users']"));
                Assert.Equal("2024-03-01 00:00:00 " + report + " Users 4", Run(report, 1).Single());

                // Zones by Zone Type: its chart drawn as the chart type chosen (a line, then the bars again).
                OpenLink("c3a1e0b2-5d4f-4e7a-9b8c-2f6d1e0a7b93", "[id$=_CurrentChartType]");
                string bars = Chart();
                Click(By.XPath("//select[contains(@id, '_CurrentChartType')]/option[text()='Line2D']"));
                Assert.NotEqual(bars, Chart());
                Click(By.XPath("//select[contains(@id, '_CurrentChartType')]/option[text()='Bar3DStacked']"));
                Assert.Equal(bars, Chart());
                // Sized by the screen's size (the report's large chart area), not the 10x10 placeholder of a postback without it.
                Assert.Equal(((IJavaScriptExecutor)_browser).ExecuteScript("return Math.floor(screen.width / 1.125) + 'x' + Math.floor(screen.height / 1.25);"),
                    ((IJavaScriptExecutor)_browser).ExecuteScript("var chart = $('[id$=_ChartContainer] img')[0]; return chart.naturalWidth + 'x' + chart.naturalHeight;"));

                // The backup servers' screen (its action): the data collector chosen, its server only.
                OpenAction("<Action Name=\"OperationsBackupServers\" Title=\"Backup Servers\" Command=\"ShowView\" ViewName=\"OperationsBackupServers\" Group=\"\">" +
                    "<Params><Param Name=\"ReportGUID\" Value=\"de6fb675-8b19-4143-bbe4-60d7ae7ea64c\" /></Params></Action>", "[id$=_sourceList]");
                Click(By.XPath("//select[contains(@id, '_sourceList')]/option[text()='zz-dcs-b-" + tag + "']"));
                Assert.StartsWith("zz-srv-b-" + tag, Run(tag, 1).Single());

                // Run Queries (its action): the query typed, its rows.
                OpenAction("<Action Name=\"AdminSQLQueries\" Title=\"Run Queries\" Command=\"ShowView\" ViewName=\"AdminSQLQueries\" Group=\"\">" +
                    "<Params><Param Name=\"ReportGUID\" Value=\"4a0bdc3d-2519-4fdd-b3b8-fbbde01afeb5\" /></Params></Action>", "[id*=TextBoxCriteriaControl]");
                IWebElement query = _wait.Until(b => b.FindElement(By.CssSelector("[id*=TextBoxCriteriaControl][id$=_CriteriaControlValue]")));
                query.SendKeys("SELECT s.serverfqname, i.hostname FROM servers s JOIN zinstallations i ON i.hostnode_id = s.hostnode_id WHERE s.product_id = " + product + " ORDER BY s.serverfqname");
                Assert.Equal(new[] { "zz-srv-a-" + tag + " zz-dcs-a-" + tag, "zz-srv-b-" + tag + " zz-dcs-b-" + tag }, Run(tag, 2));

                // Backup Details (the Backup Jobs view, by its action): a date range that ends before it starts, the server's message.
                OpenAction("<Action Name=\"ReportBackupJobs\" Title=\"Backup Jobs\" Command=\"ShowView\" ViewName=\"ReportBackupJobs\" Group=\"\">" +
                    "<Params><Param Name=\"ReportGUID\" Value=\"900149b2-d52a-48b3-a648-9a7010109999\" /></Params></Action>", "[id$=_rbFromTo]");
                Click(By.XPath("//select[contains(@id, '_DateOptions')]/option[text()='From - to']"));
                Click(By.CssSelector("[id$=_rbFromTo]"));
                foreach (var (picker, day) in new[] { ("start", "2026-12-14"), ("end", "2026-12-10") })
                {
                    _browser.FindElement(By.CssSelector("[id$=_" + picker + "DatePicker]")).Clear();
                    _browser.FindElement(By.CssSelector("[id$=_" + picker + "DatePicker]")).SendKeys(day);
                }
                Click(By.CssSelector("[id$=_RunReportButton]"));
                _wait.Until(b => b.FindElement(By.CssSelector("[id$=_exceptionMessage]")).Text == "ERROR: Invalid date range. Please enter date range in yyyy-mm-dd format.");
                // The range corrected (the end after the start) and Run: the report runs (its grid drawn again), the message goes.
                _browser.FindElement(By.CssSelector("[id$=_endDatePicker]")).Clear();
                _browser.FindElement(By.CssSelector("[id$=_endDatePicker]")).SendKeys("2026-12-20");
                Run(tag, 0);
                _wait.Until(b => b.FindElement(By.CssSelector("[id$=_exceptionMessage]")).Text == "");
                // Its times ticked and typed (its date range maps no TimeEnable), Run, then Save: opened from its link and
                // the page loaded again, the range's times ticked and shown as saved.
                string name = "Mid-December " + tag;
                Click(By.CssSelector("[id$=_cbTimeEnable]"));
                foreach (var (field, text) in new[] { ("startHourEdit", "06:00:00"), ("endHourEdit", "18:00:00") })
                {
                    _browser.FindElement(By.CssSelector("[id$=_" + field + "]")).Clear();
                    _browser.FindElement(By.CssSelector("[id$=_" + field + "]")).SendKeys(text);
                }
                Run(tag, 0);
                _browser.FindElement(By.CssSelector("[id$=_SaveReportButton]")).Click();
                IWebElement box = _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenSaveReportDialog .report-name")).FirstOrDefault(e => e.Displayed));
                box.Clear();
                box.SendKeys(name);
                _browser.FindElement(By.CssSelector("#SelrifenSaveReportDialog .save-report")).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_ReportNameHolder]")).Any(e => e.Text == name || e.Text.EndsWith(" : " + name)));
                OpenLink(Convert.ToString(_site.Server.Scalar("SELECT savedreport_guid FROM zrfx_savedreport WHERE savedreport_name = @name", new SqlParameter("@name", name))), "[id$=_rbFromTo]");
                _browser.Navigate().Refresh();
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_startDatePicker]")).Any(e => e.GetAttribute("value") == "2026-12-14"));
                Assert.True(_browser.FindElement(By.CssSelector("[id$=_cbTimeEnable]")).Selected);
                Assert.Equal(new[] { "06:00:00", "18:00:00" }, new[] { "startHourEdit", "endHourEdit" }.Select(f => _browser.FindElement(By.CssSelector("[id$=_" + f + "]")).GetAttribute("value")));
            }
            finally
            {
                // The data collectors go again (the servers' screen chooses the first at first).
                _site.Server.Execute("DELETE FROM servers WHERE product_id = @id; DELETE FROM zinstallations WHERE hostnode_id IN (@master, @remote)",
                    new SqlParameter("@id", product), new SqlParameter("@master", master), new SqlParameter("@remote", remote));
            }
        }

        /// <summary>A report's screen from its link (its saved report's), once its criterion (css) shows.</summary>
        private void OpenLink(string savedReport, string criterion)
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx#&&TargetView=CustomReportViewAction&&Ticket=" + savedReport));
            _wait.Until(b => b.FindElements(By.CssSelector(criterion)).Any());
        }

        /// <summary>A screen opened by its action, as a toolbar button does, once its criterion (css) shows.</summary>
        private void OpenAction(string action, string criterion)
        {
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(action));
            _wait.Until(b => b.FindElements(By.CssSelector(criterion)).Any());
        }

        /// <summary>The grid's rows holding text.</summary>
        private string[] Rows(string text) =>
            _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text).Where(t => t.Contains(text)).ToArray();

        /// <summary>Run: the report read again with the criteria set; its rows holding text, once there are count.</summary>
        private string[] Run(string text, int count)
        {
            IWebElement grid = _wait.Until(b => b.FindElement(By.CssSelector("#MasterTable")));
            Click(By.CssSelector("[id$=_RunReportButton]"));
            _wait.Until(b => { try { return !grid.Displayed && false; } catch (StaleElementReferenceException) { return true; } });
            _wait.Until(b => Rows(text).Length == count);
            return Rows(text);
        }

        /// <summary>Run: the chart drawn again with the criteria set (its picture from GetChart, not the one shown meanwhile).</summary>
        private string Chart()
        {
            var script = (IJavaScriptExecutor)_browser;
            script.ExecuteScript("window.chartsDrawn = window.chartsDrawn || 0; $(document).off('ajaxComplete.test').on('ajaxComplete.test', function (e, x, settings) {" +
                " if (/GetChart$/.test(settings.url)) { window.chartsDrawn++; window.chartDrawn = $('<div>').html(x.responseJSON.d).find('img').attr('src'); } });");
            long drawn = (long)script.ExecuteScript("return window.chartsDrawn;");
            Click(By.CssSelector("[id$=_RunReportButton]"));
            _wait.Until(b => (long)script.ExecuteScript("return window.chartsDrawn;") > drawn);
            string chart = (string)script.ExecuteScript("return window.chartDrawn;");
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_ChartContainer] img")).Any(i => i.GetAttribute("src") == chart));
            return chart;
        }

        private void Click(By by) => _wait.Until(b => b.FindElements(by).FirstOrDefault()).Click();
    }
}
