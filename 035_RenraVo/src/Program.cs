/*
 * Runs one log-and-capture upload from the command line. Main parses switches for task, server
 * name, engine name, host node id, optional request id and optional endpoint URI, then builds and
 * opens a Server1Client over WCF. It asks the server for the trace and snapshot directories and
 * zips that engine/server/task snapshot folder, plus the newest beupdate file, into memory. It
 * sends that archive through LaunchRenraVoForExe. The client must be opened before the config
 * queries, and the archive must be disposed before upload. Exit codes are 87 for bad arguments, 3
 * for endpoint or connection failures, 6 for failures during the run and 0 on success.
 */
using RenraVo.ServiceReference1;
using Common.RemoteWcf;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;

namespace RenraVo
{
    public class Program
    {
        /// <summary>
        /// Switch-to-task lookup; the values are the task names matched by the switch in Main and
        /// used as the last directory level. The lookup is case-sensitive, unlike the
        /// -s/-e/-h/-r/-u checks, and if several task switches are given the last one wins.
        /// </summary>
        static Dictionary<string, string> taskMap = new Dictionary<string, string>()
        {
            { "-b", "backup" },
            { "-ip", "inprogressjobs" },
            { "-mi", "mediainventory" },
            { "-dr", "disasterrecovery" },
            { "-se", "systemevents" },
            { "-sc", "storage" },
            { "-mo", "mediaop" },
            { "-p", "policy" },
            { "-c", "custom" }
        };

        /// <summary>
        /// Each message gets a local timestamp and goes both to the shared trace source and to the
        /// console.
        /// </summary>
        private static void TraceLog(string logMessage)
        {
            RenraVoTrace.TraceSource.TraceInformation(DateTime.Now.ToString() + ": " + logMessage);
            System.Console.WriteLine(DateTime.Now.ToString() + ": " + logMessage);
        }

        private static void Main(string[] args)
        {
            // Five tokens is only a first screen; a valid call needs a task switch plus -s, -e and
            // -h with their values, so seven tokens at least, and shorter lists are rejected
            // later. "/?" is honoured only in first position.
            if (args == null || args.Length < 5
                || args[0] == "/?")
            {
                Program.TraceLog("Incorrect format for input arguments" + Environment.NewLine);
                Console.WriteLine("Usage: RenraVo.exe {-b|-ip|-mi|-mo|-p|-sc|-c|-se} -s ServerName -e EngineName -h HostNodeId <request_id>" + Environment.NewLine);
                Console.WriteLine(" -b                          backup log" + Environment.NewLine);
                Console.WriteLine(" -ip                         in progress jobs" + Environment.NewLine);
                Console.WriteLine(" -mi                         media inventory" + Environment.NewLine);
                Console.WriteLine(" -mo                         media operations" + Environment.NewLine);
                Console.WriteLine(" -p                          policies" + Environment.NewLine);
                Console.WriteLine(" -c                          custom queries" + Environment.NewLine);
                Console.WriteLine(" -sc                         new storage" + Environment.NewLine);
                Console.WriteLine(" -se                         system events" + Environment.NewLine);
                Console.WriteLine(" -s <ServerName>             Specify the pull server name" + Environment.NewLine);
                Console.WriteLine(" -e <EngineName>             Specify the engine name" + Environment.NewLine);
                Console.WriteLine(" -h <HostNodeId>             Specify the host node id" + Environment.NewLine);
                Console.WriteLine(" -u <AppServerEndpointURI>   Specify the application server endpoint URI" + Environment.NewLine);
                Console.WriteLine(" <request_id>      To run with request ID " + Environment.NewLine);
                Console.WriteLine(" -1                To run with no request ID" + Environment.NewLine);

                Environment.ExitCode = 87;
                return;
            }

            // -1 means no request id and is passed on unchanged; hostNodeId keeps -1 as a sentinel
            // that the validation below rejects.
            int requestId = -1;
            int hostNodeId = -1;
            bool bSuccess = true;
            string taskType = null;
            string serverName = null;
            string engineName = null;
            string appEndpointURI = null;

            // Each value switch pre-increments i to consume its value token, and a switch with no
            // following token sets bSuccess false, which also ends the loop. Tokens matching
            // nothing, such as a bare request id without -r, are skipped.
            for (int i = 0; (i < args.Length) && bSuccess; i++)
            {
                if (taskMap.ContainsKey(args[i]))
                {
                    taskType = taskMap[args[i]];
                }
                else if (string.Compare(args[i], "-s", true) == 0)
                {
                    // Example: for "-b -s", i is 1 at "-s", ++i makes it 2, which equals Length,
                    // so the value is missing and parsing stops.
                    if (++i < args.Length)
                    {
                        serverName = args[i];
                    }
                    else
                    {
                        bSuccess = false;
                    }
                }
                else if (string.Compare(args[i], "-e", true) == 0)
                {
                    if (++i < args.Length)
                    {
                        engineName = args[i];
                    }
                    else
                    {
                        bSuccess = false;
                    }
                }
                else if (string.Compare(args[i], "-h", true) == 0)
                {
                    if (++i < args.Length)
                    {
                        // A non-numeric value makes Convert.ToInt32 throw FormatException, which
                        // is not caught anywhere in Main.
                        hostNodeId = Convert.ToInt32(args[i]);
                    }
                    else
                    {
                        bSuccess = false;
                    }
                }
                else if (string.Compare(args[i], "-r", true) == 0)
                {
                    if (++i < args.Length)
                    {
                        requestId = Convert.ToInt32(args[i]);
                    }
                    else
                    {
                        bSuccess = false;
                    }
                }
                else if (string.Compare(args[i], "-u", true) == 0)
                {
                    if (++i < args.Length)
                    {
                        appEndpointURI = args[i];
                    }
                    else
                    {
                        bSuccess = false;
                    }
                }
            }
            // Request id and endpoint URI are optional; everything else must be present, and a
            // host node id of 0 is accepted while any negative one is not.
            if (!bSuccess || taskType == null || serverName == null || engineName == null || hostNodeId < 0)
            {
                Program.TraceLog("Invalid arguments ");
                Environment.ExitCode = 87;
                return;
            }
            TraceLog(string.Format("Running RenraVo for taskType: {0}, serverName: {1}, engineName: {2}, hostnode_id: {3}, requestId: {4}",
                taskType, serverName, engineName, hostNodeId, requestId));
            TraceLog("Args: " + string.Join(" ", args));

            string log = "Getting endpoint address for app server...";
            Program.TraceLog(log);
            // An explicit -u value takes precedence; only an empty or missing one falls back to
            // the helper lookup.
            if (string.IsNullOrEmpty(appEndpointURI))
            {

                appEndpointURI = RemoteWcfHelpers.GetEndpointAddressUri();
            }

            if (string.IsNullOrEmpty(appEndpointURI))
            {
                log = "WCF endpoint URI could not be acquired";
                Program.TraceLog(log);
                Environment.ExitCode = 3;
                return;
            }
            Server1Client server1Client = null;
            try
            {
                var endpointUri = new Uri(appEndpointURI);
                var spn = $"HOST/{endpointUri.Host}:{endpointUri.Port}";
                var address = new EndpointAddress(endpointUri, EndpointIdentity.CreateSpnIdentity(spn));
                // The binding settings come from the named endpoint configuration, while the
                // address and identity built above are used instead of any configured address. A
                // malformed URI throws in the Uri constructor and lands in the catch below with
                // exit code 3.
                server1Client = new Server1Client("NetTcpBinding_Server", address);
            }
            catch (Exception ex)
            {
                log = "Connecting to PelroRix failed with exception: " + ex;
                Program.TraceLog(log);
                Environment.ExitCode = 3;
                return;
            }

            log = "Opening server connection to: " + appEndpointURI;
            Program.TraceLog(log);
            try
            {
                // Opening separately lets connection failures exit with 3, apart from run
                // failures, which exit with 6.
                server1Client.Open();
            }
            catch (Exception ex)
            {
                log = Environment.NewLine + "Failed to open connection to Selrifen WCF service at: " + appEndpointURI;
                Program.TraceLog(log);
                Program.TraceLog(string.Format("{0}{1}{0}", Environment.NewLine, ex.Message));
                Environment.ExitCode = 3;
                return;
            }
            log = "Run RenraVo ...";
            Program.TraceLog(log);
            try
            {
                // Both directories are per host node; if either comes back null, Path.Combine
                // below throws and the run ends through the outer catch with exit code 6.
                string tracePath = server1Client.GetConfigParamForSupport("CustomTracePath", false, hostNodeId);
                string snapsPath = server1Client.GetConfigParamForSupport("SnapshotDirectory", false, hostNodeId);

                // Only these eight task names do any work.
                switch (taskType)
                {
                    case "backup":
                    case "policy":
                    case "custom":
                    case "inprogressjobs":
                    case "mediainventory":
                    case "disasterrecovery":
                    case "systemevents":
                    case "storage":
                        {
                            try
                            {
                                // Example: snapsPath D:\Snaps, engine TSM, server S1, task backup
                                // gives snapPath D:\Snaps\TSM\S1\backup\TsmCapture, while
                                // currentSnapshotPath stays D:\Snaps\TSM\S1\backup. For any other
                                // engine the two are equal, and the engine comparison is
                                // case-sensitive.
                                string snapPath = Path.Combine(snapsPath, engineName, serverName, taskType);
                                string currentSnapshotPath = snapPath;
                                if (engineName == "TSM")
                                    snapPath = Path.Combine(snapPath, "TsmCapture");

                                string beupdatepath = Path.Combine(tracePath, "beupdate", engineName, serverName, taskType);

                                // All three directories are created up front so the GetFiles and
                                // EnumerateFiles calls below never hit a missing directory.
                                if (!Directory.Exists(snapPath))
                                {
                                    Directory.CreateDirectory(snapPath);
                                }
                                if (!Directory.Exists(beupdatepath))
                                {
                                    Directory.CreateDirectory(beupdatepath);
                                }
                                if (!Directory.Exists(currentSnapshotPath))
                                {
                                    Directory.CreateDirectory(currentSnapshotPath);
                                }

                                // Picks the beupdate* file with the latest write time in the trace
                                // directory; FirstOrDefault yields null when there is none.
                                var beupdateTraceFile = new DirectoryInfo(beupdatepath)?.GetFiles("beupdate*")
                                    .OrderByDescending(f => f == null ? DateTime.MinValue : f.LastWriteTime)
                                    .FirstOrDefault();

                                // Falls back to the snapshot base directory only when the trace
                                // directory had no beupdate file.
                                var beSnapshot = beupdateTraceFile;
                                if (beSnapshot == null)
                                {
                                    beSnapshot = new DirectoryInfo(currentSnapshotPath)?.GetFiles("beupdate*")
                                        .OrderByDescending(f => f == null ? DateTime.MinValue : f.LastWriteTime)
                                        .FirstOrDefault();
                                }

                                // The archive is built entirely in memory. leaveOpen true on the
                                // ZipArchive lets its disposal write the central directory without
                                // closing this stream, which must still be usable for the upload
                                // after the inner using block ends.
                                using (var tapeScriptOutputMemoryStream = new MemoryStream())
                                {
                                    using (var zip = new ZipArchive(tapeScriptOutputMemoryStream, ZipArchiveMode.Create, true))
                                    {
                                        foreach (string file in Directory.EnumerateFiles(snapPath, "*.*", SearchOption.AllDirectories))
                                        {
                                            // Entry names are paths relative to snapPath: the
                                            // Substring drops the root and its separator, so
                                            // D:\Snaps\TSM\S1\backup\TsmCapture\a\b.txt becomes
                                            // a\b.txt. Each file is read whole into memory first.
                                            var entry = zip.CreateEntry(file.Substring(snapPath.Length + 1));
                                            var fileData = File.ReadAllBytes(file);
                                            using (var entryStream = entry.Open())
                                            using (var memStream = new MemoryStream(fileData))
                                                memStream.CopyTo(entryStream);
                                        }

                                        if (beSnapshot != null)
                                        {
                                            // The beupdate file goes in at the archive root under
                                            // its plain file name.
                                            zip.CreateEntryFromFile(beSnapshot.FullName, beSnapshot.Name);
                                        }
                                        else
                                        {
                                            // The archive is still uploaded, holding only the
                                            // snapshot files.
                                            TraceLog($"Log: No data.");
                                        }
                                    }
                                    server1Client.LaunchRenraVoForExe("log_and_capture", taskType, serverName, engineName, tapeScriptOutputMemoryStream, requestId, null);
                                }
                                TraceLog($"Log and Capture: Completed.");
                            }
                            catch (Exception ex)
                            {
                                TraceLog($"Log and Capture: {ex.Message}");
                                // Only the message survives the rethrow; the outer catch then
                                // reports the failure to the server.
                                throw new ApplicationException(ex.Message);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Program.TraceLog($"Launch RenraVo failed with exception: {ex.Message}");
                // The failure report sends log, which at this point holds "Run RenraVo ..." and
                // not the exception text. If this call itself throws, the exception escapes Main.
                server1Client.LaunchRenraVoForExe(null, taskType, serverName, engineName, null, requestId, log);
                // On this failure path the client is not closed before returning.
                Environment.ExitCode = 6;
                return;
            }
            Program.TraceLog($"Launch RenraVo completed for requestId: {requestId}");
            // The connection is closed only on the success path.
            server1Client?.Close();
            Environment.ExitCode = 0;
        }
    }
}
