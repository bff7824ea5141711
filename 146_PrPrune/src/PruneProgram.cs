using PrPrune.ServiceReference1;
using System;
using System.ServiceModel;
using System.Threading;
using System.ServiceModel.Channels;
using Common.RemoteWcf;

namespace PrPrune
{
    /// <summary>
    /// Program class acts independently launches the database pruning process.
    /// </summary>
    public class PruneProgram
    {
        /// <summary>
        /// Logging
        /// </summary>
        /// <param name="logMessage">The message to be written to the Log file.</param>
        /// 
        private static void TraceLog(string logMessage)
        {
            PrPruneTrace.TraceSource.TraceInformation(DateTime.Now.ToString() + ": " + logMessage);
            Console.WriteLine(DateTime.Now.ToString() + ": " + logMessage);
        }

        /// <summary>
        /// Main method is the entry into this process.
        /// </summary>
        /// 
        /// <param name="args">Command-line arguments.</param>
        /// 
        /// <remarks>
        /// The process only checks the first argument.  All other arguments are ignored.
        /// This argument should be a valid request identifier, v. the database table
        /// [T_DB_MAINTENANCE_PRUNING_HEADER].  If the request identifier is invalid, the server
        /// will return an error & then this process will end with a failure exit code.
        /// 
        /// If the arguments are ill-formed, the usage is written to the console and the process
        /// ends with an error exit code.
        /// 
        /// Typical Usage:
        /// 
        /// DbPrune.exe 12999
        /// 
        /// The above launches pruning for Request ID=12999.
        /// 
        /// DbPrune.exe -1
        /// 
        /// The above launches the pruning process without a request ID, so the server picks
        /// the next item in the T_DB_MAINTENANCE_PRUNING_HEADER table, if any exists.
        /// </remarks>
        private static void Main(string[] args)
        {
            const int NoArgsHR = 87;
            const int ConnectHR = 3;
            const int DbFailureHR = 6;
            // Below MINIMAL_ID, so any argument that fails to parse is rejected by the range check
            // that follows.
            const int INVALID_ID = -2;
            const int MINIMAL_ID = -1;
            const string BindingConfiguration = "NetTcpBinding_Server";

            bool createdNew;
            //Single instance check
            Mutex mutex = new Mutex(true, "SelrifenPrPrune", out createdNew);
            // A second copy exits with code 32 before writing anything to the trace log.
            if (!createdNew)
            {
                Console.WriteLine("Error: PrPrune.exe is already running in another process." + Environment.NewLine);
                Environment.ExitCode = 32;
                return;
            }
            
            TraceLog("Selrifen PrPrune");

            // "/?" counts as a request for usage and gets the same exit code as missing arguments.
            if ((args == null) || (args.Length == 0) || (args[0] == "/?"))
            {
                TraceLog("Incorrect format for input arguments" + Environment.NewLine);
                Console.WriteLine("Usage: DbPrune.exe <request_id>" + Environment.NewLine);
                Console.WriteLine("Usage: DbPrune.exe -1 (to run with no request ID)" + Environment.NewLine);
                Environment.ExitCode = NoArgsHR;
                return;
            }
            int requestId;
            if (!int.TryParse(args[0], out requestId))
            {
                requestId = INVALID_ID;
            }

            // Only -1 and non-negative IDs get through; for example "-5" and "abc" both exit with
            // NoArgsHR.
            if (requestId < MINIMAL_ID)
            {
                TraceLog("Invalid request ID - "+ args[0]);
                Environment.ExitCode = NoArgsHR;

                return;
            }

            TraceLog("Getting endpoint address for app server...");
            // 073319: get the EndpointAddress/value from the file (System.Uri) so that we can construct the EndpointIdentity
            var address = RemoteWcfHelpers.GetEndpointAddressUri();
            // A null or empty address ends the run with ConnectHR before any client is built.
            if (String.IsNullOrEmpty(address))
            {
                TraceLog("WCF endpoint URI could not be acquired");
                Environment.ExitCode = ConnectHR;
                return;
            }

            Server1Client wcfClient = null;
            try
            {
                var addressUri = new Uri(address);
                var host = $"HOST/{addressUri.Host}:{addressUri.Port}";
                var endpointAddress = new EndpointAddress(addressUri, EndpointIdentity.CreateSpnIdentity(host));

                // Binding settings come from the named configuration, and the address and identity
                // are set in code.
                wcfClient = new Server1Client(BindingConfiguration, endpointAddress);
            }
            catch (Exception e)
            {
                // A malformed URI throws in the Uri constructor and is reported here as a
                // connection failure.
                TraceLog("Connecting to PelroRix failed with exception: " + e);
                Environment.ExitCode = ConnectHR;
                return;
            }


            // 073319: log the endpoint address
            TraceLog("Opening server connection to: " + address);
            try
            {
                // Opening separately lets a connection failure give ConnectHR rather than the
                // DbFailureHR used for the call.
                wcfClient.Open();
            }
            catch (Exception ex)
            {
                TraceLog(Environment.NewLine + "Failed to open connection to Selrifen WCF service at: " + address);
                TraceLog(Environment.NewLine + ex.Message + Environment.NewLine);
                Environment.ExitCode = ConnectHR;
                return;
            }

            TraceLog("Launch pruning ...");

            try
            {
                // A -1 here asks the server to pick the next queued request itself.
                wcfClient.LaunchDbMaintenancePruning(requestId);
            }
            catch (Exception ex)
            {
                TraceLog(Environment.NewLine + "Launch pruning failed with exception:" + ex.Message);
                Environment.ExitCode = DbFailureHR;
                return;
            }
            
            TraceLog(string.Format("Launch pruning completed for requestId = {0}", requestId));

            // The client is closed only on the success path; every early return leaves it
            // unclosed.
            if (wcfClient != null)
	            wcfClient.Close();


            Environment.ExitCode = 0;
            GC.KeepAlive(mutex);

        } // end Main

    } // end PruneProgram

} // end namespace 
