using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

// The tests share the central database's zcustomreports: the report index run reads every exported report, so
// another test's report must not be deleted while it runs. The tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PriveTec.Tests
{
    // One run of the report generator as README starts it: a copy of its bin folder whose .exe.config
    // points the mail at a local SMTP receiver, the DCS registry settings (Mono's file registry) naming
    // the central database (the SQL Server stand-in; APPSERVER_TEST_SQL="host,port;database" names
    // another), and the mail the receiver got.
    internal sealed class ReportGeneratorRun : IDisposable
    {
        private static readonly string[] Sql = (Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen").Split(';');
        public static readonly string ConnectionString = "Data Source=" + Sql[0] + ";Initial Catalog=" + Sql[1] + ";User ID=sa;Password=Selrifen-1;Encrypt=False";

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "privetec-tests-" + Guid.NewGuid().ToString("N"));
        public string ExportFolder => Path.Combine(Folder, "export");
        public readonly List<string> Mails = new List<string>();
        private readonly TcpListener _smtp = new TcpListener(IPAddress.Loopback, 0);

        public ReportGeneratorRun()
        {
            string bin = Folder + "/bin";
            Directory.CreateDirectory(ExportFolder);
            Copy(Path.Combine(RepoRoot, "121_PriveTec", "bin", Configuration), bin);
            _smtp.Start();
            string config = Path.Combine(bin, "PriveTec.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("port=\"25\"", "port=\"" + ((IPEndPoint)_smtp.LocalEndpoint).Port + "\""));
            WriteRegistryKey(@"SOFTWARE\DalneNo\DCS\Install", ("ServerName", Sql[0]), ("Instance", ""), ("DatabaseName", Sql[1]),
                ("UserName", "sa"), ("UserPassword", Common.Crypto.AESEncryption.Encrypt("Selrifen-1", "ENCRYPTION_KEY_PLACEHOLDER")));
            WriteRegistryKey(@"SOFTWARE\DalneNo\DCS\Options", ("EmailServer", "127.0.0.1"), ("EmailFrom", "reports@example.com"));
            Task.Run(ReceiveMails);
        }

        public (int ExitCode, string Output) Run(string arguments)
        {
            var psi = new ProcessStartInfo("mono", "PriveTec.exe " + arguments)
            {
                WorkingDirectory = Folder + "/bin", UseShellExecute = false,
                RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true,
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Folder + "/registry";
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Close();
                // Both streams are read aside, so that a run that does not end meets the timeout.
                var err = p.StandardError.ReadToEndAsync();
                var output = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("PriveTec.exe did not end"); }
                return (p.ExitCode, output.Result + err.Result);
            }
        }

        public static object Exec(string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                return command.ExecuteScalar();
            }
        }

        // A minimal SMTP receiver: answers every command, keeps each message's DATA.
        private async Task ReceiveMails()
        {
            while (true)
            {
                TcpClient client;
                try { client = await _smtp.AcceptTcpClientAsync(); } catch (Exception) { return; }
                using (client)
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.ASCII))
                using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("220 stand-in");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string command = line.ToUpperInvariant();
                        if (command.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 end with .");
                            var message = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".") message.AppendLine(line);
                            lock (Mails) Mails.Add(message.ToString());
                            writer.WriteLine("250 queued");
                        }
                        else if (command.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
            }
        }

        private void WriteRegistryKey(string hklmPath, params (string Name, string Value)[] values)
        {
            string dir = Path.Combine(new[] { Folder, "registry", "LocalMachine" }.Concat(hklmPath.ToLowerInvariant().Split('\\')).ToArray());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), new XElement("values", values.Select(v => new XElement("value",
                new XAttribute("name", v.Name), new XAttribute("type", "string"), v.Value))).ToString());
        }

        private static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Selrifen.sln"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        private static string Configuration => new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).Name;

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        public void Dispose()
        {
            _smtp.Stop();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
