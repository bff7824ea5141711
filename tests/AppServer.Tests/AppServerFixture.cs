using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Transactions;
using AppServer.BaseLayer;

namespace AppServer.Tests
{
    /// <summary>
    /// The application server started as README says (mono PelroRix.exe /console) from a copy of 106's build output,
    /// on free 127.0.0.1 ports, against the central database (Database/*.sql behind the SQL Server stand-in on
    /// 127.0.0.1:1433, as build-and-test.sh starts it; APPSERVER_TEST_SQL names another "host,port;database").
    /// Three users are made first: an administrator, a restricted user and a standard user, each in the database
    /// (zwebusers, which the server copies into the AzMan groups at start) and named in the copy's policy store
    /// (AzAccount). Stopped with Enter.
    /// </summary>
    public sealed class AppServerFixture : IDisposable
    {
        public const string AdminName = @"TEST\appadmin";
        public const string AdminSid = "S-1-5-21-2000-2000-2000-500";
        public const string ReaderName = @"TEST\appreader";
        public const string ReaderSid = "S-1-5-21-2000-2000-2000-1001";
        /// <summary>An account the web UI's tests add to a role themselves (not in zwebusers at first), named in the policy store.</summary>
        public const string OperatorName = @"TEST\appoperator";
        public const string OperatorSid = "S-1-5-21-2000-2000-2000-1002";
        public const string StandardName = @"TEST\appstandard";
        public const string StandardSid = "S-1-5-21-2000-2000-2000-1004";

        private readonly string _folder;
        private readonly string _connectionString;
        private readonly Process _server;
        private readonly StringWriter _output = new StringWriter();
        public Uri Address { get; }
        public Uri ReportsAddress { get; }
        /// <summary>The server's own store of Mono's file registry (MONO_REGISTRY_PATH), empty at start.</summary>
        public string RegistryRoot { get; }

        public AppServerFixture() : this(null)
        {
        }

        /// <summary>A server of its own, its PelroRix.exe.config first changed by <paramref name="configure"/>.</summary>
        internal AppServerFixture(Func<string, string> configure)
        {
            string sql = Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen";
            string dataSource = sql.Split(';')[0], database = sql.Split(';')[1];
            _connectionString = "Data Source=" + dataSource + ";Initial Catalog=" + database + ";User ID=sa;Password=Selrifen-1;Encrypt=False";
            AddUser(dataSource, database, AdminSid, AdminName, "Administrator", 0);
            AddUser(dataSource, database, ReaderSid, ReaderName, "Restricted User", 3);
            AddUser(dataSource, database, StandardSid, StandardName, "Standard User", 2);

            _folder = Path.Combine(Path.GetTempPath(), "appserver-tests-" + Guid.NewGuid().ToString("N"));
            CopyFolder(ServerBuildFolder(), _folder);
            int port = FreePort(), reportsPort = FreePort();
            string configPath = Path.Combine(_folder, "PelroRix.exe.config");
            string config = (configure ?? (c => c))(File.ReadAllText(configPath))
                .Replace("Data Source=127.0.0.1,1433;Initial Catalog=Selrifen;", "Data Source=" + dataSource + ";Initial Catalog=" + database + ";")
                .Replace("net.tcp://127.0.0.1:8010/", "net.tcp://127.0.0.1:" + port + "/")
                .Replace("net.tcp://127.0.0.1:8012/", "net.tcp://127.0.0.1:" + reportsPort + "/");
            File.WriteAllText(configPath, config);
            string storePath = Path.Combine(_folder, "PelroRixPolicyStore.xml");
            string store = File.ReadAllText(storePath).Replace("<AzApplication ",
                "<AzAccount Name=\"" + AdminName + "\" Sid=\"" + AdminSid + "\" />\n  <AzAccount Name=\"" + ReaderName + "\" Sid=\"" + ReaderSid + "\" />\n  <AzAccount Name=\"" + OperatorName + "\" Sid=\"" + OperatorSid + "\" />\n" +
                "  <AzAccount Name=\"" + StandardName + "\" Sid=\"" + StandardSid + "\" />\n  <AzApplication ");
            File.WriteAllText(storePath, store);
            RegistryRoot = Path.Combine(_folder, "registry");
            Address = new Uri("net.tcp://127.0.0.1:" + port + "/SelrifenServerService");
            ReportsAddress = new Uri("net.tcp://127.0.0.1:" + reportsPort + "/SelrifenServerService/Reports");

            _server = new Process
            {
                StartInfo = new ProcessStartInfo("mono", "PelroRix.exe /console")
                {
                    WorkingDirectory = _folder,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    EnvironmentVariables = { ["MONO_REGISTRY_PATH"] = RegistryRoot },
                },
            };
            var started = new ManualResetEventSlim();
            _server.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (_output) _output.WriteLine(e.Data);
                string log = Environment.GetEnvironmentVariable("APPSERVER_TEST_LOG");
                if (!string.IsNullOrEmpty(log)) lock (_output) File.AppendAllText(log, e.Data + Environment.NewLine);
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

        /// <summary>The server's log, Logs/AppServer.log beside it (AppServerLogger.config).</summary>
        public string Log()
        {
            using (var stream = new FileStream(Path.Combine(_folder, "Logs", "AppServer.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>Calls the server as the given user, whose name and SID go in the headers a gateway sends.</summary>
        public T Call<T>(string userName, string sid, Func<ISelrifenApplicationServer, T> call)
        {
            var factory = new ChannelFactory<ISelrifenApplicationServer>(Binding(), new EndpointAddress(Address));
            try
            {
                ISelrifenApplicationServer channel = factory.CreateChannel();
                using (new OperationContextScope((IContextChannel)channel))
                {
                    if (userName != null)
                    {
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("SelrifenUser", "urn:selrifen:auth", userName));
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("SelrifenSid", "urn:selrifen:auth", sid));
                    }
                    T result = call(channel);
                    ((IClientChannel)channel).Close();
                    return result;
                }
            }
            finally
            {
                factory.Abort();
            }
        }

        /// <summary>
        /// The binding the UI and tools name (NetTcpBinding_Server), as 106's PelroRix.exe.config serves it, with the web UI's
        /// timeouts (022 web.config: the alert calculation runs within the call). Built here, not read from App.config: the
        /// web UI's tests run in the runner's own AppDomain, which reads no test config.
        /// </summary>
        public static NetTcpBinding Binding() => new NetTcpBinding(SecurityMode.None)
        {
            MaxReceivedMessageSize = int.MaxValue,
            MaxBufferSize = int.MaxValue,
            SendTimeout = TimeSpan.FromMinutes(10),
            ReceiveTimeout = TimeSpan.FromMinutes(10),
            ReaderQuotas = { MaxStringContentLength = int.MaxValue, MaxArrayLength = int.MaxValue },
        };

        public T AsAdmin<T>(Func<ISelrifenApplicationServer, T> call) => Call(AdminName, AdminSid, call);

        public void AsAdmin(Action<ISelrifenApplicationServer> call) => Call<object>(AdminName, AdminSid, c => { call(c); return null; });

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
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>The id of a zone type, read from the database.</summary>
        public int ZoneTypeId(string name)
        {
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand("SELECT zonetype_id FROM zonetypes WHERE zonetypename = @name", connection))
            {
                command.Parameters.AddWithValue("@name", name);
                connection.Open();
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Runs SQL on the database the server uses, to make data the server's jobs rest on (a backup product). Outside
        /// any ambient transaction: after a call through Mono's WCF client the test thread holds one that is never
        /// committed, and the row would go with it.
        /// </summary>
        public void Execute(string sql, params SqlParameter[] parameters)
        {
            using (new TransactionScope(TransactionScopeOption.Suppress))
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Reads one value from the database the server uses (outside any ambient transaction, as Execute).</summary>
        public object Scalar(string sql, params SqlParameter[] parameters)
        {
            using (new TransactionScope(TransactionScopeOption.Suppress))
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>Reads rows from the database the server uses (outside any ambient transaction, as Execute), each its values.</summary>
        public List<object[]> Rows(string sql, params SqlParameter[] parameters)
        {
            var rows = new List<object[]>();
            using (new TransactionScope(TransactionScopeOption.Suppress))
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        rows.Add(values);
                    }
            }
            return rows;
        }

        private static void AddUser(string dataSource, string database, string sid, string name, string group, int groupId)
        {
            using (var connection = new SqlConnection("Data Source=" + dataSource + ";Initial Catalog=" + database + ";User ID=sa;Password=Selrifen-1;Encrypt=False"))
            using (var command = new SqlCommand("UmpAddWebUser", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("@sid", sid);
                command.Parameters.AddWithValue("@username", name);
                command.Parameters.AddWithValue("@groupname", group);
                command.Parameters.AddWithValue("@useremail", DBNull.Value);
                command.Parameters.AddWithValue("@lastaccessedreport_guid", DBNull.Value);
                command.Parameters.AddWithValue("@usergroup_id", groupId);
                command.Parameters.AddWithValue("@darkmode", false);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static string ServerBuildFolder()
        {
            // tests/AppServer.Tests/bin/<Configuration>/ -> 106_PelroRix/bin/<Configuration>/ (the tests' own folder: the web UI's
            // tests run in the runner's AppDomain, whose base is the runner's)
            string here = Path.GetDirectoryName(typeof(AppServerFixture).Assembly.Location);
            string configuration = Path.GetFileName(here);
            string root = Path.GetFullPath(Path.Combine(here, "..", "..", "..", ".."));
            return Path.Combine(root, "106_PelroRix", "bin", configuration);
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from))
                CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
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
