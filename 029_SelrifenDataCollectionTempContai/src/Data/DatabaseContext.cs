/*
 * Builds SQLite connections to the file named by the SnapshotFilePath configuration value, and
 * creates the schema when that file does not exist yet. Each CreateConnection call wraps a new
 * SqliteConnection in the adapter, and each handler here asks for its own connection per call.
 * When the file is missing, both migration scripts run in order on the new connection before it is
 * returned.
 */
using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Infra.TempContainer1Migrations;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using SQLitePCL;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data;

public class DatabaseContext : ITempContainer1DatabaseContext
{
    /// <summary>
    /// This flag is static, so the file path is traced once per process and the flag is shared by
    /// every instance.
    /// </summary>
    private static bool _hasLogged;
    private readonly IConfiguration _configuration;
    private readonly ILogger<DatabaseContext> _logger;
    private readonly ILogger<SqLiteDatabaseConnectionAdapter> _sqLiteDatabaseConnectionAdapterLogger;

    public DatabaseContext(
        IConfiguration configuration,
        ILogger<DatabaseContext> logger,
        ILogger<SqLiteDatabaseConnectionAdapter> sqLiteDatabaseConnectionAdapterLogger)
    {
        _configuration = configuration;
        _logger = logger;
        _sqLiteDatabaseConnectionAdapterLogger = sqLiteDatabaseConnectionAdapterLogger;

        // Batteries.Init sets up the native SQLite provider for SQLitePCL before any connection is
        // created. It runs once per context instance.
        Batteries.Init();
    }

    public IDatabaseConnection CreateConnection()
    {
        string repositoryFile = _configuration["SnapshotFilePath"];
        SqliteConnectionStringBuilder connectionStringBuilder = new SqliteConnectionStringBuilder
        {
            DataSource = repositoryFile
        };

        if (!_hasLogged) {
            _logger.LogTrace("Connecting to file Database\n\tFile: {repositoryFile}", repositoryFile);
            _hasLogged = true;
        }

        SqliteConnection sqliteConnection = new(connectionStringBuilder.ConnectionString);
        IDatabaseConnection connection = new SqLiteDatabaseConnectionAdapter(_sqLiteDatabaseConnectionAdapterLogger, sqliteConnection);

        // The existence test comes after the connection object is built but before anything opens
        // it. For a new path the file is therefore still absent here and the migrations run. On
        // later calls the file exists and they are skipped.
        if (!File.Exists(repositoryFile))
        {
            RunMigrations(connection);
        }

        return connection;
    }

    private void RunMigrations(IDatabaseConnection databaseConnection)
    {
        List<string> migrationFileContents =
        [
            _01_Common.Up(),
            _02_StorageCollection.Up()
        ];

        foreach (var migrationSql in migrationFileContents)
        {
            // Blocking on each script makes misc exist before the storage tables, and
            // CreateConnection returns only after the whole schema exists.
            databaseConnection
                .ExecuteAsync(migrationSql)
                .GetAwaiter()
                .GetResult();
        }
    }
}
