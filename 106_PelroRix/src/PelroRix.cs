/*
 * Hosts SelrifenServerService over WCF, either under the Service Control Manager or, with
 * "/console", as a plain console process. OnStart sets up log4net-backed logging, builds the
 * ServiceHost, and adds error handler behaviors. Then, only when this machine's fully qualified
 * name equals the master application server name from ServerBLL, it writes the endpoint URI, the
 * database connection details, the install path and the machine name into configuration parameters
 * through ConfigParamBLL. It opens the host last. OnStop closes the host, so it relies on OnStart
 * having set serviceHost.
 */
using System;
using System.ServiceProcess;
using System.ServiceModel;
using AppServer.ServerLayer;
using BLL;
using System.Net;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using System.Configuration;

namespace PelroRix
{
    internal partial class PelroRix : ServiceBase
    {
        /// <summary>
        /// The installer looks the service up by this name, so it must match the name the service
        /// is registered under.
        /// </summary>
        internal const String SERVICE_NAME = "PelroRix";

        /// <summary>
        /// Assigned in OnStart and closed in OnStop.
        /// </summary>
        private ServiceHost serviceHost;
        public PelroRix()
        {
            InitializeComponent();
            this.ServiceName = SERVICE_NAME;
        }

        public static void Main(string[] argv)
        {
            // Under Mono the first HttpUtility call would load the web configuration and hide this program's .config (SelrifenDB).
            System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
            // Only the first argument is checked, case-insensitively; anything else hands the
            // process to the Service Control Manager through ServiceBase.Run.
            if ((argv != null) && (argv.Length > 0) && (argv[0].ToLower() == @"/console"))
                RunAsConsole(argv);
            else
                Run(new PelroRix());
        }

        static private void RunAsConsole(string[] argv)
        {
            Console.WriteLine("Starting the Selrifen WCF Service (PelroRix) ...");

            // OnStart is called directly here, and the process stays up until Enter is pressed;
            // leaving the using block disposes the instance.
            using (PelroRix service = new PelroRix())
            {
                try
                {
                    // Start the service
                    service.OnStart(argv);
                }
                catch (AddressAlreadyInUseException ex)
                {
                    // WCF raises this when the listening address is already taken, so the message
                    // assumes another instance holds it; the inner exception is logged when
                    // present, otherwise the exception itself.
                    String message = "\nERROR: Failed to start PelroRix because it is already running.\n";
                    if (ex.InnerException != null) {
                        ServiceTrace.TraceLog(ex.InnerException.ToString());
                        System.Console.WriteLine(ex.InnerException.ToString());
                    } else {
                        ServiceTrace.TraceLog(ex.ToString());
                        System.Console.WriteLine(ex.ToString());
                    }
                    ServiceTrace.TraceLog(message);
                    System.Console.WriteLine(message);
                    return;
                }
                catch (Exception ex)
                {
                    String message = "\nERROR: Failed to start PelroRix.\n";
                    if (ex.InnerException != null) {
                        ServiceTrace.TraceLog(ex.InnerException.ToString());
                        System.Console.WriteLine(ex.InnerException.ToString());
                    } else {
                        ServiceTrace.TraceLog(ex.ToString());
                        System.Console.WriteLine(ex.ToString());
                    }
                    ServiceTrace.TraceLog(message);
                    System.Console.WriteLine(message);
                    return;
                }

                System.Console.WriteLine("Service is started as console");
                ServiceTrace.TraceLog("Service is started as console");
                System.Console.WriteLine("Press <ENTER> to terminate service.");
                System.Console.ReadLine();
            }
        }

        protected override void OnStart(string[] args)
        {
            ServiceTrace.TraceLog("OnStart");
            // The server's log (Common.Log) goes to log4net as AppServerLogger.config beside the server sets it, as the web UI's start does.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new System.IO.FileInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppServerLogger.config")));
            // This must be assigned before the later ServiceTrace calls, which write through
            // Common.Log.
            Common.Log.Logger = new Common.ILogAdapter(log4net.LogManager.GetLogger(typeof(Common.Log)));
            serviceHost = new ServiceHost(typeof(SelrifenServerService));
            // Mono's ServiceHost skips the error handler written as an attribute on the service class (.NET takes it), so
            // errors reached the callers as Mono's own fault and not as the product's.
            if (!serviceHost.Description.Behaviors.Contains(typeof(ErrorHandlerBehaviorAttribute)))
                serviceHost.Description.Behaviors.Add((ErrorHandlerBehaviorAttribute)Attribute.GetCustomAttribute(typeof(SelrifenServerService), typeof(ErrorHandlerBehaviorAttribute)));
            // Unlike the attribute-based handler above, this behavior is added every time without
            // a presence check.
            serviceHost.Description.Behaviors.Add(new OperationErrorHandlers());
            String hostName = GetHostName();
            String masterAppHostName = ServerBLL.GetMasterApplicationServerHostName();
            // Only the master application server writes the shared parameters, and the names are
            // compared case-insensitively. A null or empty master name never matches and falls to
            // the branches below.
            if (serviceHost.BaseAddresses.Count > 0 && serviceHost.BaseAddresses[0] != null 
                && string.Equals(hostName, masterAppHostName, StringComparison.OrdinalIgnoreCase))
            {
                var baseAddr = serviceHost.BaseAddresses[0];
                String endpointUri = $"{baseAddr.Scheme}://{hostName}:{baseAddr.Port.ToString()}{ baseAddr.LocalPath}";
                // Any failure stops the remaining writes, leaves earlier ones in place, and is
                // only logged; the host still opens below.
                try {
                    // Update the WcfEndpointUri configuration parameter
                    ConfigParamBLL.UpdateConfigParam("WcfEndpointUri", endpointUri, false, null);
                    ServiceTrace.TraceLog($"WCF service endpoint successfully updated, uri: {endpointUri}");

                    // Update the database params
                    var builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SelrifenDB"].ConnectionString);

                    // These values come from parsing the SelrifenDB connection string.
                    // IntegratedSecurity is stored as "Yes" or "No", and the password is never
                    // written.
                    ConfigParamBLL.UpdateConfigParam("SqlDatabase", builder.InitialCatalog, false, null);
                    ConfigParamBLL.UpdateConfigParam("SqlWindowsAuth", (builder.IntegratedSecurity)?"Yes":"No", false, null);
                    ConfigParamBLL.UpdateConfigParam("SqlDataSource", builder.DataSource, false, null);
                    ConfigParamBLL.UpdateConfigParam("SqlUserId", builder.UserID, false, null);
                    ConfigParamBLL.UpdateConfigParam("SqlTimeout", builder.ConnectTimeout.ToString(), false, null);
                    
                    String serviceInstallPath = AppDomain.CurrentDomain.BaseDirectory;
                    ConfigParamBLL.UpdateConfigParam("ServiceInstallPath", serviceInstallPath, false, null);

                    //Update AutoDebugFilePath if it is not defined
                    if (String.IsNullOrWhiteSpace(ConfigParamBLL.GetConfigParam("AutoDebugFilePath", false)))
                    {
                        // The install path must contain "AppServer"; otherwise Substring throws,
                        // the catch below logs it and AppServerName is not written.
                        // "C:\Prog\AppServer\PelroRix\" gives "C:\Prog\", then
                        // "C:\Prog\RenraVo".
                        String debugFilePath = serviceInstallPath.Substring(0, serviceInstallPath.IndexOf("AppServer", StringComparison.OrdinalIgnoreCase));
                        debugFilePath = System.IO.Path.Combine(debugFilePath, "RenraVo");
                        ConfigParamBLL.UpdateConfigParam("AutoDebugFilePath", debugFilePath, false, null);
                    }

                    // Update the current machine name as AppServerName configuration parameter
                    ConfigParamBLL.UpdateConfigParam("AppServerName", GetHostName(), false, null);
                }
                catch (Exception ex) {
                    ServiceTrace.TraceLog($"Unable to write WCF service endpoint address to database params, details: {ex}");
                }
            }
            else if(serviceHost.BaseAddresses.Count == 0 || serviceHost.BaseAddresses[0] == null)
                ServiceTrace.TraceLog("Unable to write WCF service endpoint address to database params, base address is not found");
            else if(String.IsNullOrEmpty(masterAppHostName))
                ServiceTrace.TraceLog("Unable to write WCF service endpoint address to database params, master application server does not exist");

            // Start the service to listen for incoming request
            serviceHost.Open();
            // This runs after Open and receives the opened host.
            MonoTcpAcceptWake.Start(serviceHost);
        }

        protected override void OnStop()
        {
            ServiceTrace.TraceLog("OnStop");
            // This throws if OnStart never assigned serviceHost.
            serviceHost.Close();
        }

        /// <summary>
        /// Appends the domain unless the host name already contains "." plus the domain. For
        /// example, "app1" with domain "example.local" gives "app1.example.local". With an empty
        /// domain, a name without a dot gets a trailing "." ("app1.").
        /// </summary>
        private static String GetHostName() {
            String domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            String hostName  = Dns.GetHostName();
            String gqdn = "";
            if (!hostName.Contains("." + domainName))
               gqdn=hostName + "." + domainName;
            else
               gqdn = hostName;
            return gqdn;
        }
    }
}
