using System.Data.SqlClient;
using System.Net;
using Common.Crypto;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.DataMover.Api.Services.BLL;

namespace Selrifen.DataMover.Api.Tests;

/// <summary>
/// The data mover API started by its own Program.Main on a free 127.0.0.1 port, its upload folder in a
/// temporary folder, and its central database the one of appsettings.json (ConnectionStrings:CentralDatabase):
/// Database/*.sql on MariaDB behind the SQL Server stand-in (stubs/SqlServer). The rows the tests need are
/// added here through that connection, with ids and names no other test uses, and removed at the end.
/// </summary>
public sealed class DataMoverApiFactory : WebApplicationFactory<Selrifen.DataMover.Api.Controllers.QueryController>
{
    /// <summary>A remote collector as the UI (022) stores it: the RDC secret AES-encrypted with AESEncryption.RdcSecreyKey.</summary>
    public const int HostId = 9271;
    public const string HostName = "rdc01.datamover-tests.example";
    public const string InstallationId = "6f1c2a5e-0b7d-4c11-9a55-3c0e8f2d7b41";
    public const string Secret = "s3cret-for-rdc01";

    /// <summary>A disabled remote collector that knows its secret too.</summary>
    public const int DisabledHostId = 9272;
    public const string DisabledHostName = "rdc02.datamover-tests.example";
    public const string DisabledInstallationId = "0a9d3b7e-5c21-4e8f-b6d4-71f2c8e9a035";

    /// <summary>Packages sent to the collectors: pending, in progress and installed for the first, pending for the disabled one.</summary>
    public const int PendingPackageId = 9271, InProgressPackageId = 9272, InstalledPackageId = 9273, OtherHostPackageId = 9274;
    public const string PendingPackageFile = "0c3e_DCFU_26.2.05.zip";

    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "datamover-tests-" + Guid.NewGuid().ToString("N"));
    public Uri BaseUri { get; }

    public DataMoverApiFactory()
    {
        UseKestrel(options => options.Listen(IPAddress.Loopback, 0));
        StartServer();
        BaseUri = new Uri(Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First() + "/");

        var secret = AESEncryption.Encrypt(Secret, AESEncryption.RdcSecreyKey, true);
        DeleteRows();
        Execute("INSERT INTO zinstallations (hostnode_id, hostname, installation_guid, is_enabled, isrdc_hostnode, rdc_secret) " +
                "VALUES (@id, @name, @installationId, @enabled, 1, @secret)",
            ("@id", HostId), ("@name", HostName), ("@installationId", InstallationId), ("@enabled", true), ("@secret", secret));
        Execute("INSERT INTO zinstallations (hostnode_id, hostname, installation_guid, is_enabled, isrdc_hostnode, rdc_secret) " +
                "VALUES (@id, @name, @installationId, @enabled, 1, @secret)",
            ("@id", DisabledHostId), ("@name", DisabledHostName), ("@installationId", DisabledInstallationId), ("@enabled", false), ("@secret", secret));
        foreach (var (id, host, status) in new[] { (PendingPackageId, HostId, 0), (InProgressPackageId, HostId, 1), (InstalledPackageId, HostId, 2), (OtherHostPackageId, DisabledHostId, 0) })
        {
            Execute("INSERT INTO zrdcfx_exchanged_packages (exchanged_package_id, destination_hostnode_id, status, filename) VALUES (@id, @host, @status, @filename)",
                ("@id", id), ("@host", host), ("@status", status), ("@filename", id == PendingPackageId ? PendingPackageFile : $"package_{id}.zip"));
        }
    }

    public string UploadFolder => Path.Combine(Folder, "upload");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("RDCFileUploadPath", UploadFolder);
    }

    /// <summary>One column of the collector's zinstallations row.</summary>
    public string? HostColumn(string column)
    {
        using var connection = new SqlConnection(ConfigParamBLL.GetConnectionString());
        using var command = new SqlCommand($"SELECT {column} FROM zinstallations WHERE hostnode_id = @id", connection);
        command.Parameters.AddWithValue("@id", HostId);
        connection.Open();
        return command.ExecuteScalar() as string;
    }

    private void DeleteRows()
    {
        Execute("DELETE FROM zrdcfx_exchanged_packages WHERE destination_hostnode_id IN (@host, @disabledHost)", ("@host", HostId), ("@disabledHost", DisabledHostId));
        Execute("DELETE FROM zinstallations WHERE hostnode_id IN (@host, @disabledHost)", ("@host", HostId), ("@disabledHost", DisabledHostId));
    }

    private static void Execute(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(ConfigParamBLL.GetConnectionString());
        using var command = new SqlCommand(sql, connection);
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value);
        connection.Open();
        command.ExecuteNonQuery();
    }

    protected override void Dispose(bool disposing)
    {
        DeleteRows();
        base.Dispose(disposing);
        if (Directory.Exists(Folder))
            Directory.Delete(Folder, true);
    }
}
