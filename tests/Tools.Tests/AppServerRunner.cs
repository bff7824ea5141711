using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using AppServer.BaseLayer;

// Each runner points the database's WcfEndpointUri at its own server while it runs: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tools.Tests
{
    // The application server as AppServer.Tests' fixture starts it (mono PelroRix.exe /console from a copy of 106's
    // output, on a free 127.0.0.1 port), with the tools' account (their .exe.config's clientIdentityStandIn) made an
    // administrator in zwebusers and the copy's policy store; the central database's WcfEndpointUri points at it while
    // it runs (then the old value, or none, is put back). The tools find it through the registry folder RegistryRoot
    // (MONO_REGISTRY_PATH), as RemoteWcfHelpers reads it. Stopped with Enter.
    internal sealed class AppServerRunner : IDisposable
    {
        public const string ToolUser = @"SELRIFEN\SelrifenService";
        public const string ToolSid = "S-1-5-21-3000-3000-3000-1000";

        private readonly string _folder;
        private readonly Process _server;
        private readonly string _oldUri;
        private readonly string _uri;
        private readonly StringWriter _output = new StringWriter();
        public string RegistryRoot { get; }

        public AppServerRunner()
        {
            Exec("UmpAddWebUser", CommandType.StoredProcedure, ("@sid", ToolSid), ("@username", ToolUser), ("@groupname", "Administrator"),
                ("@useremail", DBNull.Value), ("@lastaccessedreport_guid", DBNull.Value), ("@usergroup_id", 0), ("@darkmode", false));

            _folder = ToolRunner.NewTempFolder();
            CopyFolder(Path.Combine(ToolRunner.ToolFolder("106_PelroRix")), Path.Combine(_folder, "server"));
            string server = Path.Combine(_folder, "server");
            int port = FreePort(), reportsPort = FreePort();
            string configPath = Path.Combine(server, "PelroRix.exe.config");
            File.WriteAllText(configPath, File.ReadAllText(configPath)
                .Replace("Data Source=127.0.0.1,1433;Initial Catalog=Selrifen;", "Data Source=" + ToolRunner.DataSource + ";Initial Catalog=" + ToolRunner.DatabaseName + ";")
                .Replace("net.tcp://127.0.0.1:8010/", "net.tcp://127.0.0.1:" + port + "/")
                .Replace("net.tcp://127.0.0.1:8012/", "net.tcp://127.0.0.1:" + reportsPort + "/"));
            string storePath = Path.Combine(server, "PelroRixPolicyStore.xml");
            File.WriteAllText(storePath, File.ReadAllText(storePath).Replace("<AzApplication ",
                "<AzAccount Name=\"" + ToolUser + "\" Sid=\"" + ToolSid + "\" />\n  <AzApplication "));

            RegistryRoot = Path.Combine(_folder, "registry");
            ToolRunner.WriteRegistryKey(RegistryRoot, @"SOFTWARE\DalneNo\DCS\Install", ("ServerName", ToolRunner.DataSource.Split(',')[0]),
                ("Instance", "," + ToolRunner.DataSource.Split(',')[1]), ("DatabaseName", ToolRunner.DatabaseName), ("DbAuthType", "1"), ("UserName", "sa"),
                ("UserPassword", Common.Crypto.AESEncryption.Encrypt("Selrifen-1", "ENCRYPTION_KEY_PLACEHOLDER")));
            ToolRunner.WriteRegistryKey(RegistryRoot, @"SOFTWARE\DalneNo\DCS\Options", ("DatabaseName", ToolRunner.DatabaseName));

            _oldUri = Exec("SELECT paramvalue FROM zparams WHERE paramname = 'WcfEndpointUri'", CommandType.Text) as string;
            if (_oldUri == null) Exec("INSERT INTO zparams (paramname, paramvalue) VALUES ('WcfEndpointUri', '')", CommandType.Text);
            _uri = "net.tcp://127.0.0.1:" + port + "/SelrifenServerService";
            Exec("UPDATE zparams SET paramvalue = @uri WHERE paramname = 'WcfEndpointUri'", CommandType.Text, ("@uri", _uri));

            _server = new Process
            {
                StartInfo = new ProcessStartInfo("mono", "PelroRix.exe /console")
                {
                    WorkingDirectory = server, UseShellExecute = false,
                    RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                    // The server's registry (the encryption key it writes and reads) is the runner's, not this machine's.
                    EnvironmentVariables = { ["MONO_REGISTRY_PATH"] = RegistryRoot },
                },
            };
            var started = new ManualResetEventSlim();
            _server.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (_output) _output.WriteLine(e.Data);
                if (e.Data.Contains("Service is started as console") || e.Data.Contains("Failed to start PelroRix")) started.Set();
            };
            _server.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.WriteLine(e.Data); };
            _server.Start();
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();
            if (!started.Wait(TimeSpan.FromSeconds(90)) || !Output.Contains("Service is started as console"))
            {
                Dispose();
                throw new InvalidOperationException("PelroRix did not start:\n" + Output);
            }
        }

        public string Output { get { lock (_output) return _output.ToString(); } }

        // Calls the server as the tools' account, through the endpoint behaviour the tools' configs name
        // (stubs/WcfClientIdentity: the identity headers, and no transaction flow left open on the calling thread).
        public T Call<T>(Func<ISelrifenApplicationServer, T> call)
        {
            var factory = new ChannelFactory<ISelrifenApplicationServer>(new NetTcpBinding(SecurityMode.None), new EndpointAddress(_uri));
            factory.Endpoint.Behaviors.Add(new WcfClientIdentity.ClientIdentityBehavior(ToolUser, ToolSid));
            try
            {
                return call(factory.CreateChannel());
            }
            finally
            {
                factory.Abort();
            }
        }

        public void Dispose()
        {
            try
            {
                if (!_server.HasExited)
                {
                    _server.StandardInput.WriteLine();
                    if (!_server.WaitForExit(20000)) _server.Kill();
                }
            }
            catch (InvalidOperationException) { }
            if (_oldUri == null) Exec("DELETE FROM zparams WHERE paramname = 'WcfEndpointUri'", CommandType.Text);
            else Exec("UPDATE zparams SET paramvalue = @uri WHERE paramname = 'WcfEndpointUri'", CommandType.Text, ("@uri", _oldUri));
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        public static object Exec(string sql, CommandType type, params (string Name, object Value)[] parameters)
        {
            using (var connection = new SqlConnection(ToolRunner.Database))
            using (var command = new SqlCommand(sql, connection) { CommandType = type })
            {
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        // Inserts a row and returns its identity.
        public static int Insert(string sql, params (string Name, object Value)[] parameters) =>
            Convert.ToInt32(Exec(sql + "; SELECT SCOPE_IDENTITY()", CommandType.Text, parameters));

        public static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from)) CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
