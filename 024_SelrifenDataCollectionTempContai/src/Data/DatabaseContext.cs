/*
 * Builds SQLite connections to the file named by the CaptureFilePath setting and wraps each one in
 * an IDatabaseConnection adapter. Before handing out a connection, it checks whether the database
 * file exists. If the file is missing, it runs the schema migrations on that connection. Handlers
 * call CreateConnection for each operation and dispose the result.
 */
using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer2.Domain;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Data.Common;
using System.IO;
using Selrifen.DataCollection.TempContainer2.Infra.TempContainer2Migrations;

namespace Selrifen.DataCollection.TempContainer2.Infra.Data
{
    public class DatabaseContext : ITempContainer2DatabaseContext
    {
        /// <summary>
        /// Guards the file-exists check together with the migrations that follow it.
        /// </summary>
        private readonly object _fileCreationLock = new();
        private readonly IConfiguration _configuration;
        private readonly ILogger<DatabaseContext> _logger;
        private readonly ILogger<SqLiteDatabaseConnectionAdapter> _sqLiteDatabaseConnectionAdapterLogger;
        /// <summary>
        /// Static, so the trace message appears once for all instances in the process, not once per
        /// instance.
        /// </summary>
        private static bool _hasLogged = false;

        public DatabaseContext(IConfiguration configuration, ILogger<DatabaseContext> logger,
            ILogger<SqLiteDatabaseConnectionAdapter> sqLiteDatabaseConnectionAdapterLogger)
        {
            _configuration = configuration;
            _logger = logger;
            _sqLiteDatabaseConnectionAdapterLogger = sqLiteDatabaseConnectionAdapterLogger;
            // Sets up the SQLite native provider before any SqliteConnection is created.
            SQLitePCL.Batteries.Init();
        }

        public IDatabaseConnection CreateConnection()
        {
            var repositoryFile = _configuration["CaptureFilePath"];

            var stringBuilder = new SqliteConnectionStringBuilder
            {
                DataSource = repositoryFile
            };

            if (!_hasLogged)
            {
                _logger.LogTrace("Connecting to file Database\n\tFile: {repositoryFile}", repositoryFile);
                _hasLogged = true;
            }

            var sqliteConnection = new SqliteConnection(stringBuilder.ToString());

            IDatabaseConnection connection = new SqLiteDatabaseConnectionAdapter(_sqLiteDatabaseConnectionAdapterLogger, sqliteConnection);

            // The lock stops two concurrent callers on this instance from both finding the file
            // missing and both running the migrations.
            lock (_fileCreationLock)
            {
                // The check is made on the file, not on the schema. An existing file is assumed to
                // contain the tables already, so migrations run only against a database that does
                // not exist yet.
                if (!File.Exists(repositoryFile))
                {
                    RunMigrations(connection);
                }
            }


            return connection;
        }


        /// <summary>
        /// Runs each migration script in array order, and blocks on each one until it finishes,
        /// because CreateConnection is synchronous.
        /// </summary>
        private void RunMigrations(IDatabaseConnection databaseConnection)
        {
            var migrations = new string[]
            {
                _01_Common.Up(),
            };

            foreach (var migration in migrations)
            {
                databaseConnection.ExecuteAsync(migration).GetAwaiter().GetResult();
            }
        }

    }
}
