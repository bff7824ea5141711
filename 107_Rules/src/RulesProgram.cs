/*
 * Runs as a single-instance console tool that checks a command type and a request ID from the
 * command line, finds the app server's WCF endpoint, opens a net.tcp client bound to it, and asks
 * the server to launch rules with those two values. Each failing step logs through TraceLog, sets
 * its own exit code and returns early, and a completed run sets exit code 0.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using Common.RemoteWcf;
using Rules.ServiceReference1;

namespace Rules
{
    public class RulesProgram
    {
        /// <summary>
        /// Stamps the message with local time and writes it to both the shared trace source and the
        /// console; the first call also triggers RulesTrace's lazy log setup.
        /// </summary>
        private static void TraceLog(string logMessage)
        {
            var trace = RulesTrace.TraceSource;
            trace.TraceInformation($"{DateTime.Now}: {logMessage}");
            Console.WriteLine($"{DateTime.Now}: {logMessage}");
        }

        static void Main(String[] args)
        {
            var trace = RulesTrace.TraceSource;

            TraceLog("Selrifen Rules");
            bool createdNew = false;

            // Asks for initial ownership of a machine-wide named mutex; createdNew comes back
            // false when another process already made it, which is how a second instance is
            // detected.
            Mutex m = new Mutex(true, "SelrifenRules", out createdNew);

            if (createdNew == false)
            {
                TraceLog("Error: Rules.exe is already running in another process.");

                Console.WriteLine("Error: Rules.exe is already running in another process." + Environment.NewLine);
                Environment.ExitCode = 32;
                return;
            }

            
            // Usage: Rules.exe {-incr|-incrAll|-reapply|-reapplyAll} <request_id>
            
            if ((args == null) || (args.Length != 2) || (args[0] == "/?"))
            {
                TraceLog("Incorrect format for input arguments" + Environment.NewLine);
                Console.WriteLine("Usage: Rules.exe {-incr|-incrAll|-reapply|-reapplyAll} <request_id>" + Environment.NewLine);
                Console.WriteLine(" -incr             Apply rules incrementally on selected and new clients" + Environment.NewLine);
                Console.WriteLine(" -incrAll          Apply rules on all clients incrementally" + Environment.NewLine);
                Console.WriteLine(" -reapply          Reapply rules on selected clients and new clients" + Environment.NewLine);
                Console.WriteLine(" -reapplyAll       Reapply rules on all clients" + Environment.NewLine);
                Console.WriteLine(" <request_id>      To run with request ID " + Environment.NewLine);
                Console.WriteLine(" -1                To run with no request ID" + Environment.NewLine);
                Console.WriteLine(" Example:          rules.exe -incr -1" + Environment.NewLine);
                Environment.ExitCode = 87;
                return;
            }

            int requestIdToUseInLog = -1;
            string ruleExeCommandType = args[0];
            // The third argument makes each comparison ignore case, so "-INCRALL" passes; the
            // server still receives the string as typed.
            if (!((String.Compare(ruleExeCommandType, "-incr", true) == 0) ||
                   (String.Compare(ruleExeCommandType, "-incrAll", true) == 0) ||
                   (String.Compare(ruleExeCommandType, "-reapply", true) == 0) ||
                   (String.Compare(ruleExeCommandType, "-reapplyAll", true) == 0)))
            {
                TraceLog($"Invalid commandtype {ruleExeCommandType}");
                Environment.ExitCode = 87;
                return;
            }

            try {
                // Convert.ToInt32 throws on text such as "abc" or "9999999999" (beyond Int32), and
                // either case ends the run with exit code 87.
                requestIdToUseInLog = Convert.ToInt32(args[1]);
            }
            catch (Exception ex)
            {
                TraceLog($"Invalid request ID - {args[1]} - {ex}");
                Environment.ExitCode = 87;
                return;
            }

            string endPointAddress;

            TraceLog($"Getting endpoint address for app server...");
            endPointAddress = RemoteWcfHelpers.GetEndpointAddressUri();

            if (string.IsNullOrEmpty(endPointAddress))
            {
                TraceLog("WCF endpoint URI could not be acquired");
                Environment.ExitCode = 3;
                return;
            }

            Server1Client binding = null;
            try
            {
                var uri = new Uri(endPointAddress);
                // The service principal name comes from the endpoint's host and port, so host srv
                // on port 808 gives "HOST/srv:808", and the client expects the server to
                // authenticate as that identity.
                var spn = $"HOST/{uri.Host}:{uri.Port}";
                var address = new EndpointAddress(uri, EndpointIdentity.CreateSpnIdentity(spn));

                // Takes the binding settings from the "NetTcpBinding_Server" endpoint
                // configuration but uses the address built above; a malformed URI string makes the
                // Uri constructor throw into this catch.
                binding = new Rules.ServiceReference1.Server1Client("NetTcpBinding_Server", address);
            }
            catch (System.Exception ex)
            {
                TraceLog($"Connecting to PelroRix failed with exception: {ex}");
                Environment.ExitCode = 3;
                return;
            }

            TraceLog($"Opening server connection to: {endPointAddress}");
            try
            {
                binding.Open();
            }
            catch (System.Exception ex)
            {
                TraceLog($"{Environment.NewLine}Failed to open connection to Selrifen WCF service at: {endPointAddress}");
                TraceLog($"{Environment.NewLine}{ex.Message}{Environment.NewLine}");
                Environment.ExitCode = 3;
                return;
            }

            // all is cool so launch the call to rules ...

            TraceLog("Run Rules ...");
            try
            {
                // Sends the command type and the parsed request ID in one call; any exception from
                // it ends the run with exit code 6.
                binding.LaunchRulesForExe(ruleExeCommandType, requestIdToUseInLog);
            }
            catch (System.Exception ex)
            {
                TraceLog($"{Environment.NewLine}Launch Rules failed with exception:{ex.Message}");
                Environment.ExitCode = 6;
                return;
            }
            TraceLog($"Launch Rules completed for requestId = {requestIdToUseInLog}");

            // close the connection to the AppSrv...
            if (binding != null)
            {
                binding.Close();
            }
            
            Environment.ExitCode = 0;
            // Keeps the mutex reachable up to this point, so it is not collected and its handle
            // closed while the rules call is still running.
            GC.KeepAlive(m);
        }
    }
}
