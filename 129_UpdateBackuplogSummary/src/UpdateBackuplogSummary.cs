/*
 * Console program that asks a remote WCF service to update a backup log summary for the request ID
 * given as its first argument. A named mutex allows only one running instance. After that, the
 * program checks the argument, fetches the endpoint URI and builds a client whose identity is an
 * SPN derived from the URI's host and port. It then opens the client and calls
 * UpdateBackuplogSummary once. Each failing stage logs through TraceLog, sets its own exit code
 * and returns at once.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.ServiceModel;
using System.Diagnostics;
using Common.RemoteWcf;
using Entities;
using System.Threading;
namespace UpdateBackuplogSummary
{
    class UpdateSummaryTraceLog
    {
        /// <summary>
        /// Lock for the lazy getter, so that threads arriving at the same moment on first use still
        /// create only one TraceSource.
        /// </summary>
        private static readonly object _createLock = new object();

        private static TraceSource _ts = null;

        /// <summary>
        /// Creates on first use the trace source used to trace application specific messages.
        /// </summary>
        public static TraceSource TraceSource
        {
            get
            {
                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        // The instance is not kept. It is built once, inside the null check and
                        // before the trace source is created.
                        new LogWithLimit.LogFileWithLimit(".\\PrUpdateLogsSummary.exe.config", 1024, 25);
                        _ts = new TraceSource("UpdateBackuplogSummary", SourceLevels.All);
                    }

                    return _ts;
                }
            }
        }
       
    }
    class UpdateLogSummary
    {
        /// <summary>
        /// Each call writes the same timestamped line to the trace source and to the console.
        /// DateTime.Now is read twice, so the two stamps can differ slightly.
        /// </summary>
        private static void TraceLog(string logMessage)
        {
            UpdateSummaryTraceLog.TraceSource.TraceInformation(DateTime.Now.ToString() + ": " + logMessage);
            Console.WriteLine(DateTime.Now.ToString() + ": " + logMessage);
        }
        static void Main(string[] args)
        {
            bool createdNew;
            // With initiallyOwned true, createdNew is false when another process already holds
            // this name. That case exits with AlreadyExists before anything is traced.
            Mutex huntMutex = new Mutex(true, "SelrifenUpdateBackupLogSummary", out createdNew);
            if (!createdNew)
            {
                Console.WriteLine("Error: UpdateBackupLogSummary.exe is already running in another process." + Environment.NewLine);
                Environment.ExitCode = (int)ExitCodes.AlreadyExists;
                return;
            }
            TraceLog("Selrifen UpdateBackupLogSummary");
            if (args == null || args.Length == 0 || args[0] == "/?")
            {
                TraceLog("Incorrect format for input arguments" + Environment.NewLine);
                Console.WriteLine("Usage: UpdateBackupLogSummary.exe <request_id>" + Environment.NewLine);
                Console.WriteLine("Usage: UpdateBackupLogSummary.exe -1 (to run with no request ID)" + Environment.NewLine);
                Environment.ExitCode = (int)ExitCodes.InvalidArg;
                return;
            }

            int reqid;
            // A non-numeric argument becomes -2, so it fails the next check just like numbers
            // below -1. For example, "abc" gives -2 and then InvalidArg, while "-1" and "0" both
            // pass.
            if (!int.TryParse(args[0], out reqid))
            {
                reqid = -2;
            }
            if (reqid < -1)//to run with no request ID, -1 has been passed as argument.
            {
                TraceLog("Invalid request ID - " + args[0]);
                Environment.ExitCode = (int)ExitCodes.InvalidArg;
                return;
            }
           
          
            TraceLog("Getting endpoint address for app server...");
            string remoteWcfEndpoint = RemoteWcfHelpers.GetEndpointAddressUri();
            if (string.IsNullOrEmpty(remoteWcfEndpoint))
            {
                TraceLog("WCF endpoint URI could not be acquired");
                Environment.ExitCode = (int)(ExitCodes.ConnectionFailed);
                return;
            }

            ServiceReference1.Server1Client client = null;
            try
            {
                Uri wcfUri = new Uri(remoteWcfEndpoint);
                //
                // Specify the service principal name (SPN) as HOST/<hostname>:<port>
                // 
                string servicePrincipalName = string.Format("HOST/{0}:{1}", wcfUri.Host, wcfUri.Port);
                EndpointIdentity epi = EndpointIdentity.CreateSpnIdentity(servicePrincipalName);
                EndpointAddress ea = new EndpointAddress(wcfUri, epi);
                // "NetTcpBinding_Server" selects the endpoint configuration by name, and ea
                // supplies the address and identity used.
                client = new ServiceReference1.Server1Client("NetTcpBinding_Server", ea);
            }
            catch (Exception e)
            {
                TraceLog("Connecting to PelroRix failed with exception: " + e);
                Environment.ExitCode = (int)(ExitCodes.ConnectionFailed);
                return;
            }

            TraceLog("Opening server connection to: " + remoteWcfEndpoint);
            try
            {
                client.Open();
            }
            catch (Exception ex)
            {
                TraceLog(Environment.NewLine + "Failed to open connection to Selrifen WCF service at: " + remoteWcfEndpoint);
                TraceLog(string.Format("{0}{1}{0}", Environment.NewLine, ex.Message));
                Environment.ExitCode = (int)(ExitCodes.ConnectionFailed);
                return;
               
            }

            TraceLog("Launch update summary ...");
            try
            { 
                // A result of zero logs nothing extra. A negative result is reported as an error
                // with its magnitude and a positive one as a warning, so -5 logs "error code:5"
                // and 3 logs "warning code:3". In both cases the exit code stays SUCCESS.
                int errorCode = client.UpdateBackuplogSummary(reqid);
                if(errorCode != 0)
                {
                    string errorType = errorCode <0 ? "error" : "warning";
                    if (errorCode < 0)
                    {
                        errorCode = errorCode * -1;
                    }
                    TraceLog("Updated summary with " + errorType+ " code:" + errorCode + ".");
                    TraceLog("Please view activity log and application log for detail.");
                }
            }
            catch(Exception ex)
            {
                TraceLog("Launch update summary failed with exception:" + ex.Message);
                // Every exception from the call maps to TimeoutError, not only timeouts, and this
                // path returns without closing the client.
                Environment.ExitCode = (int)(ExitCodes.TimeoutError);
                return;
            }

            TraceLog("Launch update summary completed for requestId = " + reqid);
            if (client != null)
            {
                client.Close();
            }
            Environment.ExitCode = (int)(ExitCodes.SUCCESS);
            // Keeps the mutex object reachable until here, so the named mutex stays held for the
            // whole run instead of being released early by garbage collection.
            GC.KeepAlive(huntMutex);
            return;
        }
    }
}
