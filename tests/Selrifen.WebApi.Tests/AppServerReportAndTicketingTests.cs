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
        // A page size of 0 is no page size: the report comes back whole.
        Assert.Equal(rows.Count, (await http.GetFromJsonAsync<JsonElement>($"/v1/SavedReports/{guid}?pageSize=0")).GetProperty("data").GetArrayLength());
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
                ["customEndPoint"] = url, ["tableName"] = "incident", ["descriptionFieldName"] = "comments", ["failureThreshold"] = 5, ["failureThresholdSpecified"] = true,
                ["retryRequest"] = 2, ["retryRequestSpecified"] = true, ["retryInterval"] = 1, ["retryIntervalSpecified"] = true,
            };
            var updated = await (await http.PostAsJsonAsync("/api/Ticketing/UpdateTicketingInstance", instance)).Content.ReadFromJsonAsync<JsonElement>();
            Assert.True(updated.TryGetProperty("id", out var updatedId) && updatedId.GetInt32() == id, updated.ToString());
            string stored = (await http.GetFromJsonAsync<JsonElement>("/api/Ticketing/GetInstance?ticketingInstanceId=" + id)).ToString();
            Assert.Contains("(night)", stored);
            Assert.Contains("\"descriptionFieldName\":\"comments\"", stored);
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
    public async Task TicketingInstances_AreListed_AfterTheIncidentPullOfInstanceOne_AndAFailedPullIsAnErrorAtOnce()
    {
        // ServiceNow's table API: the account, its state labels, and the one open incident it lists (INC0010002 is gone).
        var (stub, url) = StartStub("GET /table/sys_user | 200 | users.json\nGET /table/sys_choice | 200 | states.json\nGET /table/incident | 200 | incidents.json\n",
            ("users.json", "{\"result\":[{\"sys_id\":\"6816f79cc0a8016401c5a33be04be441\",\"user_name\":\"selrifen\"}]}"),
            ("states.json", "{\"result\":[{\"value\":\"2\",\"label\":\"Work in progress\"}]}"),
            ("incidents.json", "{\"result\":[{\"sys_id\":\"a1\",\"number\":\"INC0010001\",\"state\":\"2\",\"active\":true,\"opened_at\":\"2026-12-01 10:00:00\",\"sys_updated_on\":\"2026-12-13 09:00:00\"}]}"));
        try
        {
            // The pull always runs for instance 1.
            string name = "Service desk " + Guid.NewGuid().ToString("N")[..8];
            _host.Exec("DELETE FROM zticket_incident WHERE snow_instance_id = 1", CommandType.Text);
            _host.Exec("DELETE FROM zticket_instance_api_connection WHERE snow_instance_api_connection_id = 1", CommandType.Text);
            _host.Exec("INSERT INTO zticket_instance_api_connection (snow_instance_api_connection_id, instance_name, display_name, user_name, user_name_open_incident, " +
                "typeintegration_id, sn_table_name, custom_endpoint, sync_withIncidentSystem, UTCTimeZone, retryRequest, retryInterval, last_check_datetime_utc) " +
                "VALUES (1, '127.0.0.1', @name, 'selrifen', 'selrifen', 1, 'incident', @url, 1, 1, 2, 1, '2026-12-01')", CommandType.Text, ("@name", name), ("@url", url));
            foreach (var (sysId, number) in new[] { ("a1", "INC0010001"), ("b2", "INC0010002") })
                _host.Exec("INSERT INTO zticket_incident (snow_instance_id, sn_table_name, sys_id, number, state, active) VALUES (1, 'incident', @sys, @number, 'New', 'True')",
                    CommandType.Text, ("@sys", sysId), ("@number", number));
            var http = await ApiClient();

            var listed = await http.GetFromJsonAsync<JsonElement>("/api/Ticketing/GetAllInstances");
            Assert.Contains(name, listed.GetProperty("instances").EnumerateArray().Select(i => i.GetProperty("displayName").GetString()));
            Assert.Equal("Work in progress", _host.Exec("SELECT state FROM zticket_incident WHERE snow_instance_id = 1 AND sys_id = 'a1'", CommandType.Text));
            Assert.Null(_host.Exec("SELECT number FROM zticket_incident WHERE snow_instance_id = 1 AND sys_id = 'b2'", CommandType.Text));

            // A pull that fails (nothing answers at the instance's address) is the server's own fault, which reaches the
            // web API at once (the test host's error page answers 500 naming it).
            _host.Exec("UPDATE zticket_instance_api_connection SET custom_endpoint = 'http://127.0.0.1:9' WHERE snow_instance_api_connection_id = 1", CommandType.Text);
            using var soon = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            var fault = await http.GetAsync("/api/Ticketing/GetAllInstances", soon.Token);
            Assert.Equal(HttpStatusCode.InternalServerError, fault.StatusCode);
            Assert.Contains("It was not possible to get the user_sys_id", await fault.Content.ReadAsStringAsync());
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
