using System.Data;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.WebApi.IoC.Repositories;
using Xunit;

namespace Selrifen.WebApi.Tests;

/// <summary>
/// The web API's jobs against a running application server (AppServerHost): each goes from an HTTP call through the
/// controller, its service and repository and the WCF client to the server and its database.
/// </summary>
[Collection("AppServer")]
public class AppServerJobTests
{
    private readonly AppServerHost _host;

    public AppServerJobTests(AppServerHost host) => _host = host;

    private Task<HttpResponseMessage> PostToken(string secret) =>
        _host.Api.CreateClient().PostAsync("/v1/Token", new FormUrlEncodedContent(new Dictionary<string, string>
            { ["client_id"] = AppServerHost.ClientId, ["client_secret"] = secret }));

    [Fact]
    public async Task Token_IsRefusedWithoutTheInstallationsLicence()
    {
        // The licence check comes first, and no licence can be made here: the stored client's own secret is refused.
        var refused = await PostToken(AppServerHost.ClientSecret);
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Contains("license", await refused.Content.ReadAsStringAsync());
        // The secret is kept encrypted in the database.
        Assert.NotEqual(AppServerHost.ClientSecret, _host.Exec("SELECT paramvalue FROM zparams WHERE paramname = 'ApiClientSecret'", CommandType.Text));
    }

    [Fact]
    public async Task EmailSettings_AreReadFromTheServer_AndThePasswordIsStoredEncrypted()
    {
        _host.Exec("DELETE FROM zparams WHERE paramname IN ('EmailServer', 'EmailPort', 'EmailPassword')", CommandType.Text);
        _host.Exec("INSERT INTO zparams (paramname, paramvalue) VALUES ('EmailServer', 'smtp.example.test'), ('EmailPort', '587')", CommandType.Text);
        var http = await _host.ClientWithToken();

        var values = (await http.GetFromJsonAsync<JsonElement>("/v1/EmailSettings")).GetProperty("values");
        Assert.Equal("smtp.example.test", values.GetProperty("server").GetString());
        Assert.Equal(587, values.GetProperty("port").GetInt32());

        (await http.PutAsJsonAsync("/v1/EmailSettings", new Dictionary<string, string> { ["password"] = "mail-pass" })).EnsureSuccessStatusCode();
        var stored = (string)_host.Exec("SELECT paramvalue FROM zparams WHERE paramname = 'EmailPassword'", CommandType.Text)!;
        Assert.StartsWith("AES", stored);
        using var scope = _host.Api.Services.CreateScope();
        Assert.Equal("mail-pass", await scope.ServiceProvider.GetRequiredService<IConfigParamRepository>().GetConfigParam("EmailPassword", true));
    }

    [Fact]
    public async Task SqlServerSettings_AreTheServersConnection_AndAPasswordUpdateIsTestedAndSaved()
    {
        var http = await _host.ClientWithToken();

        var values = (await http.GetFromJsonAsync<JsonElement>("/v1/SqlServerSettings")).GetProperty("values");
        Assert.Equal(_host.DataSource, values.GetProperty("server").GetString());
        Assert.Equal(_host.Database, values.GetProperty("dbName").GetString());
        Assert.Equal("sa", values.GetProperty("userName").GetString());
        Assert.Equal("", values.GetProperty("password").GetString());

        string config = Path.Combine(_host.Folder, "PelroRix.exe.config");
        string before = File.ReadAllText(config);
        (await http.PutAsJsonAsync("/v1/SqlServerSettings", new Dictionary<string, string> { ["password"] = "Selrifen-1" })).EnsureSuccessStatusCode();
        Assert.NotEqual(before, File.ReadAllText(config));
        Assert.Contains("Initial Catalog=" + _host.Database, File.ReadAllText(config));
    }

    [Fact]
    public async Task BackupServers_AreListedWithTheirFields_AndAPasswordFieldIsUpdated()
    {
        int productId = new Random().Next(900000, 1000000);
        string productName = "WebApiTest" + productId, serverName = "backup" + productId + ".test";
        _host.Exec("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, '<Plugin/>', @schema)",
            CommandType.Text, ("@id", productId), ("@name", productName),
            ("@schema", "<Properties><Property propid=\"UserName\"/><Property propid=\"Password\" password=\"yes\"/></Properties>"));
        _host.Exec("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", CommandType.Text, ("@id", productId));
        _host.Exec("INSERT INTO servers (serverfqname, product_id, hostnode_id, pluginproperties) VALUES (@name, @id, 1, @properties)", CommandType.Text,
            ("@name", serverName), ("@id", productId),
            ("@properties", "<PluginProperties><Property propid=\"UserName\" value=\"admin\"/><Property propid=\"Password\" value=\"old-secret\"/></PluginProperties>"));
        int serverId = Convert.ToInt32(_host.Exec("SELECT server_id FROM servers WHERE serverfqname = @name", CommandType.Text, ("@name", serverName)));
        // A second server of the product, with its own user: each server lists its own values.
        _host.Exec("INSERT INTO servers (serverfqname, product_id, hostnode_id, pluginproperties) VALUES (@name, @id, 1, @properties)", CommandType.Text,
            ("@name", "second." + serverName), ("@id", productId),
            ("@properties", "<PluginProperties><Property propid=\"UserName\" value=\"operator\"/><Property propid=\"Password\" value=\"other\"/></PluginProperties>"));
        var http = await _host.ClientWithToken();
        try
        {
            var servers = (await http.GetFromJsonAsync<JsonElement>("/v1/BackupServers?showAllFields=true")).GetProperty("values").EnumerateArray();
            var server = servers.Single(s => s.GetProperty("backupServerId").GetInt32() == serverId);
            Assert.Equal(serverName, server.GetProperty("backupServerName").GetString());
            Assert.Equal(productName, server.GetProperty("backupProductName").GetString());
            Assert.Equal("admin", server.GetProperty("fields").GetProperty("UserName").GetString());
            Assert.Equal(["Password"], server.GetProperty("passwordFields").EnumerateArray().Select(p => p.GetString()));
            Assert.Equal("operator", servers.Single(s => s.GetProperty("backupServerName").GetString() == "second." + serverName)
                .GetProperty("fields").GetProperty("UserName").GetString());

            var refused = await http.PutAsJsonAsync("/v1/BackupServers/" + serverId, new Dictionary<string, string> { ["UserName"] = "x" });
            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            // An unknown server (the server's null result) is refused too.
            Assert.Equal(HttpStatusCode.BadRequest, (await http.PutAsJsonAsync("/v1/BackupServers/987654321", new Dictionary<string, string> { ["Password"] = "x" })).StatusCode);
            (await http.PutAsJsonAsync("/v1/BackupServers/" + serverId, new Dictionary<string, string> { ["Password"] = "new-secret" })).EnsureSuccessStatusCode();
            string stored = (string)_host.Exec("SELECT pluginproperties FROM servers WHERE server_id = @id", CommandType.Text, ("@id", serverId))!;
            Assert.DoesNotContain("old-secret", stored);
            Assert.Contains("admin", stored);
            // The other settings go back as they came: a server without notes keeps none.
            Assert.DoesNotContain("Hashtable", (string)_host.Exec("SELECT IFNULL(servernotes, '') FROM servers WHERE server_id = @id", CommandType.Text, ("@id", serverId))!);
        }
        finally
        {
            _host.Exec("DELETE FROM servers WHERE product_id = @id", CommandType.Text, ("@id", productId));
        }
    }

    [Fact]
    public async Task Zones_AreTheZonesAdministrationReportsRows()
    {
        string typeName = "WebApiRegion" + Guid.NewGuid().ToString("N")[..8];
        _host.Exec("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@name, 'web API test')", CommandType.Text, ("@name", typeName));
        int typeId = Convert.ToInt32(_host.Exec("SELECT zonetype_id FROM zonetypes WHERE zonetypename = @name", CommandType.Text, ("@name", typeName)));
        _host.Exec("INSERT INTO zones (zonename, fqzonename, zonetype_id) VALUES ('Europe', @fq, @type)", CommandType.Text, ("@fq", typeName + "\\Europe"), ("@type", typeId));
        int zoneId = Convert.ToInt32(_host.Exec("SELECT zone_id FROM zones WHERE zonetype_id = @type", CommandType.Text, ("@type", typeId)));
        var http = await _host.ClientWithToken();

        var zones = (await http.GetFromJsonAsync<JsonElement>("/v1/Zones")).GetProperty("values").EnumerateArray()
            .ToDictionary(z => z.GetProperty("zoneName").GetString()!, z => z.GetProperty("zoneId").GetString());
        Assert.Equal(zoneId.ToString(), zones[typeName + "\\Europe"]);
        Assert.Equal("0", zones[typeName]);
    }

    private void SetConfigParam(string name, string value)
    {
        _host.Exec("DELETE FROM zparams WHERE paramname = @name", CommandType.Text, ("@name", name));
        _host.Exec("INSERT INTO zparams (paramname, paramvalue) VALUES (@name, @value)", CommandType.Text, ("@name", name), ("@value", value));
    }

    /// <summary>A client of the /api controllers, for the product user with this SID.</summary>
    private async Task<HttpClient> ApiClient(string userSid)
    {
        var http = await _host.ClientWithToken();
        http.DefaultRequestHeaders.Add("ProductUserSID", userSid);
        return http;
    }

    [Fact]
    public async Task Notifications_FeedbackIsAskedForOnceTheDismissalDelayHasPassed_AndStoredWithTheNextDate()
    {
        SetConfigParam("FeedbackEnabledGlobal", "true");
        SetConfigParam("FeedbackDefaultDelay", "-1");
        SetConfigParam("FeedbackExtendedDelay", "90");
        SetConfigParam("FeedbackProvidedDelay", "30");
        // A SID of no web user: the feedback e-mail, which needs the user's name, is not sent.
        string sid = "S-1-5-21-4000-4000-4000-" + new Random().Next(1000, 100000);
        var http = await ApiClient(sid);
        async Task<bool> CanRequest() => (await http.GetFromJsonAsync<JsonElement>("/api/Notifications/CanRequestFeedback")).GetProperty("result").GetBoolean();

        Assert.False(await CanRequest());
        (await http.PostAsync("/api/Notifications/UserDismissedFeedback?delayNextPrompt=false", null)).EnsureSuccessStatusCode();
        Assert.True(await CanRequest());

        (await http.PostAsync("/api/Notifications/UserProvidedFeedback?score=9&feedback=Useful&delayNextPrompt=false", null)).EnsureSuccessStatusCode();
        Assert.False(await CanRequest());
        Assert.Equal("Useful", _host.Exec("SELECT additional FROM zuserfeedback WHERE user_sid = @sid AND score = 9", CommandType.Text, ("@sid", sid)));

        (await http.PostAsync("/api/Notifications/LogHelpButtonClick?currentPath=%2Freports%2F" + sid, null)).EnsureSuccessStatusCode();
        Assert.Equal(1, Convert.ToInt32(_host.Exec("SELECT COUNT(*) FROM zhelpbuttonfeedback WHERE current_report = @r", CommandType.Text, ("@r", "/reports/" + sid))));
    }

    /// <summary>A backup product installed on host node 1 and a server of it on the given host node; the server's id.</summary>
    private int AddServer(int hostNodeId)
    {
        int productId = new Random().Next(900000, 1000000);
        string serverName = "backup" + productId + ".test";
        _host.Exec("INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) VALUES (@id, @name, @name, '<Plugin/>', '<Properties/>')",
            CommandType.Text, ("@id", productId), ("@name", "WebApiTest" + productId));
        _host.Exec("INSERT INTO zinstalledplugins (hostnode_id, product_id) VALUES (1, @id)", CommandType.Text, ("@id", productId));
        _host.Exec("INSERT INTO servers (serverfqname, product_id, hostnode_id, pluginproperties) VALUES (@name, @id, @host, '<PluginProperties/>')", CommandType.Text,
            ("@name", serverName), ("@id", productId), ("@host", hostNodeId));
        return Convert.ToInt32(_host.Exec("SELECT server_id FROM servers WHERE serverfqname = @name", CommandType.Text, ("@name", serverName)));
    }

    [Fact]
    public async Task RemoteCollectors_AreAddedReadRenamedSwitchedOff_AndNotified()
    {
        string hostName = "rdc" + Guid.NewGuid().ToString("N")[..8] + ".test";
        var http = await _host.ClientWithToken();

        var added = await (await http.PostAsJsonAsync("/api/dus-rdc", new { dusName = hostName, name = "Branch", installationId = Guid.NewGuid().ToString(),
            dusStatus = "enabled", isRdcHostnode = true, rdcSecret = "rdc-secret" })).Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(added.GetProperty("success").GetBoolean(), added.ToString());
        int hostNodeId = Convert.ToInt32(_host.Exec("SELECT hostnode_id FROM zinstallations WHERE hostname = @h", CommandType.Text, ("@h", hostName)));
        int serverId = AddServer(hostNodeId);
        try
        {
            var dus = await http.GetFromJsonAsync<JsonElement>("/api/dus-rdc/" + serverId);
            Assert.Equal(hostNodeId, dus.GetProperty("id").GetInt32());
            Assert.Equal("Branch", dus.GetProperty("name").GetString());
            Assert.True(dus.GetProperty("isRdcHostnode").GetBoolean());

            var updated = await (await http.PutAsJsonAsync("/api/dus-rdc", new { id = hostNodeId, dusName = hostName, name = "Branch 2", isRdcHostnode = true, rdcSecret = "rdc-secret" }))
                .Content.ReadFromJsonAsync<JsonElement>();
            Assert.True(updated.GetProperty("success").GetBoolean(), updated.ToString());
            Assert.Equal("Branch 2", (await http.GetFromJsonAsync<JsonElement>("/api/dus-rdc/" + serverId)).GetProperty("name").GetString());

            var notified = await (await http.PostAsJsonAsync("/api/dus-rdc/rdc-status-notification", new { destinationHostNodeId = hostNodeId, remoteDcsOperation = 0, userSid = AppServerHost.ApiSid }))
                .Content.ReadFromJsonAsync<JsonElement>();
            Assert.True(notified.GetProperty("success").GetBoolean(), notified.ToString());
            Assert.Equal(0, Convert.ToInt32(_host.Exec("SELECT dusnotification FROM zrdcfx_exchanged_packages WHERE destination_hostnode_id = @h AND status = 0", CommandType.Text, ("@h", hostNodeId))));

            var toggled = await (await http.PatchAsync("/api/dus-rdc/" + serverId + "/toggle", null)).Content.ReadFromJsonAsync<JsonElement>();
            Assert.True(toggled.GetProperty("success").GetBoolean(), toggled.ToString());
            Assert.False(Convert.ToBoolean(_host.Exec("SELECT is_enabled FROM zinstallations WHERE hostnode_id = @h", CommandType.Text, ("@h", hostNodeId))));
            // A switched-off collector is no longer the server's.
            Assert.Equal(HttpStatusCode.NotFound, (await http.GetAsync("/api/dus-rdc/" + serverId)).StatusCode);
        }
        finally
        {
            _host.Exec("DELETE FROM servers WHERE server_id = @id", CommandType.Text, ("@id", serverId));
        }
    }

    [Fact]
    public async Task DcfuPackages_TheNewestVersionTheUpgradeListAndWhatWasSentToACollector()
    {
        string tag = Guid.NewGuid().ToString("N")[..8];
        _host.Exec("UPDATE zrdcfx_packages SET available = 0 WHERE type = 'DCFU'", CommandType.Text);
        foreach (string version in new[] { "7.9.1.5", "7.10.0.2", "7.2.0.0" })
            _host.Exec("INSERT INTO zrdcfx_packages (type, enum_build, filepath, description, available) VALUES ('DCFU', @v, @path, @tag, 1)", CommandType.Text,
                ("@v", version), ("@path", "_deployable/DCFU-" + version + ".zip"), ("@tag", tag));
        int packageId = Convert.ToInt32(_host.Exec("SELECT package_id FROM zrdcfx_packages WHERE description = @tag AND enum_build = '7.9.1.5'", CommandType.Text, ("@tag", tag)));
        _host.Exec("INSERT INTO zinstallations (hostname, name, isrdc_hostnode) VALUES (@h, 'Branch', 1)", CommandType.Text, ("@h", "rdc" + tag));
        int hostNodeId = Convert.ToInt32(_host.Exec("SELECT hostnode_id FROM zinstallations WHERE hostname = @h", CommandType.Text, ("@h", "rdc" + tag)));
        _host.Exec("INSERT INTO zrdcfx_exchanged_packages (package_id, destination_hostnode_id, filename, status) VALUES (@p, @h, 'DCFU-7.9.1.5.zip', 1)", CommandType.Text,
            ("@p", packageId), ("@h", hostNodeId));
        var http = await _host.ClientWithToken();

        Assert.Equal("7.10.0.2", (await http.GetFromJsonAsync<JsonElement>("/api/dcfu/latest-package")).GetProperty("enumBuild").GetString());
        var versions = (await http.GetFromJsonAsync<JsonElement>("/api/dcfu/packages")).EnumerateArray().Select(p => p.GetProperty("enumBuild").GetString());
        Assert.Equal(["7.10.0.2", "7.9.1.5", "7.2.0.0"], versions);
        var sent = (await http.GetFromJsonAsync<JsonElement>("/api/dcfu/exchange-packages")).EnumerateArray().Single(p => p.GetProperty("rdcName").GetString() == "rdc" + tag);
        Assert.Equal("7.9.1.5", sent.GetProperty("packageVersion").GetString());
        Assert.Equal("In Progress", sent.GetProperty("status").GetString());
    }

    [Fact]
    public async Task SupportTicket_IsSavedAndReadBack()
    {
        var http = await ApiClient(AppServerHost.ApiSid);
        string subject = "Backups missing " + Guid.NewGuid().ToString("N")[..8];

        var saved = await (await http.PostAsJsonAsync("/api/Support/SaveSupportTicket", new
        {
            subject, description = "No jobs since Monday", issueType = 1, issueSeverity = 2,
            issueDateTime = new DateTime(2026, 12, 1, 8, 30, 0), supportUserName = "Ops", userSid = AppServerHost.ApiSid,
        })).Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(saved.TryGetProperty("result", out _), saved.ToString());
        int id = saved.GetProperty("result").GetInt32();
        Assert.True(id > 0, saved.ToString());

        var ticket = (await http.GetFromJsonAsync<JsonElement>("/api/Support/GetSupportTicketById?supportTicketId=" + id)).GetProperty("supportTicket");
        Assert.Equal(id, ticket.GetProperty("id").GetInt32());
        Assert.Equal(subject, ticket.GetProperty("subject").GetString());
        Assert.Equal("No jobs since Monday", ticket.GetProperty("description").GetString());
        Assert.Equal(2, ticket.GetProperty("issueSeverity").GetInt32());
        Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 0), ticket.GetProperty("issueDateTime").GetDateTime());
    }

    [Fact]
    public async Task AwsMetering_TheLatestStatusIsTheLastRunRecorded()
    {
        string key = "KEY-" + Guid.NewGuid().ToString("N")[..8];
        _host.Exec("INSERT INTO zmeteringstatus (startdatetime, startdatetimelocal, status, description, consecutivefailures, meteredkey) VALUES ('2026-12-01 02:00:00', '2026-12-01 03:00:00', 1, 'older', 0, 'OLD')", CommandType.Text);
        _host.Exec("INSERT INTO zmeteringstatus (startdatetime, startdatetimelocal, status, description, consecutivefailures, meteredkey) VALUES ('2026-12-02 02:00:00', '2026-12-02 03:00:00', 2, 'failed', 3, @key)", CommandType.Text, ("@key", key));
        var http = await ApiClient(AppServerHost.ApiSid);

        var status = (await http.GetFromJsonAsync<JsonElement>("/api/AwsMetering/GetLastestAwsMeteringStatus")).GetProperty("awsResponse");
        Assert.Equal(key, status.GetProperty("licenseKey").GetString());
        Assert.Equal(3, status.GetProperty("consecutiveFailures").GetInt32());
        Assert.Equal(new DateTime(2026, 12, 2, 2, 0, 0), status.GetProperty("startDatetime").GetDateTime());
    }

    [Fact]
    public async Task Metering_SchedulesAreDisabled_AndARunIsRequestedForTheInstallsCloud()
    {
        _host.Exec("UPDATE zschedulegroups SET enabledyesno = 1 WHERE groupname IN ('AWS Metering', 'Azure Metering')", CommandType.Text);
        object? last = _host.Exec("SELECT MAX(request_id) FROM zrequests", CommandType.Text);
        var http = await ApiClient(AppServerHost.ApiSid);

        Assert.Equal(0, await (await http.PostAsync("/api/Vm/DisableAzureMeterSchedule", null)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<int>());
        Assert.Equal(0, await (await http.PostAsync("/api/AWSMetering/DisableAwsMeterSchedule", null)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<int>());
        Assert.Equal(0, Convert.ToInt32(_host.Exec("SELECT COUNT(*) FROM zschedulegroups WHERE groupname IN ('AWS Metering', 'Azure Metering') AND enabledyesno", CommandType.Text)));
        // The server's registry names no AWS install (DalneNoCloud InstallType), so "run metering now" queues an Azure one.
        Assert.True(await (await http.PostAsync("/api/AWSMetering/ScheduleAwsMeteringRequest", null)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<bool>());
        Assert.Equal("AzureMetering 3", _host.Exec("SELECT CONCAT(t.commandtype, ' ', r.statuscode) FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id " +
            "WHERE r.request_id > @last", CommandType.Text, ("@last", last is DBNull || last == null ? 0 : last)));
        _host.Exec("UPDATE zschedulegroups SET enabledyesno = 1 WHERE groupname IN ('AWS Metering', 'Azure Metering')", CommandType.Text);
    }
}
