/*
 * Runs as a single-instance command-line tool that asks the app server, over WCF, to launch VM and
 * client mapping for one request ID. A named mutex stops a second copy from running, and the
 * argument is checked before any connection is made. A client is then built from the configured
 * endpoint address, opened, and used for a single remote call. Each failure logs, sets its own
 * exit code (32 already running, 87 bad argument, 3 connection, 6 remote call) and returns.
 */
namespace VmClientMapping
{
    using System;
    using System.ServiceModel;
    using System.Threading;
    using ServiceReference1;
    using Common.RemoteWcf;

    /// <summary>
    /// The VmClientMapping
    /// Provision to manually map VM and Client with the same name assumed as same
    /// This information will be used during the RDE gathering
    /// </summary>
    public class VmClientMappingProgram
    {
        /// <summary>
        /// Each message goes to both the trace source and the console, and each write takes its own
        /// timestamp, so the two times can differ slightly.
        /// </summary>
        private static void TraceLog(string logMessage)
        {
            VmClientMappingTrace.TraceSource.TraceInformation(string.Concat(DateTime.Now.ToString(), ": ", logMessage));
            Console.WriteLine(string.Concat(DateTime.Now.ToString(), ": ", logMessage));
        }
        /// <summary>
        /// Defines the launch point for VmClientMapping
        /// </summary>
        private static void Main(string[] args)
        {   
            bool createdNew = false;
            // The constructor requests initial ownership, and createdNew comes back false when
            // another process already holds a mutex with this name.
            Mutex applicationMutex = new Mutex(true, "SelrifenVmClientMapping", out createdNew);
            if (!createdNew)
            {
                Console.WriteLine("Error: VmClientMapping.exe is already running in another process." + Environment.NewLine);
                Environment.ExitCode = 32;
                return;
            }


            TraceLog("Selrifen VmClientMapping");

            if (args == null || args.Length == 0 || args[0] == @"/?")
            {
                TraceLog("Incorrect format for input arguments" + Environment.NewLine);
                Console.WriteLine(@"Usage: VmClientMapping.exe <request_id>" + Environment.NewLine);
                Console.WriteLine(@"Usage: VmClientMapping.exe -1 (to run with no request ID)" + Environment.NewLine);
                Environment.ExitCode = 87;
                return;
            }
            int requestId;
            // A non-numeric argument becomes -2 so that it fails the range check below. For
            // example, "abc" gives -2 and is rejected, while "-1" and "5" pass.
            if (!int.TryParse(args[0], out requestId))
            {
                requestId = -2;
            }
            if (requestId < -1) //-1 is valid and must be supported
            {
                TraceLog("Invalid request ID - " + args[0]);
                Environment.ExitCode = 87;
                return;
            }

            TraceLog("Getting endpoint address for app server...");
            string endpointUri = RemoteWcfHelpers.GetEndpointAddressUri();
            if (String.IsNullOrEmpty(endpointUri))
            {
                TraceLog("WCF endpoint URI could not be acquired");
                Environment.ExitCode = 3;
                return;
            }

            Server1Client boardServer = null;
            try
            {
                Uri endpointUriObj = new Uri(endpointUri);
                string spn = String.Format(@"HOST/{0}:{1}", endpointUriObj.Host, endpointUriObj.Port);
                EndpointAddress endpointAddress = new EndpointAddress(endpointUriObj, EndpointIdentity.CreateSpnIdentity(spn));
                // The named binding configuration supplies the binding settings, and
                // endpointAddress overrides its address.
                boardServer = new Server1Client("NetTcpBinding_Server", endpointAddress);
            }
            catch (Exception e) 
            {
                TraceLog("Connecting to PelroRix failed with exception: " + e?.ToString());
                Environment.ExitCode = 3;
                return;
            }
            
            TraceLog("Opening server connection to: " + endpointUri);
            try
            {
                // Opening separately from construction lets an unreachable server be reported with
                // its own message.
                boardServer.Open();
            }
            catch (Exception ex)
            {
                TraceLog(Environment.NewLine + "Failed to open connection to Selrifen WCF service at: " + endpointUri);
                TraceLog(string.Format("{0}{1}{0}", Environment.NewLine, ex.Message));
                Environment.ExitCode = 3;
                return;
            }

            TraceLog("Launch VM Client mapping ...");
            try
            {
                boardServer.LaunchVmClientMapping(requestId);
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("{0}Launch VmClientMapping failed with exception:{1}", Environment.NewLine, ex.Message));
                Environment.ExitCode = 6;
                return;
            }

            TraceLog($"Launch VmClientMapping completed for requestId = {requestId}");

            //Close connection
            if (boardServer != null)
            {
                boardServer.Close();
            }
            Environment.ExitCode = 0;
            // This keeps the mutex reachable until Main ends, so garbage collection cannot release
            // the single-instance lock early.
            GC.KeepAlive(applicationMutex);
        }
    }
}
