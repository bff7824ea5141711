using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using AppServerReference;
using CommandType = System.Data.CommandType;
using Xunit;

namespace Selrifen.WebApi.Tests;

/// <summary>
/// More of the web API's jobs against a running application server (AppServerHost): saved reports, ticketing instances
/// and the account admin count, each from an HTTP call through the controller and the WCF client to the server.
/// </summary>
[Collection("AppServer")]
public class AppServerReportAndTicketingTests
{
    private static readonly Guid ZonesReport = new("db48690d-f2e1-437f-be3e-14db6c4cd379");

    private readonly AppServerHost _host;

    public AppServerReportAndTicketingTests(AppServerHost host) => _host = host;

    [Fact]
    public async Task SavedReports_AreListed_AndOnesDataIsItsReportsRows()
    {
        string type = "WebApiSites" + Guid.NewGuid().ToString("N")[..8];
        _host.Exec("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web API saved report test')", CommandType.Text, ("@type", type));
        foreach (string zone in new[] { "Lyon" })
            _host.Exec("INSERT INTO zones (zonename, fqzonename, zonetype_id) SELECT @zone, @fq, zonetype_id FROM zonetypes WHERE zonetypename = @type", CommandType.Text,
                ("@zone", zone), ("@fq", type + "\\" + zone), ("@type", type));
        int lyon = Convert.ToInt32(_host.Exec("SELECT z.zone_id FROM zones z JOIN zonetypes t ON t.zonetype_id = z.zonetype_id WHERE t.zonetypename = @type AND z.zonename = 'Lyon'",
            CommandType.Text, ("@type", type)));

        // The report saved through the server, as the UI saves it (the Zones Administration report, with a criterion).
        string name = "Lyon only " + type;
        var guid = Guid.NewGuid();
        using (var server = new ServerClient(ServerClient.EndpointConfiguration.NetTcpBinding_Server))
            await server.SaveReportAsync(new SavedReport
            {
                reportderivedtype_id = Convert.ToInt32(_host.Exec("SELECT reportderivedtype_id FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = @g", CommandType.Text, ("@g", ZonesReport.ToString()))),
                reportderivedtype_idSpecified = true,
                reportderivedtype_guid = ZonesReport.ToString(),
                savedreport_name = name,
                savedreport_guid = guid.ToString(),
                AccessSettings = -1, AccessSettingsSpecified = true,
                criteria = [new() { Key = "Zones", Value = new QueryCriteriaItem { Name = "Zones", Qualifier = "", Values = [lyon] } }],
            }, false);
        var http = await _host.ClientWithToken();

        var listed = (await http.GetFromJsonAsync<JsonElement>("/v1/SavedReports")).GetProperty("values").EnumerateArray();
        Assert.Equal(name, listed.Single(r => string.Equals(r.GetProperty("reportId").GetString(), guid.ToString(), StringComparison.OrdinalIgnoreCase)).GetProperty("name").GetString());

        var report = await http.GetFromJsonAsync<JsonElement>("/v1/SavedReports/" + guid);
        Assert.Equal(name, report.GetProperty("name").GetString());
        var rows = report.GetProperty("data").EnumerateArray().Select(r => r.ToString()).ToList();
        Assert.Contains(rows, r => r.Contains(type + "\\\\Lyon"));
        // A report nobody saved is the server's error, not data.
        Assert.Equal(HttpStatusCode.InternalServerError, (await http.GetAsync("/v1/SavedReports/" + Guid.NewGuid())).StatusCode);
    }

    /// <summary>A vendor's REST API stood in for by stubs/HttpStub, answering from these routes and files; its address.</summary>
    private static (System.Diagnostics.Process Stub, string Url) StartStub(string routes, params (string Name, string Text)[] files)
    {
        string folder = Path.Combine(Path.GetTempPath(), "webapi-stub-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "routes.txt"), routes);
        foreach (var (name, text) in files) File.WriteAllText(Path.Combine(folder, name), text);
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Selrifen.sln"))) root = Path.GetDirectoryName(root)!;
        var stub = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet",
            $"\"{Path.Combine(root, "stubs", "HttpStub", "bin", "Release", "HttpStub.dll")}\" --folder \"{folder}\"") { RedirectStandardOutput = true })!;
        string? line;
        while ((line = stub.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening on ")) { }
        stub.Exited += (_, _) => { try { Directory.Delete(folder, true); } catch (IOException) { } };
        stub.EnableRaisingEvents = true;
        return (stub, line!.Substring("Listening on ".Length).TrimEnd('/'));
    }

    [Fact]
    public async Task TicketingInstance_IsUpdatedWithTheBackendsUserId_AndTested()
    {
        // ServiceNow (through a custom end point): its user table names the account "selrifen".
        var (stub, url) = StartStub("GET /table/sys_user | 200 | users.json | Content-Type: application/json\n",
            ("users.json", "{\"result\":[{\"sys_id\":\"6816f79cc0a8016401c5a33be04be441\",\"user_name\":\"selrifen\"}]}"));
        try
        {
            string name = "Service desk " + Guid.NewGuid().ToString("N")[..8];
            int id;
            using (var server = new ServerClient(ServerClient.EndpointConfiguration.NetTcpBinding_Server))
                id = (await server.AddTicketingInstanceAsync(new TicketingInstanceApiConnection
                {
                    InstanceName = "127.0.0.1", DisplayName = name, TypeIntegration = 7, TypeIntegrationSpecified = true, UserName = "selrifen",
                    UserNameOpenIncident = "selrifen", CustomEndPoint = "http://127.0.0.1:9/events", FailureThreshold = 3, FailureThresholdSpecified = true,
                })).AddTicketingInstanceResult;
            var http = await ApiClient();

            var instance = new Dictionary<string, object>
            {
                ["instanceId"] = id, ["instanceIdSpecified"] = true, ["typeIntegration"] = 1, ["typeIntegrationSpecified"] = true,
                ["instanceName"] = "127.0.0.1", ["displayName"] = name + " (night)", ["userName"] = "selrifen", ["userNameOpenIncident"] = "selrifen",
                ["customEndPoint"] = url, ["tableName"] = "incident", ["failureThreshold"] = 5, ["failureThresholdSpecified"] = true,
                ["retryRequest"] = 2, ["retryRequestSpecified"] = true, ["retryInterval"] = 1, ["retryIntervalSpecified"] = true,
            };
            var updated = await (await http.PostAsJsonAsync("/api/Ticketing/UpdateTicketingInstance", instance)).Content.ReadFromJsonAsync<JsonElement>();
            Assert.True(updated.TryGetProperty("id", out var updatedId) && updatedId.GetInt32() == id, updated.ToString());
            string stored = (await http.GetFromJsonAsync<JsonElement>("/api/Ticketing/GetInstance?ticketingInstanceId=" + id)).ToString();
            Assert.Contains("(night)", stored);
            Assert.Contains("\"userSysId\":\"6816f79cc0a8016401c5a33be04be441\"", stored);

            var tested = await (await http.PostAsJsonAsync("/api/Ticketing/TestTicketingConnection", instance)).Content.ReadFromJsonAsync<JsonElement>();
            Assert.Equal("Connection to the server succeeded.", tested.GetProperty("result").GetString());
        }
        finally
        {
            stub.Kill();
            stub.WaitForExit();
        }
    }

    [Fact]
    public async Task AccountAdminCount_IsTheSupportAccountsUsersAtSalesforce()
    {
        // Salesforce's REST API, at the address the config param CustomerSupportBaseUrl names.
        var (stub, url) = StartStub("POST /services/oauth2/token | 200 | token.json | Content-Type: application/json\n" +
            "GET /services/data/v57.0/query | 200 | users.json | Content-Type: application/json | header Authorization: Bearer sf-token\n",
            ("token.json", "{\"access_token\":\"sf-token\",\"token_type\":\"Bearer\"}"),
            ("users.json", "{\"records\":[{\"Id\":\"005B\",\"Username\":\"zoe@example.test\"},{\"Id\":\"005A\",\"Username\":\"adam@example.test\"}]}"));
        try
        {
            foreach (var (name, value) in new[] { ("CustomerSupportBaseUrl", url), ("CustomerSupportAccountId", "001ACME"),
                         ("CustomerSupportClientId", "client"), ("CustomerSupportUserName", "support@example.test") })
            {
                _host.Exec("DELETE FROM zparams WHERE paramname = @name", CommandType.Text, ("@name", name));
                _host.Exec("INSERT INTO zparams (paramname, paramvalue) VALUES (@name, @value)", CommandType.Text, ("@name", name), ("@value", value));
            }
            var http = await ApiClient();

            var reply = await http.GetFromJsonAsync<JsonElement>("/api/Account/GetAdminCount");
            Assert.True(reply.TryGetProperty("getAccountUsersInfoResult", out var info), reply.ToString());
            Assert.Equal(["adam@example.test", "zoe@example.test"], info.GetProperty("users").EnumerateArray().Select(u => u.GetProperty("username").GetString()));
            Assert.Equal("", info.GetProperty("errorMessage").GetString());
        }
        finally
        {
            stub.Kill();
            stub.WaitForExit();
        }
    }

    /// <summary>A client of the /api controllers, for the web API's own account.</summary>
    private async Task<HttpClient> ApiClient()
    {
        var http = await _host.ClientWithToken();
        http.DefaultRequestHeaders.Add("ProductUserSID", AppServerHost.ApiSid);
        return http;
    }
}
