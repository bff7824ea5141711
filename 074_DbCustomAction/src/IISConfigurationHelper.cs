/*
 * Configures IIS for the installed web application. ConfigWebServerRuntime takes the HTTPS flag
 * from the session, and ConfigWebServerRuntimeNoUI takes it from registry install settings. Both
 * run three steps in order: cookie flags in WebUI\Web.config, uploadReadAheadSize in
 * applicationHost.config via ServerManager, and removal of the security element from
 * system.webServer. Each step reports through a bool and two out strings, and a failing step does
 * not stop the next. The remaining methods find a site by name, port, or port plus virtual
 * directory, and start or stop it together with the app pool named by SelrifenAppPoolName. Most of
 * them catch exceptions into errorMessage instead of throwing.
 */
namespace DbCustomAction {
    using Common;
    using Microsoft.Deployment.WindowsInstaller;
    using Microsoft.Web.Administration;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Configuration;
    using System.Xml;
    using System.Xml.Linq;

public class IISConfigurationHelper
{
    /// <summary>
    /// Configuration section path read and written by ConfigureSSLCookies.
    /// </summary>
    private const string  HttpSection          = "system.web/httpCookies";
    private const string  SecuritySection      = "system.webserver/security";
    /// <summary>
    /// Public, mutable names. The start, stop and lookup helpers below read them at call time.
    /// </summary>
    public static  string SelrifenWebSiteName    = "Selrifen";
    public static  string SelrifenAppPoolName    = "SelrifenPrismAppPool";
    public static  string SelrifenDataMoverApiSiteName = "Selrifen DataMover Api";
    public static  string SelrifenApiSiteName            = "Selrifen WebApi";

        [CustomAction]
        public static ActionResult ConfigWebServerRuntime(Session session)
        { 
        string  httpsEnabled           = session[AppServerInstallerSessionName.EnabledHttps];
            // HTTPS is on only when the property equals "true" ignoring case. Null or any other
            // value turns it off.
            bool    isHttps             = httpsEnabled != null && httpsEnabled.ToLower().CompareTo("true") == 0;
            string  errorMessage        = "";
            string  errorMess, errorEx;
            // Failure messages are collected into one string, joined with ". " when more than one
            // step fails. The exception text only goes to the log.
            if(!ConfigureSSLCookies(isHttps, out errorMess, out errorEx))
            {
                session.Log(errorMess);
                errorMessage += errorMess;
                session.Log(errorEx);
            }
            if(!ConfigureUploadReadAheadSize(isHttps, out errorMess, out errorEx))
            {
                session.Log(errorMess);
                session.Log(errorEx);
                if(errorMessage.Length > 0)
                {
                    errorMessage += ". ";
                }
                errorMessage += errorMess;
            }
        
            if(!ConfigureSecurityWebserver(isHttps, out errorMess, out errorEx))
            {
                session.Log(errorMess);
                session.Log(errorEx);
                if(errorMessage.Length > 0)
                {
                    errorMessage += ". ";
                }
                errorMessage += errorMess;
            }

            // Called whether or not any step failed, and the action returns Success either way.
            CustomActionHelper.ShowError(errorMessage, "Error");
        
            return ActionResult.Success;
        }

        [CustomAction]
        public static ActionResult ConfigWebServerRuntimeNoUI(Session session)
        { 
            // The same three steps, but the HTTPS flag comes from registry settings instead of the
            // session. Failures are only logged, and Success is returned in every case.
            AppServerInstallSettings appServerInstallSettings = InstallationSettings.GetAppServerInstallSettingsFromRegistry();
            if (appServerInstallSettings == null)
            {
                CustomActionHelper.ShowError(string.Format("{1}{0}{2}", Environment.NewLine, 
                    "Failed to update SSL server runtime property. Please reference installation guide on IIS update to 'upload read ahead size' for Selrifen site.", 
                    "Unable to find Selrifen LLC Application Server registry install settings"), "Error");
                return ActionResult.Success;
            }

            string errorMess, errorEx;
            if (!ConfigureSSLCookies(appServerInstallSettings.GetHttpsEnabled(), out errorMess, out errorEx))
            {
                session.Log(errorMess);
                session.Log(errorEx);
            }
            if (!ConfigureUploadReadAheadSize(appServerInstallSettings.GetHttpsEnabled(), out errorMess, out errorEx))
            {
                session.Log(errorMess);
                session.Log(errorEx);
            }

            if (!ConfigureSecurityWebserver(appServerInstallSettings.GetHttpsEnabled(), out errorMess, out errorEx))
            {
                session.Log(errorMess);
                session.Log(errorEx);
            }

            return ActionResult.Success;
        }

        private static bool ConfigureSSLCookies(bool isHttps, out string errorMessage, out string exception)
        {
            try
            {
                errorMessage = string.Empty;
                exception = string.Empty;

                // Settings are read again on each call. If they are missing, the InstallDirectory
                // access throws and the catch returns false.
                AppServerInstallSettings  appServerInstallSettings  = InstallationSettings.GetAppServerInstallSettingsFromRegistry();
                FileInfo                  originalFileInfo  = new FileInfo(string.Format(@"{0}\WebUI\Web.config", appServerInstallSettings.InstallDirectory));
                // Maps the WebUI folder as the virtual root so Web.config can be opened outside a
                // running site.
                VirtualDirectoryMapping   vdMapping         = new VirtualDirectoryMapping(originalFileInfo.DirectoryName, true, originalFileInfo.Name);
                WebConfigurationFileMap   wcfm              = new WebConfigurationFileMap();

                // Add the virtual directory mapping.
                wcfm.VirtualDirectories.Add("/", vdMapping);

                var   config        = WebConfigurationManager.OpenMappedWebConfiguration(wcfm, "/");
                var   section       = (HttpCookiesSection)config.GetSection(HttpSection);
                // Both flags follow isHttps, so a non-HTTPS install turns requireSSL and
                // httpOnlyCookies off.
                section.RequireSSL     =   isHttps;
                section.HttpOnlyCookies = isHttps;
                config.Save();
            
                WebConfigurationManager.OpenMappedWebConfiguration(wcfm, "/");
                var newSection = (HttpCookiesSection)config.GetSection(HttpSection);
                // Reads RequireSSL back from the configuration and returns false with a message
                // when it differs from the requested value.
                if(newSection.RequireSSL != isHttps)
                {
                    errorMessage = "Failed to update Http Cookies property. Please reference installation guide on IIS update to  'httpOnlyCookies' for Selrifen site.";
                    exception = "Fail to validate httpOnlyCookies";
                    return false;
                }
                if(newSection.RequireSSL != isHttps)
                {
                    errorMessage = "Failed to update Http Cookies property. Please reference installation guide on IIS update to  'httpOnlyCookies' for Selrifen site.";
                    exception = "Fail to validate requireSSL";
                    return false;
                }
                return true;
            }
            catch(Exception ex)
            {
                errorMessage = "Failed to update Http Cookies property. Please reference installation guide on IIS update to 'httpOnlyCookies' for Selrifen site.";
                exception = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Public. A non-HTTPS install returns true without opening any file.
        /// </summary>
        public static bool ConfigureSecurityWebserver(bool isHttps, out string errorMessage, out string exception)
        {
            errorMessage = string.Empty;
            exception = string.Empty;
            if(!isHttps)
            {
                return true;
            }
            try
            {
                AppServerInstallSettings appServerInstallSettings  = InstallationSettings.GetAppServerInstallSettingsFromRegistry();
                FileInfo                 originalFileInfo          = new FileInfo(string.Format(@"{0}\WebUI\Web.config", appServerInstallSettings.InstallDirectory));
                VirtualDirectoryMapping  vdMapping                 = new VirtualDirectoryMapping(originalFileInfo.DirectoryName, true, originalFileInfo.Name);
                WebConfigurationFileMap  wcfm                      = new WebConfigurationFileMap { VirtualDirectories = { { "/", vdMapping } } };

                var config  = (System.Configuration.Configuration)WebConfigurationManager.OpenMappedWebConfiguration(wcfm, "/");
                // The section is handled as raw XML instead of through a typed section class.
                var section = (System.Configuration.ConfigurationSection)config.GetSection("system.webServer");

                // Get the section's raw XML, and convert it to an XElement
                var    info   = section.SectionInformation;
                var    rawXml = info == null ? null : info.GetRawXml();
                XDocument xd;
                using(var sr = new StringReader(rawXml))
                {
                    using(var xmlReader = XmlReader.Create(sr))
                        xd = XDocument.Load(xmlReader);
                }

                // Looks for a security element directly under the system.webServer root. If none
                // exists, the XML is written back unchanged and still saved.
                var    removals = xd.Element("system.webServer").Element("security");

                if(removals != null) removals.Remove();

                // Set the new raw XML within the element
                info.SetRawXml(xd.ToString());

                config.Save();

                return true;
            }
            catch(Exception ex)
            {
                // The logged text includes the stack trace. errorMessage holds only the fixed
                // guidance text.
                exception = "ConfigureSecurityWebserver - Exception ignored: " + ex.Message + ". Stack: " + ex.StackTrace;
                errorMessage = "Failed to update Http Cookies property. Please reference installation guide on IIS update to 'removeServerHeader' for Selrifen site.";
                return false;
            }
        }

        private static bool ConfigureUploadReadAheadSize(bool isHttps, out string errorMessage, out string exception)
        {
            errorMessage = string.Empty;
            exception = string.Empty;
            // A non-HTTPS install leaves the server runtime setting as it is and reports success.
            if(!isHttps)
            {
                return true;
            }
            try
            {
                // uploadReadAheadSize is measured in bytes, so this sets 2,000,000 bytes.
                int newuploadreadaheadsize = 2000000;
                using(ServerManager serverManager = new ServerManager())
                {
                    Configuration config = serverManager.GetApplicationHostConfiguration();
                    // The section is opened at the location path of the site named by
                    // SelrifenWebSiteName, so only that site is affected.
                    ConfigurationSection serverRuntimeSection = config.GetSection("system.webServer/serverRuntime", SelrifenWebSiteName);
                    serverRuntimeSection["uploadReadAheadSize"] = newuploadreadaheadsize;
                    serverManager.CommitChanges();
                }
                // A second ServerManager rereads the committed configuration. The value must parse
                // as an Int32 and equal the requested size, otherwise the method returns false.
                using(ServerManager serverManager = new ServerManager())
                {
                    Configuration config = serverManager.GetApplicationHostConfiguration();
                    ConfigurationSection serverRuntimeSection = config.GetSection("system.webServer/serverRuntime", SelrifenWebSiteName);
                    string strUploadReadAheadSize = serverRuntimeSection["uploadReadAheadSize"].ToString();
                    int    uploadreadaheadsize;
                    if(!Int32.TryParse(strUploadReadAheadSize, out uploadreadaheadsize) || uploadreadaheadsize != newuploadreadaheadsize)
                    {
                        errorMessage = "Failed to update Http Cookies property. Please reference installation guide on IIS update to  'upload read ahead size' for Selrifen site.";
                        exception = "Fail to validate uploadReadAheadSize";
                        return false;
                    }
                }
                return true;
            }
            catch(Exception ex)
            {
                errorMessage = "Failed to update Http Cookies property. Please reference installation guide on IIS update to  'upload read ahead size' for Selrifen site.";
                exception = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// These four wrappers always ask for the app pool to be restarted or stopped together with
        /// the site.
        /// </summary>
        public  static bool StartSelrifenWebSite(out string errorMessage) {
            return StartWebSite(SelrifenWebSiteName, true, out errorMessage);
        }

        public  static bool StopSelrifenWebSite(out string errorMessage) {
            return StopWebSite(SelrifenWebSiteName, true, out errorMessage);
        }

        public  static bool StartSelrifenWebSiteByPort(out string errorMessage) {
            return StartWebSite(Constants.DefaultSitePort, true, out errorMessage);
        }

        public  static bool StopSelrifenWebSiteByPort(out string errorMessage) {
            return StopWebSite(Constants.DefaultSitePort, true, out errorMessage);
        }

        /// <summary>
        /// Finds the first site whose name matches, ignoring case. A blank name returns null with
        /// errorMessage left null. A ServerManager exception also returns null, with its message.
        /// </summary>
        public  static Site FindWebSite(string webSiteName, out string errorMessage) {
            Site     webSite         = null;
            errorMessage     = null;
            if(!string.IsNullOrWhiteSpace(webSiteName)) {
                try {
                    webSite = new ServerManager().Sites.FirstOrDefault(s => string.Compare(s.Name, webSiteName, true) == 0);
                } catch(Exception ex) {
                    errorMessage = ex.Message;
                }
            }
            return webSite;
        }

        /// <summary>
        /// Returns the first site with any binding on the given port. Bindings without an EndPoint
        /// are skipped. Returns null if nothing matches or an exception occurs.
        /// </summary>
        public  static Site FindWebSite(int portNumber, out string  errorMessage) {
            errorMessage     = null;
            try {
                foreach(var webSite in new ServerManager().Sites) {
                    if(webSite != null && webSite.Bindings != null) {
                        foreach(var  site in webSite.Bindings) {
                            if(site.EndPoint !=  null && site.EndPoint.Port == portNumber) {
                                return webSite;
                            }
                        }
                    }
                }
            } catch(Exception ex) {
                errorMessage = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Runs the same port search as FindWebSite(int, out string).
        /// </summary>
        public  static Site FindParentSiteForVirtualDirectory(int portNumber, out string errorMessage) {
            errorMessage = null;
            try {
                foreach(var webSite in new ServerManager().Sites) {
                    if(webSite != null && webSite.Bindings != null) {
                        foreach(var  site in webSite.Bindings) {
                            if(site.EndPoint !=  null && site.EndPoint.Port == portNumber) {
                                return webSite;
                            }
                        }
                    }
                }
            } catch(Exception ex) {
                errorMessage = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// A blank virtualDirectory returns the first site bound to the port. Otherwise " app "
        /// becomes "/app", and that path is compared, ignoring case, against each application's
        /// path and each of its virtual directory paths.
        /// </summary>
        public  static Site FindWebSite(int portNumber, string virtualDirectory, out string errorMessage) {
            errorMessage     = null;
            try {
                foreach(var webSite in new ServerManager().Sites) {
                    if(webSite != null && webSite.Bindings != null) {
                        foreach(var  site in webSite.Bindings) {
                            if(site.EndPoint !=  null && site.EndPoint.Port == portNumber) {
                                if(string.IsNullOrWhiteSpace(virtualDirectory)) { return webSite; }
                                string  virtualDirPath = String.Format("/{0}", virtualDirectory.Trim());
                                if(webSite.Applications != null) {
                                    foreach(var webApp in webSite.Applications) {
                                        if(string.Compare(virtualDirPath, webApp.Path, true) == 0) { return webSite; }
                                        if(webApp.VirtualDirectories != null) {
                                            foreach(var webAppVd in webApp.VirtualDirectories) {
                                                if(string.Compare(virtualDirPath, webAppVd.Path, true) == 0) { return webSite; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch(Exception ex) {
                errorMessage = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Wrappers that throw away the error text and return only the bool result.
        /// </summary>
        public  static bool TestRestartAppPool(Site site) {
            string errorMessage;
            return RestartAppPool(site, out errorMessage);
        }

        public static bool TestStopAppPool(Site site)
        {
            string errorMessage;
            return StopAppPool(site, out errorMessage);
        }

        /// <summary>
        /// Stops by the literal name and by port 8090, each with its app pool. Both results are
        /// ignored.
        /// </summary>
        public      static void TestStopSite() {
            string errorMessage;
            StopWebSite("Selrifen", true, out errorMessage);
            StopWebSite(8090, true, out errorMessage);
        }

        /// <summary>
        /// Returns the first application in the site that runs in the Selrifen app pool, or null.
        /// </summary>
        private  static Application GetApplicationPool(Site site) {
            // Comparison ignores case. A null site, or no matching application, returns null.
            if(site != null) {
                foreach(var webApp in site.Applications) {
                    if(string.Compare(webApp.ApplicationPoolName, SelrifenAppPoolName, true) == 0) { return webApp; }
                }
            }
            return null;
        }

        /// <summary>
        /// The pool is looked up by name in a fresh ServerManager. It is stopped only if Started or
        /// Starting, and the method returns true only if the state reads Stopped right afterwards,
        /// so a pool still in Stopping returns false.
        /// </summary>
        public  static bool StopAppPool(Site site, out string errorMessage) {
            bool stopped     = false;
            errorMessage     = null;
            if(site != null) {
                try {
                    using(var svrMngr = new ServerManager()) {
                        var  webApp = GetApplicationPool(site);
                        if(webApp !=  null) {
                            var   webAppPool    = svrMngr.ApplicationPools[webApp.ApplicationPoolName];
                            if(webAppPool !=  null) {
                                if(webAppPool.State == ObjectState.Started || webAppPool.State == ObjectState.Starting) { webAppPool.Stop(); }
                                if(webAppPool.State == ObjectState.Stopped) { stopped = true; }
                            }
                        }
                    }
                } catch(Exception ex) {
                    errorMessage = ex.Message;
                }
            }
            return stopped;
        }

        /// <summary>
        /// A started pool is recycled; any other state gets Start. The method returns true once the
        /// call is made, without checking the resulting state.
        /// </summary>
        private  static bool RestartAppPool(Site site, out string errorMessage) {
            bool restarted     = false;
            errorMessage     = null;
            if(site != null) {
                try {
                    using(var svrMngr = new ServerManager()) {
                        var  webApp = GetApplicationPool(site);
                        if(webApp !=  null) {
                            var   webAppPool    = svrMngr.ApplicationPools[webApp.ApplicationPoolName];
                            if(webAppPool !=  null) {
                                if(webAppPool.State == ObjectState.Started) { webAppPool.Recycle(); } else { webAppPool.Start(); }
                                restarted = true;
                            }
                        }
                    }
                } catch(Exception ex) {
                    errorMessage = ex.Message;
                }
            }
            return restarted;
        }

        /// <summary>
        /// Starts the site only if it is not already started. Returns true only when the state
        /// reads Started afterwards.
        /// </summary>
        private  static bool StartWebSite(Site site, out string  errorMessage) {
            bool     started    = false;
            errorMessage     = null;
            if(site != null) {
                try {
                    if(site.State != ObjectState.Started) { site.Start(); }
                    if(site.State == ObjectState.Started)      { started = true; }
                } catch(Exception ex) {
                    errorMessage = ex.Message;
                }
            }
            return started;
        }

        /// <summary>
        /// Each call overwrites errorMessage, so the last failing step's text is what the caller
        /// sees. Example: the site starts but no application uses the pool, so the result is false.
        /// </summary>
        private  static bool StartWebSite(string webSiteName, bool restartAppPool, out string errorMessage) {
            bool  started    = false;
            bool  restarted  = false;
            errorMessage     = null;
            var   webSite    = FindWebSite(webSiteName, out errorMessage);
            if(webSite !=  null) {
                started = StartWebSite(webSite, out errorMessage);
                if(restartAppPool) {
                    restarted = RestartAppPool(webSite, out errorMessage);
                }
            }
            return (started && (!restartAppPool || restarted));
        }

        /// <summary>
        /// Same start-and-restart sequence as the name overload, but the site is found by binding
        /// port.
        /// </summary>
        private static bool StartWebSite(int portNumber, bool restartAppPool, out string errorMessage) {
            bool  started    = false;
            bool  restarted  = false;
            errorMessage     = null;
            var   webSite    = FindWebSite(portNumber, out errorMessage);
            if(webSite !=  null) {
                started = StartWebSite(webSite, out errorMessage);
                if(restartAppPool) {
                    restarted = RestartAppPool(webSite, out errorMessage);
                }
            }
            return (started && (!restartAppPool || restarted));
        }

        /// <summary>
        /// The app pool is stopped before the site. If the pool fails to stop, the site is still
        /// stopped, but the result is false whenever stopAppPool is set.
        /// </summary>
        private  static bool StopWebSite(Site site, bool stopAppPool, out string errorMessage) {
            bool stopped     = false;
            bool appPoolStopped = false;
            errorMessage     = null;
            if(site !=  null) {
                try {
                    if(stopAppPool) { appPoolStopped = StopAppPool(site, out errorMessage); }
                    if(site.State != ObjectState.Stopped) { site.Stop(); }
                    if(site.State == ObjectState.Stopped) {
                        stopped = true;
                    }
                } catch(Exception ex) {
                    errorMessage = ex.Message;
                }
            }
            return (stopped && (!stopAppPool || appPoolStopped));
        }

        /// <summary>
        /// A site not found returns false with the lookup's error text, which is null when the name
        /// was blank.
        /// </summary>
        private  static bool StopWebSite(string webSiteName, bool stopAppPool, out string  errorMessage) {
            bool     stopped    = false;
            errorMessage     = null;
            Site     webSite    = FindWebSite(webSiteName, out errorMessage);
            if(webSite !=  null) {
                stopped = StopWebSite(webSite, stopAppPool, out errorMessage);
            }
            return stopped;
        }

        /// <summary>
        /// Same as the name overload, but the site is found by binding port.
        /// </summary>
        private  static bool StopWebSite(int portNumber, bool stopAppPool, out string  errorMessage) {
            bool     stopped    = false;
            errorMessage     = null;
            Site     webSite    = FindWebSite(portNumber, out errorMessage);
            if(webSite !=  null) {
                stopped = StopWebSite(webSite, stopAppPool, out errorMessage);
            }
            return stopped;
        }

    }
}
