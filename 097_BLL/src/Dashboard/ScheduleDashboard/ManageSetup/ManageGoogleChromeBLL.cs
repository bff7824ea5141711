/*
 * Keeps the chromedriver.exe beside the running assembly matched to the Google Chrome installed on
 * the machine. Chrome's path and version come from the Windows registry, with the executable's
 * file version as a fallback. The major version is matched against a JSON catalogue of builds
 * downloaded over HTTP. The matching win64 driver zip is then downloaded into a __Temp folder,
 * unzipped and copied next to the assembly. EnsuresTheRightVersionOfChromeDrivers runs these steps
 * in a fixed order: Chrome check, connectivity check, catalogue lookup, killing running drivers,
 * then download, unzip and copy. The small classes at the top give the catalogue's shape for
 * Newtonsoft deserialization.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Dashboard.ScheduleDashboard.ManageSetup
{
    /// <summary>
    /// One browser download entry from the catalogue: the platform name and its URL.
    /// </summary>
    public class Chrome
    {
        public string platform { get; set; }
        public string url { get; set; }
    }

    public class Chromedriver
    {
        public string platform { get; set; }
        public string url { get; set; }
    }

    public class Downloads
    {
        public List<Chrome> chrome { get; set; }
        public List<Chromedriver> chromedriver { get; set; }
    }

    /// <summary>
    /// Root of the deserialized catalogue. FindChromeDriverForCurrentChromeInstallation searches
    /// versions in list order.
    /// </summary>
    public class ChromeDriverVersionDb
    {
        public DateTime timestamp { get; set; }
        public List<Version> versions { get; set; }
    }

    /// <summary>
    /// Inside this namespace the name Version resolves to this class and not to System.Version,
    /// because types of the enclosing namespace take precedence over those imported by using.
    /// </summary>
    public class Version
    {
        public string version { get; set; }
        public string revision { get; set; }
        public Downloads downloads { get; set; }
    }

    public class ChromeDriverVersionDbBLL
    {
        public const string UrlJsonWithVersion = "https://googlechromelabs.github.io/chrome-for-testing/known-good-versions-with-downloads.json";

        /// <summary>
        /// A failed download makes GetJsonFromUrl return null, and JsonConvert.DeserializeObject
        /// throws on a null string, so failures surface here as an exception.
        /// </summary>
        public static ChromeDriverVersionDb GetVersionDB()
        {
            string json = GetJsonFromUrl(UrlJsonWithVersion);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ChromeDriverVersionDb>(json);
        }

        /// <summary>
        /// Matches on the major version only, by string prefix, and takes the last match in
        /// catalogue order. For example, an installed 120.0.6099.109 gives "120", and the last
        /// entry whose version starts with "120" is returned. Returns null when no entry matches.
        /// </summary>
        public static Version FindChromeDriverForCurrentChromeInstallation()
        {
            string chromeVersion = ManageGoogleChromeBLL.GetGoogleChromeVersion();
            // Split always yields at least one element, so index 0 exists even when the version is
            // the "Not found" sentinel.
            string chromeVersionMajor = chromeVersion.Split('.')[0];

            ChromeDriverVersionDb versionDb = GetVersionDB();

            Version foundVersion = versionDb.versions
                                .LastOrDefault(x => x.version.StartsWith(chromeVersionMajor));

            return foundVersion;
        }

        /// <summary>
        /// Returns null instead of throwing when the download fails; the error is only written to
        /// the console.
        /// </summary>
        private static string GetJsonFromUrl(string urlJsonWithVersion)
        {
            string json = null;

            try
            {
                using (var client = new System.Net.WebClient())
                {
                    json = client.DownloadString(urlJsonWithVersion);
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }

            return json;
        }

    }




    public class ManageGoogleChromeBLL
    {
        public static bool IsGoogleChromeInstalledOnTheServer()
        {
            return !string.IsNullOrEmpty(GetChromePath());
        }

        /// <summary>
        /// Checks the machine-wide App Paths entry first and the per-user one second. Returns null
        /// or empty when neither key has a default value.
        /// </summary>
        static string GetChromePath()
        {
            string chromePath = null;

            chromePath = GetPathFromRegistry(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe");
            if (!string.IsNullOrEmpty(chromePath))
            {
                return chromePath;
            }

            chromePath = GetPathFromRegistry(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe");
         
            return chromePath;
        }

        private static string GetPathFromRegistry(string registryPath)
        {
            // An empty value name reads the key's default value. Registry.GetValue returns the
            // given null default when the value is missing and null when the key is missing.
            object pathValue = Registry.GetValue(registryPath, "", null);

            if (pathValue != null)
            {
                // A default value that is not a string becomes null through the as cast.
                return pathValue as string;
            }

            return null;
        }

        /// <summary>
        /// Reads the version value under the current user's BLBeacon key. If that is missing, it
        /// uses the file version of the executable found by GetChromePath. The literal "Not found"
        /// is the failure result returned when both lookups fail or an exception occurs.
        /// </summary>
        public static string GetGoogleChromeVersion()
        {
            string version = "Not found";

            try
            {
                using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Google\Chrome\BLBeacon"))
                {
                    if (registryKey != null)
                    {
                        object versionValue = registryKey.GetValue("version");
                        if (versionValue != null)
                        {
                            version = versionValue.ToString();
                        }
                    }
                }

                if (version == "Not found")
                {
                    string chromePath = GetChromePath();
                    if (!string.IsNullOrEmpty(chromePath))
                    {
                        // The ?? keeps the sentinel when the executable has no version resource.
                        version = System.Diagnostics.FileVersionInfo.GetVersionInfo(chromePath).FileVersion ?? version;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }

            return version;
        }
    }

    /// <summary>
    /// Builds all paths by concatenating onto the executing assembly's directory, which
    /// GetCurrentDirectory always returns with a trailing backslash.
    /// </summary>
    public class ManageChromeDriverBLL
    {
        /// <summary>
        /// Asks the OS only for processes named chromedriver. A failure for one process is logged
        /// to the console and skipped.
        /// </summary>
        static void KillCurrentChromeDriver()
        {
            System.Diagnostics.Process[] possibleChromereDriverProcesses = System.Diagnostics.Process.GetProcessesByName("chromedriver");

            foreach (var process in possibleChromereDriverProcesses)
            {
                try
                {
                    process.Kill(); 
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine($"Error killing process: {ex.Message}");
                }
            }
        }
        static string GetCurrentDirectory()
        {
            string assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;

            string fullPath = System.IO.Path.GetDirectoryName(assemblyLocation);

            // The trailing backslash lets callers append names directly. For example, C:\app\bin
            // becomes C:\app\bin\, and GetChromeDriverPath then gives C:\app\bin\chromedriver.exe.
            if (!fullPath.EndsWith("\\"))
            {
                fullPath += "\\";
            }
            return fullPath;
        }
        static string GetChromeDriverPath()
        {
            string executingDir = GetCurrentDirectory();
            executingDir = executingDir + "chromedriver.exe";
            return executingDir;
        }
        static string GetChromeDriverZippedPath()
        {
            string tempDir = GetTemporaryFolderToUploadFiles();
            tempDir = tempDir + @"chromedriver.zip";
            return tempDir;
        }
        /// <summary>
        /// The __Temp\ folder beside the assembly holds both the downloaded zip and its extracted
        /// contents.
        /// </summary>
        static string GetTemporaryFolderToUploadFiles()
        {
            string executingDir = GetCurrentDirectory();
            return executingDir + @"__Temp\";
        }
        

        static void EnsuresTheExistenceOfTheTemporaryFolder()
        {
            string tempDir = GetTemporaryFolderToUploadFiles();
            if (!System.IO.Directory.Exists(tempDir))
            {
                System.IO.Directory.CreateDirectory(tempDir);
            }
        }

        /// <summary>
        /// A successful download of the catalogue URL counts as connectivity, and any exception
        /// means no connection. The payload is discarded, so the catalogue is downloaded again by
        /// FindChromeDriverForCurrentChromeInstallation.
        /// </summary>
        static bool DoWeHaveInternetConnection()
        {
            bool hasInternet = false;

            try
            {
                System.Net.WebClient client = new System.Net.WebClient();
                client.DownloadData("https://googlechromelabs.github.io/chrome-for-testing/known-good-versions-with-downloads.json");
                hasInternet = true;
            }
            catch
            {
                hasInternet = false;
            }

            return hasInternet;
        }
        /// <summary>
        /// Missing Chrome returns Success=false. No connection returns Success=true, so the driver
        /// already present is used. No catalogue match throws. Otherwise the driver is replaced and
        /// the response is returned without Success being set here. Exceptions from the download,
        /// unzip and copy are not caught and reach the caller.
        /// </summary>
        static public Entities.ResponseDefault EnsuresTheRightVersionOfChromeDrivers()
        {
            Entities.ResponseDefault response = new Entities.ResponseDefault();

            Common.Log.Info($"ChromeDriver - Checking Google Chrome" );
            if(!ManageGoogleChromeBLL.IsGoogleChromeInstalledOnTheServer())
            {
                response.Success = false;
                response.Message = "There is no Google Chrome installed on the server. We will not allow the selenium do execute";
                Common.Log.Info($"ChromeDriver - Checking Google Chrome - Failed" );
                return response;
            }
            Common.Log.Info($"ChromeDriver - Checking Google Chrome - Succeed" );

            Common.Log.Info($"ChromeDriver - Checking internet connection" );

            if(!DoWeHaveInternetConnection())
            {
                response.Success = true;
                response.Message = "No internet connection. We will allow the selenium do execute";
                Common.Log.Info($"ChromeDriver - Checking internet connection - Failed" );
                return response;
            }
            Common.Log.Info($"ChromeDriver - Checking internet connection - Succeed" );

            Common.Log.Info($"ChromeDriver - Getting the right version" );
            Version version = ChromeDriverVersionDbBLL.FindChromeDriverForCurrentChromeInstallation();

            if (version == null)
            {
                Common.Log.Info($"ChromeDriver - Getting the right version - Failed" );
                throw new Exception("Chrome driver not found for the current version of Google Chrome installed on the server");
            }
            Common.Log.Info($"ChromeDriver - Getting the right version - Succeed" );

            Common.Log.Info($"ChromeDriver - Closing any possible existence instance");
            // Running drivers are killed before the copy so the chromedriver.exe being overwritten
            // is not held open by a process.
            KillCurrentChromeDriver();
            Common.Log.Info($"ChromeDriver - Done");

            EnsuresTheExistenceOfTheTemporaryFolder();

            // Takes the first chromedriver entry of the matched version whose platform is win64.
            var chromeDriverWindows64 = version.downloads.chromedriver.FirstOrDefault(x =>x.platform == "win64");

            Common.Log.Info($"ChromeDriver - Downloading chrome driver {chromeDriverWindows64.url} version to the temp folder {GetTemporaryFolderToUploadFiles()}");
            DownloadTheRightVersionToTempFolder(chromeDriverWindows64);
            Common.Log.Info($"ChromeDriver - Done");

            Common.Log.Info($"ChromeDriver - Unziping file {GetChromeDriverZippedPath()} to {GetTemporaryFolderToUploadFiles()}");
            Common.Zip.UnzipFile(GetChromeDriverZippedPath(), GetTemporaryFolderToUploadFiles());
            Common.Log.Info($"ChromeDriver - Done");

            string chromeDriverDestinationDir = GetChromeDriverPath();
            // Expects the archive to extract into a chromedriver-win64 folder that holds the
            // executable.
            string sourceFile = GetTemporaryFolderToUploadFiles() + @"\chromedriver-win64\chromedriver.exe";

            Common.Log.Info($"ChromeDriver - Copy Chrome Driver {sourceFile} to { chromeDriverDestinationDir }");
            // Overwrite is true, so a driver already beside the assembly is replaced.
            System.IO.File.Copy(sourceFile,chromeDriverDestinationDir,true);
            Common.Log.Info($"ChromeDriver - Done");

            return response;
        }

        /// <summary>
        /// Always saves to the fixed chromedriver.zip path in the temp folder;
        /// WebClient.DownloadFile overwrites an existing file there.
        /// </summary>
        private static void DownloadTheRightVersionToTempFolder(Chromedriver chromeDriverWindows64)
        {
            string chromeDriverZippedPath = GetChromeDriverZippedPath();
            using (var client = new System.Net.WebClient())
            {
                client.DownloadFile(chromeDriverWindows64.url, chromeDriverZippedPath);
            }
        }
    }
}
