using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using AppServerReference;
using CommandType = System.Data.CommandType;
using Xunit;

namespace Selrifen.WebApi.Tests;

/// <summary>
/// Web API jobs whose values cross the WCF wire in the proxy's form of the server's contract (saved report criteria, clients
/// by name, ticketing types, the debug files' zip) and deleting a ticketing instance, against a running application server
/// (AppServerHost).
/// </summary>
[Collection("AppServer")]
public class AppServerWireTests
{
    private static readonly Guid ZonesReport = new("db48690d-f2e1-437f-be3e-14db6c4cd379");
    private static readonly Guid IgnoreRangesReport = new("729aa741-fa31-4488-8a3a-5db6fba864c7");

    private readonly AppServerHost _host;

    public AppServerWireTests(AppServerHost host) => _host = host;

    private async Task<HttpClient> ApiClient()
    {
        var http = await _host.ClientWithToken();
        http.DefaultRequestHeaders.Add("ProductUserSID", AppServerHost.ApiSid);
        return http;
    }

    [Fact]
    public async Task SavedReport_FilteredToTwoOfFourZones_ReturnsThoseTwo()
    {
        string type = "WebApiWire" + Guid.NewGuid().ToString("N")[..8];
        _host.Exec("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web API criteria test')", CommandType.Text, ("@type", type));
        var ids = new Dictionary<string, int>();
        foreach (string zone in new[] { "Lyon", "Nantes", "Lille", "Brest" })
        {
            _host.Exec("INSERT INTO zones (zonename, fqzonename, zonetype_id) SELECT @zone, @fq, zonetype_id FROM zonetypes WHERE zonetypename = @type", CommandType.Text,
                ("@zone", zone), ("@fq", type + "\\" + zone), ("@type", type));
            ids[zone] = Convert.ToInt32(_host.Exec("SELECT z.zone_id FROM zones z JOIN zonetypes t ON t.zonetype_id = z.zonetype_id WHERE t.zonetypename = @type AND z.zonename = @zone",
                CommandType.Text, ("@type", type), ("@zone", zone)));
        }
        var guid = Guid.NewGuid();
        using (var server = new ServerClient(ServerClient.EndpointConfiguration.NetTcpBinding_Server))
            await server.SaveReportAsync(new SavedReport
            {
                reportderivedtype_id = Convert.ToInt32(_host.Exec("SELECT reportderivedtype_id FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = @g", CommandType.Text, ("@g", ZonesReport.ToString()))),
                reportderivedtype_idSpecified = true,
                reportderivedtype_guid = ZonesReport.ToString(),
                savedreport_name = "Two zones " + type,
                savedreport_guid = guid.ToString(),
                AccessSettings = -1, AccessSettingsSpecified = true,
                criteria = [new() { Key = "Zones", Value = new QueryCriteriaItem { Name = "Zones", Qualifier = "", Values = [ids["Lyon"], ids["Lille"]] } }],
            }, false);
        var http = await _host.ClientWithToken();

        var rows = (await http.GetFromJsonAsync<JsonElement>("/v1/SavedReports/" + guid)).GetProperty("data").EnumerateArray().Select(r => r.ToString()).ToList();

        Assert.Contains(rows, r => r.Contains(type + "\\\\Lyon"));
        Assert.Contains(rows, r => r.Contains(type + "\\\\Lille"));
        Assert.DoesNotContain(rows, r => r.Contains(type + "\\\\Nantes") || r.Contains(type + "\\\\Brest"));
    }

    [Fact]
    public async Task SavedReport_ForTwoClientNames_AnswersThoseClientsRows()
    {
        string suffix = Guid.NewGuid().ToString("N")[..8];
        foreach (string client in new[] { "alpha", "beta", "gamma" })
        {
            _host.Exec("INSERT INTO clients (server_id, clientfqname) VALUES (0, @name)", CommandType.Text, ("@name", client + "." + suffix));
            _host.Exec("INSERT INTO backupclientignore (client_id, ignorerange_id, backupstartdatetime, backupenddatetime, comment) " +
                "SELECT client_id, 0, '2024-03-01', '2024-03-02', @comment FROM clients WHERE clientfqname = @name", CommandType.Text,
                ("@name", client + "." + suffix), ("@comment", "range of " + client + " " + suffix));
        }
        // The Ignore Ranges report saved with no clients of its own: the names given pick its rows.
        var guid = Guid.NewGuid();
        using (var server = new ServerClient(ServerClient.EndpointConfiguration.NetTcpBinding_Server))
            await server.SaveReportAsync(new SavedReport
            {
                reportderivedtype_id = Convert.ToInt32(_host.Exec("SELECT reportderivedtype_id FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = @g", CommandType.Text, ("@g", IgnoreRangesReport.ToString()))),
                reportderivedtype_idSpecified = true,
                reportderivedtype_guid = IgnoreRangesReport.ToString(),
                savedreport_name = "Ranges by name " + suffix,
                savedreport_guid = guid.ToString(),
                AccessSettings = -1, AccessSettingsSpecified = true,
                criteria = [],
            }, false);
        var http = await _host.ClientWithToken();

        var rows = (await http.GetFromJsonAsync<JsonElement>($"/v1/SavedReports/{guid}?backupClientNames=alpha.{suffix}&backupClientNames=GAMMA.{suffix}"))
            .GetProperty("data").EnumerateArray().Select(r => r.ToString()).ToList();

        Assert.Equal(2, rows.Count);
        Assert.Contains(rows, r => r.Contains("range of alpha " + suffix));
        Assert.Contains(rows, r => r.Contains("range of gamma " + suffix));
    }

    [Fact]
    public async Task TicketingTypes_AreTheServersTypes()
    {
        var http = await ApiClient();

        var types = (await http.GetFromJsonAsync<JsonElement>("/api/Ticketing/GetListTypeIntegrationTicketingSystem")).GetProperty("integrations").EnumerateArray().ToList();
        Assert.Equal(Convert.ToInt32(_host.Exec("SELECT COUNT(*) FROM typeintegration_ticketingsystem", CommandType.Text)), types.Count);
        var serviceNow = (await http.GetFromJsonAsync<JsonElement>("/api/Ticketing/GetTypeIntegrationTicketingSystemById?typeIntegration_id=1")).GetProperty("integration");
        Assert.Equal(_host.Exec("SELECT typeintegration_name FROM typeintegration_ticketingsystem WHERE typeintegration_id = 1", CommandType.Text), serviceNow.GetProperty("typeintegration_name").GetString());
        Assert.Contains(types, t => t.GetProperty("typeintegration_id").GetInt32() == 1 && t.GetProperty("typeintegration_name").GetString() == serviceNow.GetProperty("typeintegration_name").GetString());
    }

    [Fact]
    public async Task SelectedDebugFiles_ComeBackZipped()
    {
        string file = Path.Combine(Path.GetTempPath(), "webapi-debug-" + Guid.NewGuid().ToString("N") + ".log");
        File.WriteAllText(file, "collector trace line");
        try
        {
            var http = await ApiClient();

            var reply = await (await http.PostAsJsonAsync("/api/Support/GetSelectedDebugFiles", new[] { file })).Content.ReadFromJsonAsync<JsonElement>();

            using var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(reply.GetProperty("debugFiles").GetString()!)));
            using var entry = new StreamReader(Assert.Single(zip.Entries).Open());
            Assert.Equal("collector trace line", entry.ReadToEnd());
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public async Task TicketingInstance_IsDeleted()
    {
        int id;
        using (var server = new ServerClient(ServerClient.EndpointConfiguration.NetTcpBinding_Server))
            id = (await server.AddTicketingInstanceAsync(new TicketingInstanceApiConnection
            {
                InstanceName = "127.0.0.1", DisplayName = "To delete " + Guid.NewGuid().ToString("N")[..8], TypeIntegration = 7, TypeIntegrationSpecified = true,
                UserName = "selrifen", UserNameOpenIncident = "selrifen", CustomEndPoint = "http://127.0.0.1:9/events",
            })).AddTicketingInstanceResult;
        var http = await ApiClient();

        var reply = await http.SendAsync(new HttpRequestMessage(HttpMethod.Delete, "/api/Ticketing/DeleteTicketingInstances") { Content = JsonContent.Create(new[] { id }) });

        Assert.True((await reply.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("result").GetBoolean());
        Assert.Equal("Deleted", _host.Exec("SELECT instance_status FROM zticket_instance_api_connection WHERE snow_instance_api_connection_id = @id", CommandType.Text, ("@id", id)));
    }
}
