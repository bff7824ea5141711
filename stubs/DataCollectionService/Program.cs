// Stand-in for the data collection service, the Windows service of a data collection server (not in the tree), as far as
// the backup server wizards need it: it takes the TestConnection requests queued for its host node (zrequests, queued by
// UmpTestServerConnection), runs each as that service runs a collection, through the data collection CLI's test
// connection (003: -tc -s <server> -e <its product's plugin> -r <request> -properties <the server's plugin properties>),
// and records the outcome on the request: in progress (1) while it runs, then done (0) or failed (2) with the message of
// the CLI's last error line. Usage:
//   mono DataCollectionService.exe --cli <Selrifen.DataCollection.CLI.exe> --database "<SqlClient connection string>"
//        [--hostnode <id, 1>] [--once]
// Without --once it looks for requests every second until its standard input ends.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace DataCollectionService
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string cli = null, database = null;
            int hostNode = 1;
            bool once = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--cli": cli = args[++i]; break;
                    case "--database": database = args[++i]; break;
                    case "--hostnode": hostNode = int.Parse(args[++i]); break;
                    case "--once": once = true; break;
                }
            }
            if (cli == null || database == null)
            {
                Console.Error.WriteLine("usage: DataCollectionService --cli <Selrifen.DataCollection.CLI.exe> --database <connection string> [--hostnode <id>] [--once]");
                return 2;
            }
            bool stopped = false;
            if (!once) new Thread(() => { Console.In.ReadToEnd(); stopped = true; }) { IsBackground = true }.Start();
            Console.WriteLine("Data collection service stand-in for host node " + hostNode);
            do
            {
                foreach (var request in Pending(database, hostNode))
                    Run(database, cli, request);
                if (!once) Thread.Sleep(1000);
            } while (!once && !stopped);
            return 0;
        }

        private sealed class Request
        {
            public int Id;
            public string Server, Plugin, Properties;
        }

        private static List<Request> Pending(string database, int hostNode)
        {
            var requests = new List<Request>();
            using (var connection = new SqlConnection(database))
            {
                connection.Open();
                var command = new SqlCommand("SELECT r.request_id, s.serverfqname, p.productname, s.pluginproperties FROM zrequests r " +
                    "JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id JOIN servers s ON s.server_id = r.server_id " +
                    "JOIN backupproducts p ON p.product_id = s.product_id " +
                    "WHERE t.commandtype = 'TestConnection' AND r.statuscode = 3 AND r.hostnode_id = @host ORDER BY r.request_id", connection);
                command.Parameters.AddWithValue("@host", hostNode);
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        requests.Add(new Request { Id = reader.GetInt32(0), Server = reader.GetString(1), Plugin = reader.GetString(2), Properties = reader.IsDBNull(3) ? "" : reader.GetString(3) });
            }
            return requests;
        }

        private static void Run(string database, string cli, Request request)
        {
            Update(database, request.Id, 1, null);
            Console.WriteLine("Request " + request.Id + ": test connection of " + request.Plugin + " server " + request.Server);
            string work = Path.Combine(Path.GetTempPath(), "dcs-request-" + request.Id + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                string properties = Path.Combine(work, "properties.xml");
                File.WriteAllText(properties, string.IsNullOrEmpty(request.Properties) ? "<PluginProperties/>" : request.Properties);
                var start = new ProcessStartInfo("mono", string.Join(" ", new[] { cli, "-tc", "-s", request.Server, "-e", request.Plugin, "-r", request.Id.ToString(),
                    "-properties", properties, "-snapshotdir", Path.Combine(work, "snapshot") }.Select(a => "\"" + a + "\"")))
                {
                    UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(cli),
                };
                using (var process = Process.Start(start))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd() + error.Result;
                    process.WaitForExit();
                    var lines = output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
                    // The CLI ends a failed run with its errors, outermost first: "<ExceptionType>: <message>".
                    var failure = lines.Select(l => Regex.Match(l, @"^\w*Exception: (.+)$")).FirstOrDefault(m => m.Success);
                    if (process.ExitCode == 0)
                        Update(database, request.Id, 0, lines.LastOrDefault() ?? "");
                    else
                        Update(database, request.Id, 2, failure?.Groups[1].Value ?? lines.LastOrDefault() ?? "Test connection failed (exit code " + process.ExitCode + ").");
                }
            }
            catch (Exception e)
            {
                Update(database, request.Id, 2, e.Message);
            }
            finally
            {
                try { Directory.Delete(work, true); } catch (IOException) { }
            }
        }

        private static void Update(string database, int requestId, int status, string message)
        {
            using (var connection = new SqlConnection(database))
            {
                connection.Open();
                var command = new SqlCommand("UPDATE zrequests SET statuscode = @status, errormessagetext = @message WHERE request_id = @id", connection);
                command.Parameters.AddWithValue("@status", status);
                command.Parameters.AddWithValue("@message", (object)message ?? DBNull.Value);
                command.Parameters.AddWithValue("@id", requestId);
                command.ExecuteNonQuery();
            }
        }
    }
}
