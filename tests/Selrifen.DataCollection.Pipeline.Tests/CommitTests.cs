using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.DataCollection.Application.Abstractions.Services;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

/// <summary>
/// A local run of a snapshot file, what -sc -rf FILE does once its licence check has passed (no signed licence can be
/// had here, so the CLI never gets past it): 039's storage service with 030's registrations, 046's handlers (SqlBulkCopy
/// into the staging tables, then the procedures of Database/100_storage.sql), on a database of its own behind a SQL
/// Server stand-in of its own.
/// </summary>
public class CommitTests
{
    private static readonly long Pulled = DateTime.UtcNow.ToSelrifenDate();

    [Fact]
    public async Task ASnapshotRunCommitsUnitsSummariesVersionAndTiers_AndASecondRunOfTheDayReplacesTheDaysUnits()
    {
        using var database = new CentralDatabase();
        int serverId = database.AddServer("unity-1", "EMCUnity");
        string snapshots = Path.Combine(Path.GetTempPath(), "commit-tests-" + Guid.NewGuid().ToString("N"));
        var settings = database.Settings("unity-1");
        settings["Connector"] = "EMCUnity";
        settings["DataCollectionType"] = "Storage";
        settings["SnapshotBasePath"] = snapshots;
        settings["SnapshotFile"] = "beupdate-1.db";
        settings["SnapshotFilePath"] = Path.Combine(snapshots, "EMCUnity", "unity-1", "Storage", "beupdate-1.db");
        settings["RequestId"] = "17";
        Directory.CreateDirectory(Path.GetDirectoryName(settings["SnapshotFilePath"]));
        using var pipeline = new Pipeline(settings, services =>
        {
            services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(Container1.Infra.IoC.DependencyContainer).Assembly));
            Container1.Infra.IoC.DependencyContainer.RegisterServices(services);
            Connectors.IoC.DependencyContainer.RegisterServices(services);
            Infra.IoC.DependencyContainer.RegisterServices(services);
        });
        var system = Guid.NewGuid();
        var pool = Guid.NewGuid();
        await pipeline.Mediator.Send(new InsertStorageUnitsCommand
        {
            StorageUnits =
            [
                new StorageUnit { StorageUnitKey = system, ServerId = serverId, Capacity = 1000, Used = 600, ObjectCount = -1, LastPulledDate = Pulled },
                new StorageUnit { StorageUnitKey = pool, ServerId = serverId, Capacity = 800, Used = null, ObjectCount = null, LastPulledDate = Pulled },
            ]
        });
        await pipeline.Mediator.Send(new InsertStorageUnitAttributesCommand
        {
            StorageUnitAttributes =
            [
                new StorageUnitAttribute { StorageUnitKey = system, Tier = 1, Name = "Storage Name", Value = "unity-a", IsAttribute = false, IsVisible = true },
                new StorageUnitAttribute { StorageUnitKey = pool, Tier = 2, Name = "Storage Name", Value = "pool_1", IsAttribute = false, IsVisible = true },
                new StorageUnitAttribute { StorageUnitKey = pool, Tier = 2, Name = "Free", Value = "300", IsAttribute = true, IsVisible = false },
            ]
        });
        await pipeline.Mediator.Send(new InsertMiscellaneousValueCommand { Key = "serverversion", Value = "5.3.0" });
        await pipeline.Mediator.Send(new InsertDataCollectionSummaryCommand
        {
            DataCollectionSummaryKey = "acct-1/eu-west-1", AccessType = "AssumeRole", AccessCredentials = "role", AccountId = "acct-1",
            AccountAlias = "prod", Region = "eu-west-1", BackupProduct = "EMCUnity", CollectionType = "Storage", CollectionStatus = "Success",
        });
        await pipeline.Mediator.Send(new InsertResourcesCollectedCommand { DataCollectionSummaryKey = "acct-1/eu-west-1", ResourceType = "Pool", ResourcesCollected = 1, CollectionStatus = "Success" });
        var service = pipeline.Services.GetRequiredService<IStorageDataCollectionService>();

        await service.RunUpdate(CancellationToken.None);
        await service.RunUpdate(CancellationToken.None);

        string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
        Assert.Equal(new[] { $"{system}\t{serverId}\t1000\t600\t-1\t{today}", $"{pool}\t{serverId}\t800\tNULL\tNULL\t{today}" },
            database.Sql("SELECT storageunitkey, server_id, capacity, used, objectcount, lastpulleddate FROM storageunit ORDER BY capacity DESC"));
        Assert.Equal(new[] { $"{pool}\t2\tFree\t300\t1\t0", $"{pool}\t2\tStorage Name\tpool_1\t0\t1", $"{system}\t1\tStorage Name\tunity-a\t0\t1" },
            database.Sql("SELECT u.storageunitkey, a.tier, a.name, a.value, a.isattribute, a.isvisible FROM storageunitattribute a " +
                         "JOIN storageunit u ON u.storageunit_id = a.storageunit_id ORDER BY a.value"));
        Assert.Equal(new[] { $"{serverId}\t5.3.0\tUnknown" }, database.Sql("SELECT server_id, serverversion, serverplatform FROM serverstorageinfo"));
        Assert.Equal(new[] { "17\tunity-1\teu-west-1\tPool\t1", "17\tunity-1\teu-west-1\tPool\t1" },
            database.Sql("SELECT s.request_id, s.servername, s.region, r.resourcetype, r.resourcescollected FROM datacollectionsummary s " +
                         "JOIN resourcescollected r ON r.datacollectionsummary_id = s.datacollectionsummary_id"));
        Assert.Equal(new[] { "1\t1", "2\t2", "3\t3", "4\t4", "5\t5" },
            database.Sql("SELECT storagetier_id, tier FROM storagetiermap WHERE productname = 'AzureREST' ORDER BY storagetier_id"));
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, database.Sql("SELECT storagetier_id FROM storagetier ORDER BY storagetier_id"));
        Directory.Delete(snapshots, true);
    }

    /// <summary>Database/*.sql (create.sh) under a name of its own, behind a SQL Server stand-in on a free port.</summary>
    private sealed class CentralDatabase : IDisposable
    {
        private static readonly string TestDir = Path.GetDirectoryName(typeof(CentralDatabase).Assembly.Location);
        private static readonly string Root = FindRoot();
        private readonly string _name = "commit_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        private readonly Process _standIn;
        private readonly int _port;

        public CentralDatabase()
        {
            Run("bash", Path.Combine(Root, "Database", "create.sh"));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _standIn = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{Path.Combine(Root, "stubs", "SqlServer", "bin", Path.GetFileName(TestDir), "SqlServer.dll")}\" --port {_port} --mariadb \"Server=127.0.0.1;Port=3306\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line;
            while ((line = _standIn.StandardOutput.ReadLine()) != null && !line.Contains("listening on")) { }
        }

        /// <summary>The settings a local run has for the central database and the server it collects.</summary>
        public Dictionary<string, string> Settings(string server) => new()
        {
            ["ServerName"] = "127.0.0.1," + _port,
            ["DatabaseName"] = _name,
            ["UserName"] = "sa",
            ["UserPassword"] = "Selrifen-1",
            ["ConnectorServerName"] = server,
        };

        public int AddServer(string name, string product)
        {
            Sql($"INSERT INTO backupproducts (product_id, productname) VALUES (1, '{product}')");
            Sql($"INSERT INTO servers (serverfqname, product_id, timezone_id) VALUES ('{name}', 1, 76)");
            return int.Parse(Sql($"SELECT server_id FROM servers WHERE serverfqname = '{name}'").Single());
        }

        /// <summary>The rows MariaDB prints for the query, columns split by tabs.</summary>
        public List<string> Sql(string sql) =>
            Run("mariadb", "-N", _name, "-e", sql).Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();

        private string Run(string file, params string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["SELRIFEN_DB"] = _name;
            using var process = Process.Start(info);
            var error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode != 0)
                throw new InvalidOperationException(file + " failed: " + output + error.Result);
            return output;
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(TestDir);
            while (!File.Exists(Path.Combine(dir.FullName, "Selrifen.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose()
        {
            try { _standIn.Kill(); } catch (InvalidOperationException) { }
            _standIn.Dispose();
            Run("mariadb", "-e", $"DROP DATABASE IF EXISTS `{_name}`");
        }
    }
}
