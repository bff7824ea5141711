/*
 * Renders a dashboard to a PDF and an image by driving headless Chrome through Selenium against
 * the application's own web UI. ExtractPdfOfDashboardFromWebUI runs one export at a time, using a
 * static lock and flag. The worker method builds the base URL from the dashboard settings and the
 * registry, and creates a signed export token for the process identity. It then checks
 * ChromeDriver, opens the dashboard page, waits, clicks the export buttons and reads the base64
 * results from text boxes. Most failures come back in ExportResult instead of being thrown.
 */
using System;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using BLL.RegistryHelper;
using BLL.Monitoring;
using Entities;
using System.ServiceModel.Channels;
using Security;
using BLL.Group;
using System.Security.Principal;
using System.Threading.Tasks;
using Selrifen.Ticketing;
using BLL.Dashboard.ScheduleDashboard.ManageSetup;

namespace BLL.Dashboard.ExportDashboard
{
    public class ExportResult
    {
        /// <summary>
        /// Did we find something?
        /// </summary>
        public bool Success { get; set; } = true;
        /// <summary>
        /// PdfBase64 and ImageBase64 stay empty unless the page fills them. Success starts true, so
        /// each failing step must set it to false itself.
        /// </summary>
        public string PdfBase64 { get; set; } = string.Empty;
        public string ImageBase64 { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = string.Empty;
    }

    public class ExportDashboardBLL
    {
        /// <summary>
        /// Milliseconds passed to Thread.Sleep after the page is opened and before the PDF button
        /// is clicked.
        /// </summary>
        private const int delayToWaitForTheDataToLoad = 480000;
        /// <summary>
        /// Milliseconds waited after each button click before the matching text box is read.
        /// </summary>
        private const int delayWhenClickingOnTheButton = 20000;
        /// <summary>
        /// Read and written only inside the lock on _lock.
        /// </summary>
        private static bool _methodRunning = false;
        private static int _retryFrozenInSeconds = 10;

        private const int _maxRetry = 10;
        private static readonly object _lock = new object();

        private static string getWebUIHostnameWithProtocol()
        {
            RegistrySelrifenInstallationDTO registry = BLL.RegistryHelper.RegistryBLL.GetConfiguration();
            string host = "";
            Dashboard.Config.DashboardSettings settings = BLL.Dashboard.Config.ManageDashboardSettingsBLL.Read();
            if (!string.IsNullOrEmpty(settings.host))
            {
                host = settings.host;
                // A host containing "/" is taken as a full URL and only loses a trailing slash
                // below.
                if (host.IndexOf("/") == -1)
                {
                    if (host.IndexOf(":") == -1)
                    {
                        // Add port after host if not already set 
                        if (registry.HttpUiPort != "80")
                        {
                            host = host + ":" + registry.HttpUiPort;
                        }
                    }
                    host = registry.HttpRadio + "://" + host;
                }
            }
            else
            {
                host = "localhost";
                if (registry.HttpUiPort != "80")
                    host = host + ":" + registry.HttpUiPort;

                host = registry.HttpRadio + "://" + host;
            }

            // Removes one trailing slash, because callers append "/Default.aspx" directly.
            if (host.EndsWith("/"))
                host = host.Substring(0, host.Length - 1);

            return host;
        }

        /// <summary>
        /// To run a chrome session on the webapplication to grab the PDF
        /// </summary>
        /// <param name="idDashboard">Id of the dashboard to be read</param>
        /// <param name="idEmailBloc">In Schedule, we can create more than one email with a bloc.  This parameter is us to define it</param>
        /// <returns>The export result holding the PDF and the image as base64 strings</returns>
        public static async Task<ExportResult> ExtractPdfOfDashboardFromWebUI(int idDashboard, int? idEmailBloc)
        {
            ExportResult result = new ExportResult();

            int totalRetry = 0;
            lock (_lock)
            {
                while (_methodRunning && totalRetry++ < _maxRetry) { System.Threading.Tasks.Task.Delay(_retryFrozenInSeconds * 1000); }

                if (_methodRunning) throw new Exception("Could not generate the dashboard because another instance is running for a long time");

                // The flag is set before the call and cleared in finally, so an export that throws
                // does not block the next one.
                _methodRunning = true;
                try
                {
                    // Runs synchronously while holding the lock, so a second caller waits here
                    // until this export ends.
                    result = ExtractPdfOfDashboardFromWebUI_Execute(idDashboard, idEmailBloc);
                }
                finally
                {
                    _methodRunning = false;
                }
            }
            return result;
        }

        private static ExportResult ExtractPdfOfDashboardFromWebUI_Execute(int idDashboard, int? idEmailBloc)
        {
            ChromeOptions options = new ChromeOptions();
            string hostname = getWebUIHostnameWithProtocol();
            // A token failure returns before Chrome or ChromeDriver is touched.
            ExportResult result = new ExportResult();

            string token;

            try
            {
                token = CreateExportToken();
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Could not create dashboard export token: " + ex.Message;
                Common.Log.Error("ExtractPdfOfDashboardFromWebUI - " + result.ErrorMessage);
                return result;
            }
            options.AddArgument("--headless");
            // Chromium on Linux won't start its sandbox as root, the account the server runs as there.
            if (Environment.OSVersion.Platform == PlatformID.Unix && WindowsIdentity.GetCurrent().IsSystem)
                options.AddArgument("--no-sandbox");
            Common.Log.Info("ChromeDriver - Checking");
            // If the ChromeDriver check fails, the method returns before a browser is started.
            Entities.ResponseDefault responseChromeDriver = ManageChromeDriverBLL.EnsuresTheRightVersionOfChromeDrivers();
            if (!responseChromeDriver.Success)
            {
                result.Success = false;
                result.ErrorMessage = "Error while trying to get the PDF using Selenium: " + responseChromeDriver.Message;
                Common.Log.Info("ChromeDriver - Failed: " + result.ErrorMessage);
                return result;
            }
            else
            {
                Common.Log.Info("ChromeDriver - Succeed");
            }
            // Runs on every export, after the driver check and before Chrome is launched.
            UserBLL.EnsureLocalAccountIsAddedAsAdminUser();

            Common.Log.Info("ExtractPdfOfDashboardFromWebUI-Start");
            try
            {
                using (IWebDriver driver = new ChromeDriver(options))
                {
                    try
                    {
                        driver.Manage().Window.Size = new System.Drawing.Size(2560, 1205);
                        // The query string and the fragment after "#" both carry the dashboard id,
                        // the email bloc and the export flag. A null idEmailBloc becomes 0, and
                        // the token is URL-escaped.
                        var urlNavigate = string.Format("{0}/Default.aspx?exportToken={1}&{2}={3}&TargetView=NewDashboard&idDashboard={4}&idEmailBloc={5}&export=yes#&&TargetView=NewDashboard&idDashboard={6}&idEmailBloc={7}&export=yes",
                           hostname,
                           Uri.EscapeDataString(token),
                           Uri.EscapeDataString("dashboardPdfExport"),
                           Uri.EscapeDataString("1"),
                           idDashboard,
                           idEmailBloc.GetValueOrDefault(),
                           idDashboard,
                           idEmailBloc.GetValueOrDefault());
                        // The token is replaced with [REDACTED] before the URL goes to the log.
                        Common.Log.Info("ExtractPdfOfDashboardFromWebUI - urlNavigate = " + RedactExportTokenInUrlForLog(urlNavigate));

                        driver.Navigate().GoToUrl(urlNavigate);

                        Common.Log.Info("ExtractPdfOfDashboardFromWebUI - SourcePage = " + driver.PageSource.ToString());
                        // Blocks this thread for the full delay on each run, whether or not the
                        // data loads sooner.
                        System.Threading.Thread.Sleep(delayToWaitForTheDataToLoad);
                        // The PDF is read first and then the image. Each value comes from the
                        // value attribute of a text box after its button is clicked. A missing
                        // element throws into the catch below, so no partial success is reported.
                        driver.FindElement(By.Id("pdf_button")).Click();
                        System.Threading.Thread.Sleep(delayWhenClickingOnTheButton);
                        var pdfResult = driver.FindElement(By.Id("pdf_textbox"));
                        result.PdfBase64 = pdfResult.GetAttribute("value");

                        driver.FindElement(By.Id("image_button")).Click();
                        System.Threading.Thread.Sleep(delayWhenClickingOnTheButton);
                        var imageResult = driver.FindElement(By.Id("image_textbox"));
                        result.ImageBase64 = imageResult.GetAttribute("value");
                        Common.Log.Info("ExtractPdfOfDashboardFromWebUI - pdfbase64 = " + result.PdfBase64);

                        // Reached only after both values were read.
                        result.Success = true;
                    }
                    catch (Exception ex)
                    {
                        Common.Log.Error("ExtractPdfOfDashboardFromWebUI - Error while trying to get the PDF using selenium = " + ex.Message);
                        result.Success = false;
                        // Sets Success to false here, so the outer catch keeps this message
                        // instead of replacing it.
                        result.ErrorMessage = ex.Message;
                    }
                    finally
                    {
                        // Quit runs in finally, and the using block then disposes the driver.
                        driver.Quit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure to start or close Chrome ends here. The result is marked as failed
                // when no PDF was read and no earlier error was kept.
                if (result.Success && string.IsNullOrEmpty(result.PdfBase64))
                {
                    result.Success = false;
                    result.ErrorMessage = ex.Message;
                }
                // Stops ChromeDriver only when starting or closing the browser threw.
                ChromeDriverManagerBLL.KillChromeDriver();
                Common.Log.Error("Error while trying to execute the Chrome with ChromeDriver.exe");
            }


            Common.Log.Info("ExtractPdfOfDashboardFromWebUI-End");
            return result;
        }

        /// <summary>
        /// Example: "x?exportToken=abc&amp;id=1#t" becomes "x?exportToken=[REDACTED]&amp;id=1#t".
        /// The match ignores case, and only the first occurrence is redacted.
        /// </summary>
        private static string RedactExportTokenInUrlForLog(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }

            const string marker = "exportToken=";
            var index = url.IndexOf(marker, System.StringComparison.OrdinalIgnoreCase);
            // A URL with no token is returned unchanged.
            if (index < 0)
            {
                return url;
            }

            var valueStart = index + marker.Length;
            var valueEnd = url.Length;
            // The token value runs up to the first "&" or "#". When neither follows, it runs to
            // the end of the string.
            for (var i = valueStart; i < url.Length; i++)
            {
                if (url[i] == '&' || url[i] == '#')
                {
                    valueEnd = i;
                    break;
                }
            }

            return url.Substring(0, valueStart) + "[REDACTED]" + url.Substring(valueEnd);
        }

        /// <summary>
        /// Builds a token from the stored export secret and the identity of the running process. It
        /// throws on failure, and ExtractPdfOfDashboardFromWebUI_Execute turns that into a failed
        /// result.
        /// </summary>
        private static string CreateExportToken()
        {
            var secret = ConfigParamBLL.GetOrCreateDashboardExportTokenSecret();
            using (var identity = WindowsIdentity.GetCurrent())
            {
                // The system account (root under Mono, which has no SID for an account and names it by its Unix name) is
                // Windows' LocalSystem.
                var system = identity != null && identity.IsSystem ? new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null) : null;
                // When the process is the system account, the LocalSystem SID and its translated
                // account name are used. Otherwise the current user's SID and name are used.
                var sid = system != null ? system.Value : identity?.User?.Value;
                var userName = system != null ? system.Translate(typeof(NTAccount)).Value : identity?.Name;
                // If either value is blank, the method throws and no token is issued.
                if (string.IsNullOrWhiteSpace(sid) || string.IsNullOrWhiteSpace(userName))
                {
                    throw new Exception("Could not resolve current Windows identity for dashboard export token.");
                }

                return Common.Security.ExportDashboardTokenHelper.CreateToken(userName, sid, secret, 120);
            }
        }
    }
}
