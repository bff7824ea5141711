/*
 * Console entry point that allows only one running instance, checks the arguments and then takes
 * one of two paths. With three arguments it imports an existing OpenText configuration file into
 * the database. Otherwise it regenerates and applies the SOCKS rules, narrowed to one request when
 * the request id is not -1. A named mutex held for the life of the process enforces the single
 * instance. Outcomes go to both the shared trace source and the console, and the result is
 * reported through Environment.ExitCode.
 */
using System;
using System.Threading;

namespace TalbeLix
{
    class SockRulesProgram
    {
        private static Mutex instanceMutex;

        /// <summary>
        /// Prefixes each message with the local time and sends the same text to the trace source
        /// and to the console.
        /// </summary>
        private static void TraceLog(string logMessage)
        {
            TalbeLixTrace.TraceSource.TraceInformation(DateTime.Now.ToString() + ": " + logMessage);
            Console.WriteLine(DateTime.Now.ToString() + ": " + logMessage);
        }

        static void Main(string[] args)
        {
            bool first;
            // Asks for initial ownership of a named mutex; first is false when another process
            // already created it, so a second copy exits with code 32 without doing any work.
            Mutex mutex = new Mutex(true, "TalbeLix", out first);
            if (!first)
            {
                TraceLog("Error: TalbeLix.exe is already running in another process.");
                Console.WriteLine("Error: TalbeLix.exe is already running in another process." + Environment.NewLine);
                Environment.ExitCode = 32;
                return;
            }
            // Keeps the mutex reachable for the life of the process so it is not collected and
            // released while Main is still running.
            instanceMutex = mutex;

            // Accepts only one argument (the request id) or three (request id, flag, file). For
            // example, two arguments, or "/?" as the first argument, print the usage text and exit
            // with 87.
            if (args == null || (args.Length != 1 && args.Length != 3) || args[0] == "/?")
            {
                TraceLog("Incorrect format for input arguments" + Environment.NewLine);
                Console.WriteLine("Usage: TalbeLix.exe <request_id> [-i <OpenText configuration file name for import>]" + Environment.NewLine);
                Console.WriteLine(" <request_id>      To run with request ID " + Environment.NewLine);
                Console.WriteLine(" -1                To run with no request ID" + Environment.NewLine);
                Console.WriteLine(" [-i <OpenText configuration file name for import>]  - optional parameters for existing OpenText config file import" + Environment.NewLine);
                Console.WriteLine(" Example1:          TalbeLix.exe -1" + Environment.NewLine);
                Console.WriteLine(" Example2:          TalbeLix.exe -1 -i usibrs.cscp" + Environment.NewLine);
                Environment.ExitCode = 87;
                return;
            }

            int requestId = -1;
            try
            {
                // Convert.ToInt32 throws on text such as "abc" or on values outside the Int32
                // range, and that is reported as an invalid request id; "-1" parses normally and
                // means no request filter.
                requestId = Convert.ToInt32(args[0]);
            }
            catch (Exception ex)
            {
                TraceLog("Invalid request ID - " + args[0] + " - " + ex);
                Environment.ExitCode = 87;
                return;
            }

            // With three arguments the import path runs and the method returns afterwards, so
            // rules are not applied in the same run, and the parsed request id is not used on this
            // path.
            if (args.Length == 3)
            {
                // A flag other than -i is only logged, and execution continues with the import.
                if (args[1] != "-i")
                {
                    TraceLog("Wrong parameter: " + args[1]);
                }

                string openTextConfigFileForImport = args[2];
                if (!System.IO.File.Exists(openTextConfigFileForImport))
                {
                    TraceLog("Could not find configuration file for import: " + openTextConfigFileForImport);
                }

                try
                {
                    TraceLog("Running OpenText configuration file import scripts");
                    SocksConfugurationHelper.ImportOpenTextConfig(openTextConfigFileForImport);
                    TraceLog("Running OpenText configuration file import scripts completed");
                    return;
                }
                catch (Exception ex)
                {
                    TraceLog("Running OpenText configuration file import scripts completed with error: " + ex);
                    Environment.ExitCode = 87;
                    return;
                }
            }

            TraceLog("Run Socks Rules ...");
            try
            {
                // Any exception from loading data, rewriting the profile or restarting the client
                // ends with exit code 6; a normal return sets 0.
                SocksConfugurationHelper.ApplySocksRules(requestId);
            }
            catch (Exception ex)
            {
                TraceLog(Environment.NewLine + "Launch Socks Rules failed with exception:" + ex);
                Environment.ExitCode = 6;
                return;
            }
            TraceLog("Launch Rules completed for requestId = " + requestId);
            Environment.ExitCode = 0;
            return;
        }
    }
}
