using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.WebApi.IoC.Repositories;
using Xunit;

// Each web API the tests start points the process-wide WCF client settings at its own configuration
// (AppServerClient.Configure): test classes run one after another, so none takes another's settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selrifen.WebApi.Tests;

[CollectionDefinition("AppServer")]
public class AppServerCollection : ICollectionFixture<AppServerHost> { }

/// <summary>
/// The application server started as README says (mono PelroRix.exe /console, from a copy of 106's Release output, on
/// free 127.0.0.1 ports, as tests/AppServer.Tests' fixture does) against the central database behind the SQL Server
/// stand-in (APPSERVER_TEST_SQL names another "host,port;database"), with the web API's account (appsettings.json
/// AppServer:User/Sid) an administrator in zwebusers and the copy's policy store; and the web API started by its own
/// Program, pointed at it (AppServer:NetTcpAddress, as the environment variable AppServer__NetTcpAddress). /v1/Token
/// issues tokens only on a licensed installation, and no licence can be made here: the jobs begin behind it, with a
/// token signed as the web API's Jwt settings say.
/// </summary>
public sealed class AppServerHost : IDisposable
{
    public const string ApiUser = @"SELRIFEN\SelrifenWebApi";
    public const string ApiSid = "S-1-5-21-3000-3000-3000-1145";
    public const string ClientId = "webapi-tests";
    public const string ClientSecret = "webapi-tests-secret";

    private readonly string _folder;
    private readonly Process _server;
    private readonly StringWriter _output = new();
    public string ConnectionString { get; }
    public string DataSource { get; }
    public string Database { get; }
    /// <summary>The folder the server's copy runs in.</summary>
    public string Folder => _folder;
    public string Address { get; }
    public WebApplicationFactory<Program> Api { get; }

    public AppServerHost()
    {
        string sql = Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen";
        string dataSource = DataSource = sql.Split(';')[0], database = Database = sql.Split(';')[1];
        ConnectionString = "Data Source=" + dataSource + ";Initial Catalog=" + database + ";User ID=sa;Password=Selrifen-1;Encrypt=False";
        Exec("UmpAddWebUser", CommandType.StoredProcedure, ("@sid", ApiSid), ("@username", ApiUser), ("@groupname", "Administrator"),
            ("@useremail", DBNull.Value), ("@lastaccessedreport_guid", DBNull.Value), ("@usergroup_id", 0), ("@darkmode", false));

        _folder = Path.Combine(Path.GetTempPath(), "webapi-tests-" + Guid.NewGuid().ToString("N"));
        CopyFolder(Path.Combine(RepoRoot(), "106_PelroRix", "bin", "Release"), _folder);
        int port = FreePort(), reportsPort = FreePort();
        string configPath = Path.Combine(_folder, "PelroRix.exe.config");
        File.WriteAllText(configPath, File.ReadAllText(configPath)
            .Replace("Data Source=127.0.0.1,1433;Initial Catalog=Selrifen;", "Data Source=" + dataSource + ";Initial Catalog=" + database + ";")
            .Replace("net.tcp://127.0.0.1:8010/", "net.tcp://127.0.0.1:" + port + "/")
            .Replace("net.tcp://127.0.0.1:8012/", "net.tcp://127.0.0.1:" + reportsPort + "/"));
        string storePath = Path.Combine(_folder, "PelroRixPolicyStore.xml");
        File.WriteAllText(storePath, File.ReadAllText(storePath).Replace("<AzApplication ",
            "<AzAccount Name=\"" + ApiUser + "\" Sid=\"" + ApiSid + "\" />\n  <AzApplication "));
        Address = "net.tcp://127.0.0.1:" + port + "/SelrifenServerService";

        _server = new Process
        {
            StartInfo = new ProcessStartInfo("mono", "PelroRix.exe /console")
            {
                WorkingDirectory = _folder, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            },
        };
        var started = new ManualResetEventSlim();
        _server.OutputDataReceived += (s, e) =>
        {
            if (e.Data == null) return;
            lock (_output) _output.WriteLine(e.Data);
            string? log = Environment.GetEnvironmentVariable("APPSERVER_TEST_LOG");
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

        // For every web API this process starts: the WCF client's settings are the process's (AppServerClient.Configure).
        Environment.SetEnvironmentVariable("AppServer__NetTcpAddress", Address);
        Api = new WebApplicationFactory<Program>();

        // The API client as the UI stores it, through the application server (the secret encrypted).
        using var scope = Api.Services.CreateScope();
        var configParams = scope.ServiceProvider.GetRequiredService<IConfigParamRepository>();
        configParams.UpdateConfigParam("ApiClientId", ClientId, false).GetAwaiter().GetResult();
        configParams.UpdateConfigParam("ApiClientSecret", ClientSecret, true).GetAwaiter().GetResult();
        configParams.UpdateConfigParam("ApiClientStatus", "true", false).GetAwaiter().GetResult();
    }

    public string Output { get { lock (_output) return _output.ToString(); } }

    /// <summary>A client of the web API holding a bearer token for the API client the configuration parameters name,
    /// signed with the web API's Jwt settings (as /v1/Token signs it once the installation is licensed).</summary>
    public Task<HttpClient> ClientWithToken()
    {
        var http = Api.CreateClient();
        var jwt = Api.Services.GetRequiredService<IConfiguration>().GetSection("Jwt");
        var token = new JwtSecurityToken(jwt["Issuer"], jwt["Audience"], [new Claim(ClaimTypes.Name, ClientId)],
            expires: DateTime.UtcNow.AddMinutes(10),
            signingCredentials: new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwt["Key"]!)), SecurityAlgorithms.HmacSha256));
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", new JwtSecurityTokenHandler().WriteToken(token));
        return Task.FromResult(http);
    }

    /// <summary>Runs SQL on the server's database to make the data a job rests on; returns the first value.</summary>
    public object? Exec(string sql, CommandType type, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(ConnectionString);
        using var command = new SqlCommand(sql, connection) { CommandType = type };
        foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
        connection.Open();
        return command.ExecuteScalar();
    }

    public void Dispose()
    {
        Api?.Dispose();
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

    private static string RepoRoot()
    {
        string? dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Selrifen.sln"))) dir = Path.GetDirectoryName(dir);
        return dir ?? throw new InvalidOperationException("Selrifen.sln not found above " + AppContext.BaseDirectory);
    }

    private static void CopyFolder(string from, string to)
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
