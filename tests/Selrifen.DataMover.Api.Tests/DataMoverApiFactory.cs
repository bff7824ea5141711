using System.Net;
using Common.Crypto;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.DataMover.Api.Services.BLL;
using Selrifen.DataMover.Api.Services.Models;

namespace Selrifen.DataMover.Api.Tests;

/// <summary>
/// The data mover API started by its own Program.Main on a free 127.0.0.1 port, its upload folder in a
/// temporary folder, and the central database rows it reads (RdcBLL) held in memory; the SQL connection
/// points at a closed port.
/// </summary>
public sealed class DataMoverApiFactory : WebApplicationFactory<Selrifen.DataMover.Api.Controllers.QueryController>
{
    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "datamover-tests-" + Guid.NewGuid().ToString("N"));
    public InMemoryRdcBLL Rdc { get; } = new();
    public Uri BaseUri { get; }

    public DataMoverApiFactory()
    {
        UseKestrel(options => options.Listen(IPAddress.Loopback, 0));
        StartServer();
        BaseUri = new Uri(Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First() + "/");
    }

    public string UploadFolder => Path.Combine(Folder, "upload");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("RDCFileUploadPath", UploadFolder);
        builder.UseSetting("ConnectionStrings:CentralDatabase", "Data Source=127.0.0.1,9;Initial Catalog=SelrifenEnterprise;User Id=sa;Password=none;Encrypt=False;Connect Timeout=2");
        builder.ConfigureTestServices(services => services.AddSingleton<RdcBLL>(Rdc));
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (Directory.Exists(Folder))
            Directory.Delete(Folder, true);
    }
}

/// <summary>zinstallations and zrdcfx_exchanged_packages rows for one remote collector, as the UI (022) stores
/// them: the RDC secret AES-encrypted with AESEncryption.RdcSecreyKey.</summary>
public class InMemoryRdcBLL : RdcBLL
{
    public const string HostName = "rdc01.example.test";
    public const string Secret = "s3cret-for-rdc01";

    public RdcHost Host { get; private set; } = new()
    {
        Id = 12,
        InstallationId = "6f1c2a5e-0b7d-4c11-9a55-3c0e8f2d7b41",
        RdcSecret = AESEncryption.Encrypt(Secret, AESEncryption.RdcSecreyKey, true)
    };

    public Dictionary<int, string> PackageFiles { get; } = new();

    public override RdcHost GetRdcHostByName(string hostName) => hostName == HostName ? Host : null;

    public override RdcHost GetRdcHostByInstallationId(string installationId) => installationId == Host.InstallationId ? Host : null;

    public override void RegisterRdcHost(int id, string installationId, string rdcRefreshToken, string rdcPublicKey, string rdcFilePath)
    {
        Host = new RdcHost
        {
            Id = id, InstallationId = installationId, RdcSecret = Host.RdcSecret,
            RdcRefreshToken = rdcRefreshToken, RdcPublicKey = rdcPublicKey, RdcFileStoragePath = rdcFilePath
        };
    }

    public override List<int> GetExchangedPackageIds(string installationId) =>
        installationId == Host.InstallationId ? PackageFiles.Keys.ToList() : new List<int>();

    public override string GetExchangedPackageFilePath(string installationId, int exchangedPackageId) =>
        installationId == Host.InstallationId && PackageFiles.TryGetValue(exchangedPackageId, out var path) ? path : null;
}
