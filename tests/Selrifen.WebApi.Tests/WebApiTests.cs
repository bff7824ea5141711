using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.WebApi.IoC.Repositories;
using Xunit;

namespace Selrifen.WebApi.Tests;

/// <summary>
/// The web API started by its own Program with its appsettings.json, for the rules of its own (token refusals, calls
/// without a token): the two repositories that would ask the application server for the licence and the configuration
/// parameters answer from memory here, with the API client the UI stores (ApiClientId, ApiClientSecret,
/// ApiClientStatus). The jobs against a running application server are in AppServerJobTests.
/// </summary>
public class WebApiTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public WebApiTests(WebApplicationFactory<Program> factory) => _factory = factory;

    private sealed class ConfigParams : IConfigParamRepository
    {
        public readonly Dictionary<string, string> Values = new()
        {
            ["ApiClientId"] = "reporting-client", ["ApiClientSecret"] = "client-secret-1", ["ApiClientStatus"] = "true",
            ["EmailServer"] = "smtp.example.test", ["EmailPort"] = "587", ["EmailSendAnon"] = "false",
            ["EmailAccountName"] = "reports", ["EmailFromEmail"] = "reports@example.test", ["EmailFromName"] = "Reports",
            ["RequireSSL"] = "true", ["StartTLS"] = "false", ["LinkToSavedReport"] = "false", ["EmailReportURL"] = "",
            ["TestEmailRecipient"] = "admin@example.test", ["EmailPassword"] = "old",
        };
        public Task<string> GetConfigParam(string name, bool isEncrypted) => Task.FromResult(Values.GetValueOrDefault(name, ""));
        public Task UpdateConfigParam(string name, string value, bool isEncrypted) { Values[name] = value; return Task.CompletedTask; }
    }

    private sealed class Licence(bool licensed) : ILicenseRepository
    {
        public Task<bool> IsLicensed() => Task.FromResult(licensed);
    }

    private HttpClient Client(bool licensed = true, ConfigParams? configParams = null) =>
        _factory.WithWebHostBuilder(b => b.ConfigureTestServices(s =>
        {
            s.AddSingleton<IConfigParamRepository>(configParams ?? new ConfigParams());
            s.AddSingleton<ILicenseRepository>(new Licence(licensed));
        })).CreateClient();

    private static Task<HttpResponseMessage> PostToken(HttpClient http, string id, string secret) =>
        http.PostAsync("/v1/Token", new FormUrlEncodedContent(new Dictionary<string, string> { ["client_id"] = id, ["client_secret"] = secret }));

    [Fact]
    public async Task Token_IsRefused_ForAWrongSecret_AMissingSecret_AndADisabledClient()
    {
        Assert.Equal(HttpStatusCode.BadRequest, (await PostToken(Client(), "reporting-client", "wrong")).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await PostToken(Client(), "reporting-client", "")).StatusCode);

        var disabled = new ConfigParams();
        disabled.Values["ApiClientStatus"] = "false";
        Assert.Equal(HttpStatusCode.BadRequest, (await PostToken(Client(configParams: disabled), "reporting-client", "client-secret-1")).StatusCode);

    }

    [Fact]
    public async Task CallsWithoutAToken_AreRefused_TheHealthPathsAnswer()
    {
        var http = Client();
        foreach (var path in new[] { "/v1/EmailSettings", "/v1/Zones", "/api/Account/GetAdminCount", "/api/dus/server/1", "/api/dcfu/packages" })
            Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync(path)).StatusCode);

        Assert.Equal(HttpStatusCode.OK, (await http.GetAsync("/status/ok")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await http.GetAsync("/api/system/status")).StatusCode);
    }
}
