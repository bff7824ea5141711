/*
 * Command-line tool that validates a service name and a request ID, lets only one process per
 * service name run through a named mutex, then connects to a WCF server and asks it to run a
 * training or prediction job. Main runs RunAIServices on a thread-pool task and waits for it.
 * Every step reports through TraceLog, which writes to the trace source and the console, can set
 * the process exit code and can forward to the activity log. The static requestId is shared so
 * that log entries carry the request ID. Most failures set a nonzero exit code and return early; a
 * full run ends with exit code 0.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using RunAIServices.ServiceReference1;
using Common.RemoteWcf;
using System.ServiceModel;
using System.Diagnostics;

namespace RunAIServices
{
    class Program
    {
        /// <summary>
        /// The eight accepted service names; the validation check and the dispatch switch in
        /// RunAIServices both list them and must be kept in step when one is added.
        /// </summary>
        public class Services
        {
            public const string AIBackupAnomalyTraining = "AIBackupAnomalyTraining";
            public const string AIBackupAnomalyPrediction = "AIBackupAnomalyPrediction";
            public const string AIMissedBackupsTraining = "AIMissedBackupsTraining";
            public const string AIMissedBackupsPrediction = "AIMissedBackupsPrediction";
            public const string AIStorageForecastTraining = "AIStorageForecastTraining";
            public const string AIStorageForecastPrediction = "AIStorageForecastPrediction";
            public const string AIStorageAnomalyTraining = "AIStorageAnomalyTraining";
            public const string AIStorageAnomalyPrediction = "AIStorageAnomalyPrediction";
        }

        /// <summary>
        /// Stays -1 until the second argument parses, so any activity-log entry written before that
        /// carries -1.
        /// </summary>
        static int requestId = -1;

        /// <summary>
        /// An exitCode of -1 leaves Environment.ExitCode untouched; any other value overwrites it,
        /// so the last non -1 call decides the exit code. For example, TraceLog(msg, 87) sets 87,
        /// and a later TraceLog(msg, -1) keeps 87. With a null activityLog the message goes only to
        /// the trace source and the console.
        /// </summary>
        static void TraceLog(string logMessage, int exitCode, ActivityLog activityLog = null, DAL.ActivityLog.LevelCode levelcode = DAL.ActivityLog.LevelCode.SL_Informational, string activityCode = "")
        {
            Trace.TraceSource.TraceInformation(DateTime.Now.ToString() + ": " + logMessage);
            Console.WriteLine(DateTime.Now.ToString() + ": " + logMessage);
            if (exitCode != -1)
            {
                Environment.ExitCode = exitCode;
            }

            if (activityLog != null)
            {
                activityLog.AddActivityLog(logMessage, requestId, levelcode, activityCode);
            }
        }

        /// <summary>
        /// Sets exit code 87 through TraceLog, then prints the usage text to the console only.
        /// </summary>
        static void HelpMessageLog()
        {
            TraceLog("Incorrect format for input arguments\n", 87);
            Console.WriteLine("Usage: RunAIServices.exe <AI ServiceName> <request_id>");
            Console.WriteLine("Usage: RunAIServices.exe <AI ServiceName> -1   (to run with no request ID)");
            Console.WriteLine("AI ServiceName parameters: ");
            Console.WriteLine("AIBackupAnomalyTraining: to execute anomaly backup training model");
            Console.WriteLine("AIBackupAnomalyPrediction: to execute the anomaly backup predictions");
            Console.WriteLine("AIMissedBackupsTraining: to execute missed backup training model");
            Console.WriteLine("AIMissedBackupsPrediction: to execute the missed backup predictions");
            Console.WriteLine("AIStorageForecastTraining: to execute storage forecasting training model");
            Console.WriteLine("AIStorageForecastPrediction: to execute the storage forecasting predictions");
            Console.WriteLine("AIStorageAnomalyTraining: to execute storage anomaly training model");
            Console.WriteLine("AIStorageAnomalyPrediction: to execute the storage anomaly predictions");
        }


        static void RunAIServices(string[] args)
        {

            // Needs at least two arguments; any extra arguments after the second are ignored.
            if (args == null || (args.Length < 2) || (args[0] == "/?"))
            {
                HelpMessageLog();
                return;
            }

            string serviceName = string.Empty;

            try
            {
                serviceName = args[0];
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("Invalid Service Name - {0} - {1}", args[0], ex), 87);
                return;
            }


            // string.Equals is ordinal and case-sensitive, so "aibackupanomalytraining" is
            // rejected with exit code 87.
            if (string.IsNullOrEmpty(serviceName) ||
                (
                    !serviceName.Equals(Services.AIBackupAnomalyTraining)
                    && !serviceName.Equals(Services.AIBackupAnomalyPrediction)

                    && !serviceName.Equals(Services.AIMissedBackupsTraining)
                    && !serviceName.Equals(Services.AIMissedBackupsPrediction)

                    && !serviceName.Equals(Services.AIStorageForecastTraining)
                    && !serviceName.Equals(Services.AIStorageForecastPrediction)

                    && !serviceName.Equals(Services.AIStorageAnomalyTraining)
                    && !serviceName.Equals(Services.AIStorageAnomalyPrediction)
                )
              )
            {
                TraceLog("Invalid Service Name - " + serviceName + ". Possible values: AIBackupAnomalyTraining or AIBackupAnomalyPrediction \nAIMissedBackupsTraining or AIMissedBackupsPrediction \nAIStorageForecastTraining or AIStorageForecastPredictionAIStorageAnomalyTraining or AIStorageAnomalyPrediction", 87);
                return;
            }

            // Reset before parsing so that a failed parse leaves requestId at -1.
            requestId = -1;

            try
            {
                // Convert.ToInt32 throws on text such as "abc" (FormatException) or on a value
                // past int range such as "3000000000" (OverflowException); both end with exit code
                // 87.
                requestId = Convert.ToInt32(args[1]);
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("Invalid request ID - {0} - {1}", args[1], ex), 87);
                return;
            }

            // allow maximum of one.  The create acquires a mutex that can be acquired only once
            bool createdNew;
            // The name includes the service name, so different services can run at the same time
            // but a second run of the same service finds createdNew false.
            Mutex m = new Mutex(true, "RunAIServices"+ serviceName, out createdNew);

            // This call sets the exit code to 0; every later failure overwrites it.
            TraceLog(String.Format("Selrifen RunAIServices{1} RequestId: {0} - Is first Instance {2}...", requestId, serviceName, createdNew), 0);

            // A second instance exits with code 32 and never touches the logging database or the
            // server.
            if (!createdNew)
            {
                TraceLog("Error: RunAIServices.exe is already running in another process.", 32);	// 32: ERROR_SHARING_VIOLATION
                Console.WriteLine("Error: RunAIServices.exe is already running in another process." + ".\\n");
                return;
            }

            //Make sure the mutex stays alive even for longer runs
            GC.KeepAlive(m);


            // Create Activity Log
            // ~~~~~~~~~~~~~~~~~~~
            ActivityLog activityLog = new ActivityLog();

            // A logging failure is not fatal: the run continues, and activity-log writes are then
            // dropped while trace and console output still appear.
            try
            {
                activityLog.initializeConnection();
            }
            catch (Exception e)
            {
                TraceLog("Failed to initialize logging: " + e.Message, -1);
            }


            TraceLog("Getting endpoint address for app server...", -1, activityLog, DAL.ActivityLog.LevelCode.SL_Informational, "AI01");

            // A null or empty URI ends the run with exit code 3.
            string serverWCFEndpoint = RemoteWcfHelpers.GetEndpointAddressUri();
            if (String.IsNullOrEmpty(serverWCFEndpoint))
            {
                TraceLog("WCF endpoint URI could not be acquired", 3, activityLog, DAL.ActivityLog.LevelCode.SL_Error, "AI02");
                return;
            }

            Server1Client sClient = null;
            try
            {
                Uri baseAddress = new Uri(serverWCFEndpoint);

                string spn = string.Format("HOST/{0}:{1}", baseAddress.Host, baseAddress.Port);

                EndpointAddress epAddress = new EndpointAddress(baseAddress, EndpointIdentity.CreateSpnIdentity(spn));
                // An endpoint string that is not a valid URI throws from the Uri constructor in
                // this block and ends with exit code 3.
                sClient = new Server1Client("NetTcpBinding_Server", epAddress);
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("Connecting to PelroRix failed with exception:{0}", ex), 3, activityLog, DAL.ActivityLog.LevelCode.SL_Error, "AI03");
                return;
            }


            TraceLog("Opening server connection to: " + serverWCFEndpoint, -1, activityLog, DAL.ActivityLog.LevelCode.SL_Informational, "AI04");
            // Open client connection
            try
            {
                // Failure to open ends with exit code 4 before any license call is made.
                sClient.Open();
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("Failed to open connection to Selrifen WCF service at: {0} - {1}", serverWCFEndpoint, ex), 4, activityLog, DAL.ActivityLog.LevelCode.SL_Error, "AI05");
                return;
            }

            // Every service needs the security module licensed; only the four storage services
            // also check the storage module below.
            try
            {
                if (!sClient.IsSecurityModuleLicensed())
                {
                    // No activity code is passed here, so the entry uses the default empty code.
                    TraceLog("The Security Module must be enabled in order to execute this service. Please contact Support to activate the module.", 4, activityLog, DAL.ActivityLog.LevelCode.SL_Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("Failed to get the License Status for the Security Module: {0} - {1}", serverWCFEndpoint, ex), 4, activityLog, DAL.ActivityLog.LevelCode.SL_Error, "AI06");
                return;
            }

            if (serviceName.Equals(Services.AIStorageForecastTraining) || serviceName.Equals(Services.AIStorageForecastPrediction) || serviceName.Equals(Services.AIStorageAnomalyTraining) || serviceName.Equals(Services.AIStorageAnomalyPrediction))
            {
                try
                {
                    if (!sClient.IsStorageModuleLicensed())
                    {
                        TraceLog("The Storage Module must be enabled in order to execute this service. Please contact Support to activate the module.", 4, activityLog, DAL.ActivityLog.LevelCode.SL_Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    TraceLog(string.Format("Failed to get the License Status for the Storage Module: {0} - {1}", serverWCFEndpoint, ex), 4, activityLog, DAL.ActivityLog.LevelCode.SL_Error, "AI07");
                    return;
                }
            }

            TraceLog("Launch AI " + serviceName + "...", -1, activityLog, DAL.ActivityLog.LevelCode.SL_Informational, "AI08");

            try
            {
                // Validation has already limited serviceName to the eight names, so the default
                // branch does not run; training names go to AITrainingModels and prediction names
                // to AIPredictions.
                switch (serviceName)
                {
                    case Services.AIBackupAnomalyTraining:
                    case Services.AIMissedBackupsTraining:
                    case Services.AIStorageForecastTraining:
                    case Services.AIStorageAnomalyTraining: 
                        sClient.AITrainingModels(requestId, serviceName);
                        break;

                    case Services.AIBackupAnomalyPrediction:
                    case Services.AIMissedBackupsPrediction:
                    case Services.AIStorageForecastPrediction:
                    case Services.AIStorageAnomalyPrediction:
                        sClient.AIPredictions(requestId, serviceName);
                        break;

                    default: break;
                }               
            }
            catch (Exception ex)
            {
                // A server-side failure ends with exit code 6.
                TraceLog("\nLaunch RunAIServices failed with the exception:" + ex, 6, activityLog, DAL.ActivityLog.LevelCode.SL_Error, "AI09");
                return;
            }


            TraceLog(string.Format("Launch RunAIServices completed for requestId={0} Service:{1}", requestId, serviceName), -1, activityLog, DAL.ActivityLog.LevelCode.SL_Informational, "AI10");


            // The activity log is closed before the client.
            activityLog.closeConnection();
            sClient?.Close();

            // Keeps the mutex reachable until the run has ended.
            GC.KeepAlive(m);

            // Replaces the 0 set at the start of the run; reached only when no step returned
            // early.
            Environment.ExitCode = 0;
        }


        /// <summary>
        /// Main's own messages pass -1, so the exit code comes only from RunAIServices.
        /// </summary>
        static void Main(string[] args)
        {

            TraceSource ts = Trace.TraceSource;

            TraceLog("Selrifen RunAIServices...", -1);

            var task = Task.Run(() => RunAIServices(args));
            // Blocks the main thread until RunAIServices returns, including its early returns.
            Task.WaitAll(task);

            TraceLog("Selrifen RunAIServices Finished...", -1);
        }


    }
}
