/*
 * Keeps a SQLite-backed list of job history detail IDs for in-progress jobs, stored in a
 * single-column table. The constructor borrows its connection from a BackupExecCacheChecker built
 * for the same directory, plug-in, version, server and label. Reads create the table only when the
 * database file has just been created, and treat a missing table in an older file as invalid data.
 * Writes replace the whole table inside one transaction, which also updates the cache version
 * through the checker.
 */
using Selrifen.ManagedAPI;
using Selrifen.SQLite;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace BackupExec
{
    internal class InProgressJobCache
    {
        /// <summary>
        /// Fails fast: if the checker or its SQLite connection is missing, the constructor throws,
        /// so every instance that exists holds a connection.
        /// </summary>
        private InProgressJobCache( string cacheDirectory, string plugIn, int? version, string serverName, string label  )
        {
            CacheChecker = BackupExecCacheChecker.GetInstance( cacheDirectory, plugIn, version, serverName, label );
            if (CacheChecker == null )
            {
                throw new ApplicationException( "Failed to create 'Cached In Progress Job' version checker." );
            }

            if (CacheChecker.SQLite == null )
            {
                throw new ApplicationException( "Failed to create SQLite conection for 'Cached In Progress Job'." );
            }
            SQLite = CacheChecker.SQLite;
        }

        /// <summary>
        /// Each call builds a new instance and checker; no instance is shared or reused between
        /// calls.
        /// </summary>
        public static InProgressJobCache GetInstance( string cacheDirectory, string plugIn, int? version, string serverName, string label )
        {
            return new InProgressJobCache( cacheDirectory, plugIn, version, serverName, label );
        }

        private SQLiteUtil SQLite { get; set; }
        private BackupExecCacheChecker CacheChecker { get; set; }

        /// <summary>
        /// Throws after logging if the connection has been closed, for example while the cache is
        /// being disposed.
        /// </summary>
        private void CheckConnection()
        {
            if (!SQLite.ValidConnection())
            {
                Logger.LogError( "Database was already closed, probably being disposed." );
                throw new ApplicationException( "Database was already closed, probably being disposed." );
            }
        }

        
        private static readonly string TableName = "jobDetailId";

        public static readonly string CreateTable = string.Format( "CREATE TABLE IF NOT EXISTS {0} ( jobHistoryDetailId      TEXT);", TableName );
        /// <summary>
        /// DISTINCT means an ID stored twice is still returned only once.
        /// </summary>
        public static readonly string SelectSql = string.Format( "SELECT DISTINCT jobHistoryDetailId FROM {0};", TableName );
        public static readonly string DeleteSql = string.Format( "DELETE FROM {0};", TableName );
        public static readonly string InsertSql = string.Format( "INSERT INTO {0} (jobHistoryDetailId)  VALUES (@jobHistoryDetailId)", TableName );
        /// <summary>
        /// A missing table is created only when FileState is Created; in an existing file it is
        /// logged and raised as an error.
        /// </summary>
        private void CreateJobIdTableWhenNew()
        {
            if (!SQLite.IsTableExist( TableName ))
            {
                if (SQLite.FileState != SQLiteFileState.Created)
                {
                    Logger.LogError( string.Format( "Invalid data. Missing {0} table.", TableName ) );
                    throw new ApplicationException( "Invalid data. Missing version table." );
                }
                CheckConnection();
                using (SQLiteCommand create = SQLite.CreateCommand())
                {
                    create.CommandText = CreateTable;
                    create.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the table has no rows, and leaves out null, empty or
        /// whitespace IDs that were read.
        /// </summary>
        public List<string> GetInProgressJobs()
        {
            List<string> list = new List<string>();

            CreateJobIdTableWhenNew();
            using (SQLiteCommand select = SQLite.CreateCommand())
            {
                select.CommandText = SelectSql;
                using (SQLiteDataReader reader = select.ExecuteReader())
                {
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string jobId = reader.GetString( 0 );
                            if (!string.IsNullOrWhiteSpace( jobId ))
                                list.Add( jobId );

                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Keeps only non-blank IDs and returns an empty list for null input, e.g. ["a", " ", null]
        /// gives ["a"].
        /// </summary>
        private List<string> RemoveEmptyId( List<string> ids )
        {
            List<string> newIds = new List<string>();
            if (ids != null)
            {
                foreach (var id in ids)
                {
                    if (!string.IsNullOrWhiteSpace( id ))
                        newIds.Add( id );
                }
            }
            return newIds;
        }

        /// <summary>
        /// Replaces the stored IDs with the given ones; the method returns true on any path that
        /// does not throw.
        /// </summary>
        public bool UpdateInProgressJobCache( List<string> jobIds )
        {
            // When BeginTransaction reports false, no version update, delete or insert runs.
            if (SQLite.BeginTransaction())
            {
                try
                {
                    CacheChecker.UpdateVersion();
                    // The same command object runs the delete first and then each insert.
                    using (SQLiteCommand delete= SQLite.CreateCommand())
                    {
                        delete.CommandText = DeleteSql;
                        delete.ExecuteNonQuery();

                        // A null or empty list leaves the table cleared.
                        if (jobIds != null && jobIds.Count > 0)
                        {
                            foreach (var jobId in jobIds)
                            {
                                
                                if (!string.IsNullOrWhiteSpace( jobId )) {
                                    delete.CommandText = InsertSql;
                                    delete.Parameters.Add( new SQLiteParameter( "@jobHistoryDetailId", jobId ) );
                                    delete.ExecuteNonQuery();
                                }
                                }
                        }
                    }

                    SQLite.Commit();
                }
                catch (Exception ex)
                {
                    // Any failure is logged, the transaction is rolled back and the exception is
                    // rethrown to the caller.
                    Logger.LogError( "Error while updating In Progress Job cache", ex.Message );
                    SQLite.RollBackTransaction();
                    throw;
                }
            }

            return true;

        }

    }
}
