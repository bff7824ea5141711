/*
 * Keeps the SQL text and fixed values the MSSQL plugin uses. The date-bounded queries are
 * composite format strings whose {0} and {1} slots sit inside quotes as literal bounds, and the
 * restore query adds a {2} slot for a raw expression, so these strings must be formatted before
 * they are sent. The backup-history and restore-history queries return identical column aliases,
 * each filling the other's columns with null, so both fit DatabaseBackupDto.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace MSSQLNative
{
    public static class MSSQLConstants
    {
        /// MS SQL 2005 was version 9 and its MS supported Platform on the server side until April 2016
        public const byte MsSqlOldestSupportedVersion = 9;

        /// <summary>
        /// TestConnection passes this many seconds to SqlTransport.InitConnection.
        /// </summary>
        public const int TestConnectionTimeoutInSeconds = 45;

        /// <summary>
        /// Stored in the plugin's hidden CombineTargetsIntoOneJob property and passed to
        /// MSSQLDataCollector. The Description attributes carry display text, and No is 0, so it is
        /// also the default(T) value.
        /// </summary>
        public enum CombineTargetsIntoOneJobEnum
        {
            [Description("No")]
            No = 0,
            [Description("Yes")]
            Yes
        }


        /// <summary>
        /// Returns one row per media family and file of each backup set, so a set written to two
        /// media families with three files gives six rows. The LEFT JOIN keeps sets that have no
        /// backupfile rows and leaves their file columns null. Only sets produced by this instance,
        /// per SERVERPROPERTY('ServerName'), that finished within the inclusive {0}..{1} range are
        /// returned, newest first.
        /// </summary>
        public const string GetBackupDataQuery = @"
SELECT
    bs.backup_set_id,
    bs.name,
    bs.server_name,
    bs.backup_start_date,
    bs.backup_finish_date,
    bs.expiration_date,
    bs.backup_size as overall_backup_size,
    bs.database_name,
    bs.user_name,
    bs.[type] as backup_level,
    bmf.device_type,
    bs.database_version,
    bf.physical_name as target_file_name,
    bf.file_size as target_file_size,
    bf.backup_size as target_file_backup_size,
    bf.file_type as target_file_type,
    bf.file_guid,
    bmf.physical_device_name,
    null as error_message,
    null as restore_date,
    null as stop_at,
    null as restore_history_id
FROM
    msdb.dbo.backupmediafamily bmf WITH(NOLOCK)
    INNER JOIN msdb.dbo.backupset bs WITH(NOLOCK)
    ON bmf.media_set_id = bs.media_set_id
    LEFT JOIN
    msdb.dbo.backupfile bf WITH(NOLOCK)
    ON bs.backup_set_id = bf.backup_set_id
WHERE
   bs.backup_finish_date >= '{0}' AND bs.backup_finish_date <= '{1}'
   AND bs.server_name = SERVERPROPERTY('ServerName')
ORDER BY
   bs.backup_finish_date DESC
";

/// Note about file_size and backup_size.
/// backup_size is the size of the data block within the media set that contains the particular backup. This backup size is the same as the size of the entire backup only when the backup is not a multifile backup.
/// file_size is the size of the particular database file, in bytes.
/// For more info see https://docs.microsoft.com/en-us/sql/relational-databases/system-tables/backupfile-transact-sql?view=sql-server-2017
/// https://docs.microsoft.com/en-us/sql/relational-databases/system-tables/backupset-transact-sql?view=sql-server-2017
/// https://docs.microsoft.com/en-us/sql/relational-databases/system-tables/backupmediafamily-transact-sql?view=sql-server-2017
/// https://docs.microsoft.com/en-us/previous-versions/sql/sql-server-2012/ms178536(v=sql.110)


        public const string GetFailedBackupsQuery = @"
DECLARE
        @ArchiveID int,
        @LogType int, 
        @Filter1Text nvarchar(255),
        @Filter2Text nvarchar(255),
        @FromDate datetime,
        @ToDate datetime
SELECT  
        @LogType=1,                     -- 1 = SQL Error Log
        @ArchiveID=0,                   -- Archive Number to read(0 = Current)
        @Filter1Text='BACKUP failed',   -- First Text Filter
        @Filter2Text='',                -- Second Text Filter
        @FromDate='{0}',   -- Start Date
        @ToDate='{1}'     -- End Date
EXEC xp_readerrorlog @ArchiveID, @LogType, @Filter1Text, @Filter2Text, @FromDate, @ToDate, 'ASC'
";

        /// <summary>
        /// Yields a single SQLServerVersion column holding the product version string.
        /// </summary>
        public const string GetSQLServerVersionQuery = @"
     SELECT SERVERPROPERTY('ProductVersion') as 'SQLServerVersion'
";

        /// <summary>
        /// Returns one row per restore for each media family of the restored set. The inner joins
        /// drop restores whose backup set or media family rows are missing. {2} is spliced in as
        /// raw SQL for target_file_backup_size, target_file_name takes the device name, and the
        /// backup-only columns become null. Rows are filtered to a restore_date within the
        /// inclusive {0}..{1} range on this server, newest first.
        /// </summary>
        public const string GetRestoreDataQuery = @"
SELECT
    bs.backup_set_id,
    bs.name,
    bs.server_name,
    bs.backup_start_date,
    bs.backup_finish_date,
    bs.expiration_date,
    bs.backup_size as overall_backup_size,
    bs.database_name,
    bs.user_name,
    rh.restore_type as backup_level,
    bmf.device_type,
    bs.database_version,
    rh.restore_date,
    rh.stop_at,
    rh.restore_history_id,
    bmf.physical_device_name as target_file_name,
    bs.backup_size as target_file_size,
    {2} as target_file_backup_size,
    null as target_file_type,
    null as error_message,
    null as file_guid,
    null as physical_device_name
FROM
    msdb.dbo.restorehistory rh WITH(NOLOCK)
    INNER JOIN msdb.dbo.backupset bs WITH(NOLOCK)
    ON rh.backup_set_id = bs.backup_set_id
    INNER JOIN msdb.dbo.backupmediafamily bmf WITH(NOLOCK)
    ON bs.media_set_id = bmf.media_set_id
    WHERE
    rh.restore_date >= '{0}' AND rh.restore_date <= '{1}'
    AND bs.server_name = SERVERPROPERTY('ServerName')
ORDER BY
    rh.restore_date DESC
";

        /// <summary>
        /// The four built-in databases; the clients query below excludes only tempdb through its
        /// own filter.
        /// </summary>
        public static readonly List<string> SystemDatabases = new List<string>() { "master", "tempdb", "model", "msdb" };

        /// <summary>
        /// Lists every database name on the instance except tempdb, in alphabetical order, so
        /// master, model and msdb are included.
        /// </summary>
        public const string GetBackupClientsQuery = @"
SELECT
    db.name
FROM
    master.sys.databases as db WITH(NOLOCK)
WHERE
    db.name <> 'tempdb'
	ORDER BY
	db.name
";
    }
}
