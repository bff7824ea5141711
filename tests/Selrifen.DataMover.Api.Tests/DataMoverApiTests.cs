using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using BirdMessenger;
using BirdMessenger.Collections;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.DataMover.Api.Services;
using Selrifen.DataMover.Api.Services.Contracts;
using Selrifen.DataMover.Api.Services.Models;
using Selrifen.RestSql.Common;
using Selrifen.RestSql.Common.Models;
using Xunit;

namespace Selrifen.DataMover.Api.Tests;

public class DataMoverApiTests : IClassFixture<DataMoverApiFactory>
{
    private readonly DataMoverApiFactory api;
    private readonly HttpClient http;

    public DataMoverApiTests(DataMoverApiFactory api)
    {
        this.api = api;
        http = new HttpClient { BaseAddress = api.BaseUri };
    }

    [Fact]
    public async Task Register_WithTheRdcSecret_GivesTokens_AWrongSecretOrADisabledCollectorIsRefused()
    {
        var refused = await PostRegistration(DataMoverApiFactory.HostName, "not-the-secret");
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
        var disabled = await PostRegistration(DataMoverApiFactory.DisabledHostName, DataMoverApiFactory.Secret);
        Assert.Equal(HttpStatusCode.Unauthorized, disabled.StatusCode);

        var response = await PostRegistration(DataMoverApiFactory.HostName, DataMoverApiFactory.Secret);
        response.EnsureSuccessStatusCode();
        var registration = (await response.Content.ReadFromJsonAsync<RegistrationResponse>())!;

        Assert.Equal(registration.RefreshToken, api.HostColumn("rdc_refresh_token"));
        Assert.Equal(Path.Combine(api.UploadFolder, DataMoverApiFactory.InstallationId), api.HostColumn("rdc_file_storage_path"));
        Assert.StartsWith("-----BEGIN PUBLIC KEY-----", api.HostColumn("rdc_public_key"));
        Assert.Equal(HttpStatusCode.OK, (await Get("api/v1/files/list", registration.AccessToken)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await Get("api/v1/files/list", null)).StatusCode);
    }

    [Fact]
    public async Task RefreshToken_GivesNewTokens_AndAnAccessTokenIsNoRefreshToken()
    {
        var registration = await Register();

        var response = await http.PostAsJsonAsync("api/v1/auth/refresh", new RefreshTokenRequest { RefreshToken = registration.RefreshToken });
        response.EnsureSuccessStatusCode();
        var refreshed = (await response.Content.ReadFromJsonAsync<RefreshTokenResponse>())!;
        Assert.Equal(HttpStatusCode.OK, (await Get("api/v1/files/list", refreshed.AccessToken)).StatusCode);

        // An access token is no refresh token, and a refresh token opens no API call.
        var withAccessToken = await http.PostAsJsonAsync("api/v1/auth/refresh", new RefreshTokenRequest { RefreshToken = refreshed.AccessToken });
        Assert.Equal(HttpStatusCode.Unauthorized, withAccessToken.StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await Get("api/v1/files/list", refreshed.RefreshToken)).StatusCode);
    }

    [Fact]
    public async Task Query_RunsAgainstTheCentralDatabase_HeaderThenOneLinePerRow_FieldsSplitByUnitSeparator()
    {
        var registration = await Register();

        var result = await PostQuery(registration.AccessToken,
            $"SELECT hostnode_id, hostname, is_enabled, rdc_refresh_token FROM dbo.zinstallations WITH (NOLOCK) WHERE hostnode_id = {DataMoverApiFactory.DisabledHostId}");

        Assert.Equal($"hostnode_id\u001fhostname\u001fis_enabled\u001frdc_refresh_token\n{DataMoverApiFactory.DisabledHostId}\u001f{DataMoverApiFactory.DisabledHostName}\u001fFalse\u001f", result);
    }

    [Fact]
    public async Task Query_AnswersWithTheEmptyMarker_WithoutRows_AndTheErrorMarker_WhenTheDatabaseFails()
    {
        var registration = await Register();

        Assert.Equal(Selrifen.DataMover.Api.Controllers.QueryController.EmptyQueryResult,
            await PostQuery(registration.AccessToken, "SELECT hostnode_id FROM dbo.zinstallations WHERE hostnode_id = -1"));
        Assert.StartsWith(Selrifen.DataMover.Api.Controllers.QueryController.ErrorQueryResult,
            await PostQuery(registration.AccessToken, "SELECT hostnode_id FROM dbo.no_such_table"));
    }

    [Fact]
    public async Task Snapshot_UploadedOverTus_IsListedDownloadedAndDeleted()
    {
        var registration = await Register();
        var destination = Path.Combine(api.Folder, "snapshots", "Engine", "srv-a", "backup");
        var snapshot = Path.Combine(api.Folder, "beupdate-repository.sqlite");
        Directory.CreateDirectory(api.Folder);
        var bytes = Encoding.ASCII.GetBytes("SQLite format 3\0").Concat(Enumerable.Range(0, 50000).Select(i => (byte)i)).ToArray();
        File.WriteAllBytes(snapshot, bytes);

        // The client configured as DataMoverUtils.BuildTusClient / UploadFile (085) configure it.
        var tusClient = TusBuild.DefaultTusClientBuild(new Uri($"{api.BaseUri}api/v1/files/tus"))
            .Configure((options, httpClientBuilder) =>
            {
                httpClientBuilder.ConfigureHttpClient(c => c.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", registration.AccessToken));
                options.GetChunkUploadSize = (client, context) => 1024;
                options.FileNameMetadataName = MetadataFields.FileName;
            })
            .Build();
        var metadata = new MetadataCollection { [MetadataFields.FileName] = "beupdate-repository.sqlite", [MetadataFields.DestinationFolder] = destination };
        var fileUrl = await tusClient.Create(new FileInfo(snapshot), metadata, new TusRequestOption());
        Assert.True(await tusClient.Upload(fileUrl, new FileInfo(snapshot), null, new TusRequestOption { UploadWithStreaming = true }));

        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(destination, "beupdate-repository.sqlite")));
        var fileId = fileUrl.Segments.Last();
        var list = (await (await Get("api/v1/files/list", registration.AccessToken)).Content.ReadFromJsonAsync<FileListResponse>())!;
        Assert.Equal("beupdate-repository.sqlite", Assert.Single(list.Files, f => f.Id == fileId).Name);
        Assert.Equal(bytes, await (await Get($"api/v1/files/{fileId}", registration.AccessToken)).Content.ReadAsByteArrayAsync());
        Assert.Equal(bytes, await (await Get($"api/v1/files/tus/{fileId}", registration.AccessToken)).Content.ReadAsByteArrayAsync());
        // Another installation's collector (its token as the API gives it) gets none of this collector's files.
        var otherToken = api.Services.GetRequiredService<IRdcAuthenticationService>().CreateTokens(DataMoverApiFactory.DisabledInstallationId).AccessToken;
        Assert.Equal(HttpStatusCode.NotFound, (await Get($"api/v1/files/{fileId}", otherToken)).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await Get($"api/v1/files/tus/{fileId}", otherToken)).StatusCode);

        var delete = new HttpRequestMessage(HttpMethod.Delete, $"api/v1/files/{fileId}");
        delete.Headers.Authorization = new AuthenticationHeaderValue("Bearer", registration.AccessToken);
        Assert.Equal(HttpStatusCode.OK, (await http.SendAsync(delete)).StatusCode);
        list = (await (await Get("api/v1/files/list", registration.AccessToken)).Content.ReadFromJsonAsync<FileListResponse>())!;
        Assert.DoesNotContain(list.Files, f => f.Id == fileId);
        Assert.Equal(HttpStatusCode.NotFound, (await Get($"api/v1/files/{fileId}", registration.AccessToken)).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await Get($"api/v1/files/tus/{fileId}", registration.AccessToken)).StatusCode);
    }

    [Fact]
    public async Task Packages_NotYetInstalled_AreListedAndDownloadedAsAttachments()
    {
        var registration = await Register();
        var packagePath = Path.Combine(api.HostColumn("rdc_file_storage_path")!, "packages", DataMoverApiFactory.PendingPackageFile);
        Directory.CreateDirectory(Path.GetDirectoryName(packagePath)!);
        File.WriteAllBytes(packagePath, new byte[] { 80, 75, 3, 4, 1, 2, 3 });

        var packages = (await (await Get("api/v1/files/packages", registration.AccessToken)).Content.ReadFromJsonAsync<PackageListResponse>())!;
        Assert.Equal(new[] { DataMoverApiFactory.PendingPackageId, DataMoverApiFactory.InProgressPackageId }, packages.Packages.Select(p => p.Id).Order());

        var download = await Get($"api/v1/files/packages/{DataMoverApiFactory.PendingPackageId}", registration.AccessToken);
        Assert.Equal("attachment", download.Content.Headers.ContentDisposition!.DispositionType);
        Assert.Equal(DataMoverApiFactory.PendingPackageFile, download.Content.Headers.ContentDisposition.FileName);
        Assert.Equal(File.ReadAllBytes(packagePath), await download.Content.ReadAsByteArrayAsync());
        Assert.Equal(HttpStatusCode.NotFound, (await Get($"api/v1/files/packages/{DataMoverApiFactory.OtherHostPackageId}", registration.AccessToken)).StatusCode);
    }

    [Fact]
    public async Task Health_Answers()
    {
        var response = await http.GetAsync("health");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("Healthy", await response.Content.ReadAsStringAsync());
    }

    private async Task<RegistrationResponse> Register()
    {
        var response = await PostRegistration(DataMoverApiFactory.HostName, DataMoverApiFactory.Secret);
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<RegistrationResponse>())!;
    }

    /// <summary>The registration request as DataMoverUtils.Authenticate (085) builds it: a fresh id, the SHA-256
    /// of "{id}-{secret}", its RSA signature (PKCS#1 over the UTF-16 text) and the PEM public key.</summary>
    private Task<HttpResponseMessage> PostRegistration(string hostName, string secret)
    {
        using var rsa = RSA.Create(2048);
        var id = Guid.NewGuid().ToString();
        var compoundPayload = id + '-' + secret;
        var signature = Convert.ToBase64String(rsa.SignData(Encoding.Unicode.GetBytes(compoundPayload), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        var request = new RegistrationRequest(id, hostName, compoundPayload.CalculateHash(HashAlgorithmName.SHA256), signature, rsa.ExportSubjectPublicKeyInfoPem());
        return http.PostAsJsonAsync("api/v1/auth/register", request);
    }

    private async Task<string> PostQuery(string token, string sql)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, "api/v1/query") { Content = new StringContent(sql, Encoding.UTF8, "text/plain") };
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        var response = await http.SendAsync(request);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    private Task<HttpResponseMessage> Get(string path, string? token)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, path);
        if (token != null)
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return http.SendAsync(request);
    }
}
