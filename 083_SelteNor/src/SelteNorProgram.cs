/*
 * Runs one server rollup task chosen on the command line, taking a request ID and a task flag in
 * either order. Once both arguments pass validation, it takes a named mutex for that task, builds
 * a WCF client for the endpoint address from RemoteWcfHelpers, opens it, and calls the service
 * operation that matches the task. The result enum becomes a log line. The exit code reports the
 * outcome: 87 for bad arguments, 32 when the task is already running, 3 for endpoint or connection
 * failures, 6 when the service call throws, and 0 otherwise. All messages go through TraceLog.
 */
using SelteNor.ServiceReference1;
using Common.Enums;
using Common.RemoteWcf;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;

namespace SelteNor
{
    public class SelteNorProgram
    {
        /// <summary>
        /// Keys are the only accepted flags. Each value serves as the task name in both the mutex
        /// name and the task switch below.
        /// </summary>
        private static Dictionary<string, string> taskMap = new Dictionary<string, string>
        {
            { "-b", "backupproductstatistics" },
            { "-d", "dcsmetricsrollup" },
            { "-t", "telemetry" }
        };

        /// <summary>
        /// Stamps each message with local time, then writes it to the shared trace source and to
        /// the console, so the log file and the console get the same text.
        /// </summary>
        private static void TraceLog(string logMessage)
        {
            SelteNorTrace.TraceSource.TraceInformation($"{DateTime.Now}: {logMessage}");
            Console.WriteLine($"{DateTime.Now}: {logMessage}");
        }

        private static void Main(string[] args)
        {
            // Reading the property creates the trace source, and runs the log file setup in its
            // getter, before the first message.
            _ = SelteNorTrace.TraceSource;
            TraceLog($"SelteNor");

            // Fewer than two arguments, or "/?" first, prints usage and exits with 87. Arguments
            // after the second are ignored.
            if (args == null || args.Length < 2 || args[0] == "/?")
            {
                TraceLog($"Incorrect format for input arguments{Environment.NewLine}");
                Console.WriteLine($"Usage: SelteNor.exe <request_id> <task flag>{Environment.NewLine}");
                Console.WriteLine($"Usage: SelteNor.exe -1 <task flag>{Environment.NewLine}");
                Console.WriteLine($"Usage: Tasks flags implemented: -b -d -t{Environment.NewLine}");
                Console.WriteLine($"Usage: SelteNor.exe -1 -d (for DCS Metrics rollup){Environment.NewLine}");
                Environment.ExitCode = 87;
                return;
            }

            string taskFlag = "unknown";
            int requestId = -1;
            bool argsReversed = false;

            // If the first argument is a flag, the order is reversed and the second argument must
            // be the request ID. For example, "-d -1" gives dcsmetricsrollup with ID -1, and "5
            // -b" gives backupproductstatistics with ID 5.
            if (!taskMap.ContainsKey(args[0]))
            {
                // A non-numeric ID is set to -2 so that the one range check below rejects it. The
                // lowest accepted ID is -1, so "abc" and "-3" both exit with 87.
                if (!int.TryParse(args[0], out requestId))
                {
                    requestId = -2;
                }

                if (requestId < -1)
                {
                    TraceLog($"Invalid request ID: {args[0]}");
                    Environment.ExitCode = 87;
                    return;
                }
            }
            else
            {
                argsReversed = true;
                taskFlag = taskMap[args[0]];
            }

            if (!argsReversed)
            {
                // The first argument was an ID, so the second must be a flag. "5 7" is rejected
                // here.
                if (!taskMap.ContainsKey(args[1]))
                {
                    TraceLog($"Invalid task flag: {args[1]}");
                    Environment.ExitCode = 87;
                    return;
                }

                taskFlag = taskMap[args[1]];
            }
            else
            {
                if (!int.TryParse(args[1], out requestId))
                {
                    requestId = -2;
                }

                if (requestId < -1)
                {
                    TraceLog($"Invalid request ID: {args[1]}");
                    Environment.ExitCode = 87;
                    return;
                }
            }

            // Create a single instance only mutex - if the process is already running, do not create another instance
            bool bNew;
            // There is one mutex per task, so different tasks can run at the same time but two
            // copies of the same task cannot. If bNew is false, a mutex with this name already
            // exists.
            string mutexName = $"SelteNor-{taskFlag}";
            Mutex mutex = new Mutex(true, mutexName, out bNew);

            if (!bNew)
            {
                TraceLog($"Error: {mutexName} is already running in another process.");
                Console.WriteLine($"Error: {mutexName} is already running in another process.{Environment.NewLine}");
                Environment.ExitCode = 32;
                return;
            }

            string retVal = "Getting endpoint address for app server...";
            TraceLog(retVal);
            string endpointAddress = RemoteWcfHelpers.GetEndpointAddressUri();

            if (string.IsNullOrEmpty(endpointAddress))
            {
                retVal = "WCF endpoint URI could not be acquired";
                TraceLog(retVal);
                Environment.ExitCode = 3;
                return;
            }

            Server1Client serverClient = null;

            // Try creating the endpoint address & WCF client
            try
            {
                Uri uri = new Uri(endpointAddress);
                string spnString = $"HOST/{uri.Host}:{uri.Port}";
                var endpoint = new EndpointAddress(uri, EndpointIdentity.CreateSpnIdentity(spnString));
                // The first argument names the endpoint configuration to use, while the address
                // and identity come from the endpoint built above.
                serverClient = new Server1Client("NetTcpBinding_Server", endpoint);
            }
            catch (Exception ex)
            {
                retVal = $"Connecting to PelroRix failed with exception: {ex}";
                TraceLog(retVal);
                Environment.ExitCode = 3;
                return;
            }

            retVal = $"Opening server connection to: {endpointAddress}";
            TraceLog(retVal);
            try
            {
                // If the open fails, only the exception message is logged and the process exits
                // with 3.
                serverClient.Open();
            }
            catch (Exception ex)
            {
                retVal = $"{Environment.NewLine}Failed to open connection to Selrifen WCF service at: {endpointAddress}";
                TraceLog(retVal);
                TraceLog($"{Environment.NewLine}{ex.Message}{Environment.NewLine}");
                Environment.ExitCode = 3;
                return;
            }

            retVal = $"Launch SelteNor ...";
            TraceLog(retVal);
            try
            {
                // Unknown values of the result enum leave retVal at "Launch SelteNor ...", so that
                // is the message that gets logged.
                switch (taskFlag)
                {
                    case "dcsmetricsrollup":
                        // Every task passes requestId to its own service operation. The telemetry
                        // call also passes a fixed format string and true.
                        switch (serverClient.LaunchSelteNor(requestId))
                        {
                            case ERunMetricsResult.Success:
                                retVal = "DCS Metrics rollup has been run successfully";
                                break;
                            case ERunMetricsResult.Disabled:
                                retVal = "DCS Metrics rollup is disabled and did not run.";
                                break;
                            case ERunMetricsResult.Failure:
                                retVal = "Failed to parse DCS rollup parameter. DCS Metrics rollup did not run.";
                                break;
                            default:
                                break;
                        }
                        TraceLog(retVal);
                        break;
                    case "backupproductstatistics":
                        switch (serverClient.LaunchBackupProductStatisticsRollup(requestId))
                        {
                            case ERunMetricsResult.Success:
                                retVal = "Backup product statistics rollup has been run successfully";
                                break;
                            case ERunMetricsResult.Disabled:
                                retVal = "Backup product statistics rollup is disabled and did not run.";
                                break;
                            case ERunMetricsResult.Failure:
                                retVal = "Failed to parse backup product statistics parameter. Backup product statistics rollup did not run.";
                                break;
                            default:
                                break;
                        }
                        TraceLog(retVal);
                        break;
                    case "telemetry":
                        switch (serverClient.EmailLicenseAndUsageRollupNoAddress(requestId, "mru,pdf,csv", true))
                        {
                            case ERunMetricsResult.Success:
                                retVal = "Metrics telemetry has been run successfully";
                                break;
                            case ERunMetricsResult.Disabled:
                                retVal = "Metrics telemetry is disabled and did not run.";
                                break;
                            case ERunMetricsResult.Failure:
                                retVal = "Failed to parse telemetry parameter. Metrics telemetry did not run.";
                                break;
                            default:
                                break;
                        }
                        TraceLog(retVal);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e1)
            {
                // Any exception from a service call ends the run with exit code 6 and skips the
                // completion message.
                retVal = $"{Environment.NewLine}Launch SelteNor failed with exception:{e1.Message}";
                TraceLog(retVal);
                Environment.ExitCode = 6;
                return;
            }

            // This line is reached for every result value, so Disabled and Failure still finish
            // with exit code 0.
            retVal = $"Launch SelteNor completed for requestId = {requestId}";
            TraceLog(retVal);

            if (serverClient != null)
            {
                serverClient.Close();
            }

            Environment.ExitCode = 0;
            // Keeps the mutex reachable until the end of Main, so it cannot be collected and
            // released while the task is still running.
            GC.KeepAlive(mutex);
        }
    }
}
