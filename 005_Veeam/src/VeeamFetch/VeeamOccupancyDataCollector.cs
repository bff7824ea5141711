/*
 * Collects Veeam media occupancy inventory (devices, pools, volumes and backup images) from a
 * Veeam database on SQL Server or PostgreSQL, can record it to a capture file or replay it from
 * one, and bulk-inserts it into a Repository. CollectOccupancyData reads the product version and
 * picks SQL for that version and dialect. It runs each query through GetMediaData, whose per-kind
 * readers append rows to four shared record lists, and tape queries append to the same lists.
 * InitializeCaptureOrPlaybackData then either serializes those lists and the four inventory
 * headers or, in playback, replaces them from the capture. SaveDataToRepository runs last and
 * lowercases names before inserting.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace Veeam.VeeamFetch
{
    class VeeamOccupancyDataCollector
    {
        /// <summary>
        /// Compile-time switch for tape collection: CollectTapeMediaData runs the tape queries only
        /// when this is true and ProductVersionPriorTo95 says the server is 9.5 or later.
        /// </summary>
        private const bool TapeMediaOccupancyCollectionEnabled = true;

        #region Private Fields

        /// <summary>
        /// Canonical pool type labels written to MediaPoolInventoryRecord.CanonicalType; Unknown is
        /// the fallback whenever MediaPoolTypesMapping has no key for a row's proprietary type.
        /// </summary>
        private static class MediaPoolCanonicalType
        {
            public const string Unknown = "Unknown";
            public const string Tape = "Tape";
            public const string Disk = "Disk";
            public const string DataDomain = "Data Domain";
            public const string Cloud = "Cloud";
        }

        /// <summary>
        /// Maps proprietary pool type text to a canonical label using the default case-sensitive
        /// string comparer. Every pool query here selects NULL as ProprietaryType, which the reader
        /// turns into an empty string, so pool rows end up with Unknown.
        /// </summary>
        private readonly Dictionary<string, string> MediaPoolTypesMapping = new Dictionary<string, string>()
        {
            { "UNKNOWN", MediaPoolCanonicalType.Unknown },
            
        };

        /// <summary>
        /// Volume names already seen, keyed by the pool name exactly as read, before lower-casing.
        /// It lives for the whole instance, so the duplicate check in GetMediaVolumeInventoryRecord
        /// spans both the disk and the tape volume queries.
        /// </summary>
        private
            Dictionary<string, List<string>> volumeNameList
            = new Dictionary<string, List<string>>();

        /// <summary>
        /// Keys under which SaveDataToCapture writes each header and record list and
        /// GetDataFromCaptured reads them back; a capture is read by the same keys it was written
        /// with, so these values pair each write with its read.
        /// </summary>
        private readonly string MediaDeviceInventoryTag = "MediaDeviceInventoryTag";
        private readonly string MediaDeviceInventoryRecordTag = "MediaDeviceInventoryRecordTag";
        private readonly string MediaPoolInventoryTag = "MediaPoolInventoryTag";
        private readonly string MediaPoolInventoryRecordTag = "MediaPoolInventoryRecordTag";
        private readonly string MediaVolumeInventoryTag = "MediaVolumeInventoryTag";
        private readonly string MediaVolumeInventoryRecordTag = "MediaVolumeInventoryRecordTag";
        private readonly string MediaImageInventoryTag = "MediaImageInventoryTag";
        private readonly string MediaImageInventoryRecordTag = "MediaImageInventoryRecordTag";

        /// <summary>
        /// Device query for SQL Server: one row per backup repository, with its path as the device
        /// name. For repository type 3 the media server is the Data Domain server name from the
        /// left-joined table, otherwise the repository host name; NOLOCK reads without taking
        /// shared locks.
        /// </summary>
        private readonly string DeviceSql_SqlServer = @"SELECT
               CASE
                   WHEN br.type = 3 THEN dd.dd_server_name
                   ELSE h.name 
               END AS MediaServer 
              ,br.name AS LibraryName 
              ,path AS DeviceName
              ,status AS Status 
              ,br.type AS Type
            FROM [BackupRepositories] br WITH (NOLOCK)
            LEFT JOIN [Hosts] h WITH (NOLOCK) ON br.host_id = h.id
            LEFT JOIN [Backup.Model.DataDomainRepositoryServers] dd WITH (NOLOCK) ON br.id = dd.repository_id
            ;";

        /// <summary>
        /// PostgreSQL form of the device query. The Data Domain table name contains dots, so it is
        /// double-quoted as one lowercase identifier rather than read as schema and table.
        /// </summary>
        private readonly string DeviceSql_PostgreSql = @"SELECT
               CASE
	               WHEN br.type = 3 THEN dd.dd_server_name
	               ELSE h.name 
               END AS MediaServer 
              ,br.name AS LibraryName 
              ,path AS DeviceName
              ,status AS Status 
              ,br.type AS Type
            FROM BackupRepositories br
            LEFT JOIN Hosts h ON br.host_id = h.id
            LEFT JOIN ""backup.model.datadomainrepositoryservers"" dd ON br.id = dd.repository_id";

        /// <summary>
        /// Pool query that GetDataFromServer picks for versions before 11: one pool per repository,
        /// with Used computed as total minus free space. ProprietaryType is NULL, so CanonicalType
        /// falls back to Unknown.
        /// </summary>
        private readonly string PoolSql = @"SELECT
                total_space - free_space AS Used 
               ,total_space AS Total 
               ,name AS PoolName 
               ,type AS Type 
               ,null AS ProprietaryType
            FROM [BackupRepositories] WITH(NOLOCK)
            ;";

        /// <summary>
        /// Volume query for versions before 11: one volume per repository, named by its path, with
        /// the repository name used as both pool and library. Used is total minus free, and no
        /// Free, DeviceType, Host, Path, Description or Membership column is selected.
        /// </summary>
        private readonly string VolumeSql = @"SELECT
                br.path AS VolumeName,
                br.name AS PoolName,
                br.name AS LibraryName,
                NULL AS AllocationDate,
                br.total_space - br.free_space AS Used, 
                br.total_space AS Total,
                br.creation_date AS Created, 
                NULL AS Ejected,
                CASE
                    WHEN br.type = 3 THEN dd.dd_server_name 
                        ELSE h.name 
                    END AS MediaServer,
                NULL AS SlotNumber,
                br.status AS Status,
                br.type AS Type 
            FROM [BackupRepositories] br WITH (NOLOCK)
            LEFT JOIN [Hosts] h WITH (NOLOCK) ON br.host_id = h.id
            LEFT JOIN [Backup.Model.DataDomainRepositoryServers] dd WITH (NOLOCK) ON br.id = dd.repository_id
            ;";

        /// <summary>
        /// Image query for SQL Server: storages are grouped per protected object name, repository
        /// and media server, summing data and backup sizes and averaging the ratios. Values are
        /// cast to BIGINT before aggregating, so the sums are taken in 64-bit arithmetic. The inner
        /// joins keep only storages whose backup has a job bound to a repository.
        /// </summary>
        private readonly string ImageSql_SqlServer = @"SELECT 
                AVG(CAST(s.compress_ratio AS BIGINT)) AS CompressRatio,
                AVG(CAST(s.dedup_ratio AS BIGINT)) AS DedupRatio,
                SUM(CAST(s.data_size AS BIGINT)) AS PreCompressedSize, 
                SUM(CAST(s.backup_size AS BIGINT)) AS FinalSize, 
                ISNULL(bso.object_name, 'N\\A') AS ClientName, 
                NULL AS Expiration, 
                NULL AS FileCount, 
                NULL AS MediaGroupName, 
                CASE
                    WHEN br.type = 3 THEN dd.dd_server_name
                    ELSE h.name
                END AS MediaServer,
                br.name AS PoolName
            FROM [Backup.Model.Storages] s WITH (NOLOCK)
            LEFT JOIN BObjectsSensitiveInfo bso WITH (NOLOCK) ON bso.bObject_id = s.object_id
            LEFT JOIN [Backup.Model.Backups] b WITH (NOLOCK) ON b.id = s.backup_id
            JOIN BJobs bj WITH (NOLOCK) ON bj.id = b.job_id
            JOIN [BackupRepositories] br WITH (NOLOCK) ON br.id = bj.repository_id
            LEFT JOIN [Hosts] h WITH (NOLOCK) ON br.host_id = h.id
            LEFT JOIN [Backup.Model.DataDomainRepositoryServers] dd WITH (NOLOCK) ON br.id = dd.repository_id
            GROUP BY bso.object_name, br.name, br.type, h.name, dd.dd_server_name
            ;";

        /// <summary>
        /// PostgreSQL form of the image query; coalesce replaces ISNULL and dotted table names are
        /// double-quoted. Expiration, FileCount and MediaGroupName are NULL, so StringToLong leaves
        /// the first two null on the record.
        /// </summary>
        private readonly string ImageSql_PostgreSql = @"SELECT 
                AVG(CAST(s.compress_ratio AS BIGINT)) AS CompressRatio,
                AVG(CAST(s.dedup_ratio AS BIGINT)) AS DedupRatio,
                SUM(CAST(s.data_size AS BIGINT)) AS PreCompressedSize, 
                SUM(CAST(s.backup_size AS BIGINT)) AS FinalSize, 
                coalesce(bso.object_name, 'N\\A') AS ClientName, 
                NULL AS Expiration, 
                NULL AS FileCount, 
                NULL AS MediaGroupName, 
                CASE
                    WHEN br.type = 3 THEN dd.dd_server_name
                    ELSE h.name
                END AS MediaServer,
                br.name AS PoolName
            FROM ""backup.model.storages"" s
            LEFT JOIN BObjectsSensitiveInfo bso ON bso.bObject_id = s.object_id
            LEFT JOIN ""backup.model.backups"" b ON b.id = s.backup_id
            JOIN BJobs bj ON bj.id = b.job_id
            JOIN BackupRepositories br ON br.id = bj.repository_id
            LEFT JOIN Hosts h ON br.host_id = h.id
            LEFT JOIN ""backup.model.datadomainrepositoryservers"" dd ON br.id = dd.repository_id
            GROUP BY bso.object_name, br.name, br.type, h.name, dd.dd_server_name
            ;";

        /// <summary>
        /// Pool query for version 11 and later on SQL Server: space comes from the repository's
        /// container through the link table rather than from the repository row. A repository with
        /// no container gets 0 for both Used and Total, because the NULLs are replaced before
        /// subtracting.
        /// </summary>
        private readonly String Pool11Sql_SqlServer = @"SELECT 
                ISNULL(brc.totalspace, 0) - ISNULL(brc.freespace, 0) AS Used 
               ,ISNULL(brc.totalspace, 0) AS Total 
               ,name AS PoolName 
               ,br.type AS Type 
               ,null AS ProprietaryType 
            FROM [BackupRepositories] br WITH (NOLOCK)
            LEFT JOIN [BackupRepositoryContainer.Repositories] brcr WITH (NOLOCK) ON brcr.repositoryId = br.id 
            LEFT JOIN [BackupRepositoryContainer] brc WITH (NOLOCK) ON brc.id = brcr.id 
            ;";

        /// <summary>
        /// PostgreSQL form of the version 11 pool query; the aliases are unquoted, so PostgreSQL
        /// returns them folded to lowercase.
        /// </summary>
        private readonly String Pool11Sql_PostgreSql = @"select 
                coalesce(brc.totalspace, 0) - coalesce(brc.freespace, 0) as used 
               ,coalesce(brc.totalspace, 0) as total 
               ,name as poolname 
               ,br.type as type 
               ,null as proprietarytype 
            from ""backuprepositories"" br 
            left join ""backuprepositorycontainer.repositories"" brcr  on brcr.repositoryid = br.id 
            left join ""backuprepositorycontainer"" brc  on brc.id = brcr.id 
            ;";

        /// <summary>
        /// Version 11 volume query for SQL Server when both the gateway and the licensing tables
        /// exist. The inner derived table names the device type from the repository type code, with
        /// a fallback label for other codes. It resolves Host in this order: direct object storage,
        /// an explicit gateway row for the repository host, gateway auto-detection, the licensed
        /// DNS name matched by BIOS UUID, then the repository host name. Used comes from
        /// used_space, and Free is passed on as BytesCleanable.
        /// </summary>
        private readonly string Volume11Sql_SqlServerWithGateway = @"
                    SELECT
                    br.name AS PoolName,
                    br.name AS LibraryName,
                    br.path AS VolumeName,
                    NULL AS AllocationDate,
                    ISNULL(br.total_space, 0) AS Total,
                    ISNULL(br.free_space, 0) AS Free,
                    ISNULL(br.used_space, 0) as Used,                 
                    br.creation_date AS Created,
                    NULL AS Ejected,
                    br.MediaServer,
                    NULL AS SlotNumber,
                    br.status AS Status,
                    br.type AS Type,
                    ISNULL(br.DeviceType, '') AS DeviceType,
                    ISNULL(br.Host, '') AS Host, 
                    br.path AS Path,
                    br.description as description,
                    br.membership  as membership
                FROM(
                    SELECT
                        br.path,
                        br.name,
                        br.total_space,
                        br.free_space,
                        br.used_space,
                        b.creation_date,
                        br.status,
                        br.type,
                        br.host_name,
                        CASE
                            WHEN br.type = 3 THEN dd.dd_server_name
                            ELSE br.host_name
                        END AS MediaServer,
                        CASE
                            WHEN br.type = 0 THEN 'Windows'
                            WHEN br.type = 1 THEN 'Linux'
                            WHEN br.type = 2 THEN 'SMB'     
                            WHEN br.type = 3 THEN 'Dell Data Domain'
                            WHEN br.type = 4 THEN 'Cloud'
                            WHEN br.type = 9 THEN 'HPE StoreOnce'
                            WHEN br.type = 12 THEN 'Microsoft Azure Blob Storage'
                        ELSE 'Unknow'
                        END AS DeviceType,
                        CASE
                            WHEN b.is_object_storage = 1 THEN 'Direct'
                            WHEN g.repository_id IS NOT NULL THEN 'Gateway'
                            WHEN br.gateway_auto_detect = 1 THEN 'Gateway (auto)'       
                            WHEN l.dns_name IS NOT NULL THEN l.dns_name
                            ELSE br.host_name
                        END AS Host,
		                Isnull(br.description,'') as description,
		                Isnull(br.parent_rep_name,'') as membership
                        FROM ReportRepositoriesView br WITH (NOLOCK)
                            INNER JOIN [BackupRepositories] b WITH (NOLOCK) ON b.id = br.id
                            LEFT JOIN [Hosts] h WITH (NOLOCK) ON h.id = br.host_id
                            LEFT JOIN [PhysicalHosts] ph WITH (NOLOCK) ON ph.id = h.physical_host_id
                            LEFT JOIN [Licensing.LicensedInstances.UniquenessAttributes] l WITH (NOLOCK) ON l.bios_uuid = ph.bios_uuid
                            LEFT JOIN [BackupRepositories.Gateways] g WITH (NOLOCK) ON g.repository_id = br.id AND g.host_id = br.host_id
                            LEFT JOIN [Backup.Model.DataDomainRepositoryServers] dd WITH (NOLOCK) ON br.id = dd.repository_id) as br

             ;";

        /// <summary>
        /// Version 11 volume query for SQL Server when the gateway or the licensing table is
        /// missing, so neither is joined. Host is the repository host name, except that the value
        /// 'This server' is replaced by HOST_NAME(), the workstation name the session reports for
        /// its client.
        /// </summary>
        private readonly string Volume11Sql_SqlServerWithoutGateway = @"
                SELECT
                    br.name AS PoolName,
                    br.name AS LibraryName,
                    br.path AS VolumeName,
                    NULL AS AllocationDate,
                    ISNULL(br.total_space, 0) AS Total,
                    ISNULL(br.free_space, 0) AS Free,
                    ISNULL(br.used_space, 0) as Used,                 
                    br.creation_date AS Created,
                    NULL AS Ejected,
                    br.MediaServer,
                    NULL AS SlotNumber,
                    br.status AS Status,
                    br.type AS Type,
                    ISNULL(br.DeviceType, '') AS DeviceType,
                    ISNULL(br.Host, '') AS Host, 
                    br.path AS Path,
                    br.description as description,
                    br.membership  as membership 
                FROM(
                    SELECT
                        br.path,
                        br.name,
                        br.total_space,
                        br.free_space,
                        br.used_space,
                        b.creation_date,
                        br.status,
                        br.type,
                        br.host_name,
                        CASE
                            WHEN br.type = 3 THEN dd.dd_server_name
                            ELSE br.host_name
                        END AS MediaServer,
                        CASE
                            WHEN br.type = 0 THEN 'Windows'
                            WHEN br.type = 1 THEN 'Linux'
                            WHEN br.type = 2 THEN 'SMB'		
                            WHEN br.type = 3 THEN 'Dell Data Domain'
                            WHEN br.type = 4 THEN 'Cloud'
                            WHEN br.type = 9 THEN 'HPE StoreOnce'
                            WHEN br.type = 12 THEN 'Microsoft Azure Blob Storage'
                        ELSE 'Unknow'
                        END AS DeviceType,
                        CASE
                            WHEN br.host_name = 'This server' THEN HOST_NAME()
                            ELSE br.host_name
                        END AS Host,
		                Isnull(br.description,'') as description,
		                Isnull(br.parent_rep_name,'') as membership
                        FROM ReportRepositoriesView br WITH (NOLOCK)
                            INNER JOIN[BackupRepositories] b WITH (NOLOCK) ON b.id = br.id
                            LEFT JOIN [Backup.Model.DataDomainRepositoryServers] dd WITH (NOLOCK) ON br.id = dd.repository_id) as br
             ;";

        /// <summary>
        /// PostgreSQL form of the gateway volume query. is_object_storage and gateway_auto_detect
        /// are tested directly as booleans, and bios_uuid is cast to citext for the comparison with
        /// the physical host's bios_uuid.
        /// </summary>
        private readonly string Volume11Sql_PostgreSqlWithGateway = @"SELECT     
                br.name AS PoolName,
                br.name as LibraryName,
                br.path AS VolumeName,
                NULL AS AllocationDate,
                coalesce(br.total_space, 0) AS Total,
                coalesce(br.free_space, 0) AS Free,
                coalesce(br.used_space, 0) as Used,                 
                br.creation_date AS Created,
                NULL AS Ejected,
                br.MediaServer,
                NULL AS SlotNumber,
                br.status AS Status,
                br.type AS Type,
                coalesce(br.devicetype, '') as deviceType,
                coalesce(br.host, '') as host, 
                br.path as path,
                br.description as description,
                br.membership as membership 
            FROM (
                SELECT
                    br.path,
                    br.name,
                    br.total_space,
                    br.free_space, 
                    br.used_space,
                    b.creation_date,
                    br.status,
                    br.type,
                    br.host_name,
                    CASE 
                        WHEN br.type = 3 THEN dd.dd_server_name 
                        ELSE br.host_name 
                    END AS MediaServer,
                    CASE 
                        WHEN br.type = 0 THEN 'Windows'
                        WHEN br.type = 1 THEN 'Linux'
                        WHEN br.type = 2 THEN 'SMB'		
                        WHEN br.type = 3 THEN 'Dell Data Domain'
                        WHEN br.type = 4 THEN 'Cloud'
                        WHEN br.type = 9 THEN 'HPE StoreOnce'
                        WHEN br.type = 12 THEN 'Microsoft Azure Blob Storage'
                    ELSE 'Unknow'
                    END AS DeviceType,
                    CASE
                        WHEN b.is_object_storage THEN 'Direct'
                        WHEN g.repository_id IS NOT NULL THEN 'Gateway'
                        WHEN br.gateway_auto_detect THEN 'Gateway (auto)'		
                        WHEN l.dns_name IS NOT NULL THEN l.dns_name
                        ELSE br.host_name
                    END AS Host,
	                coalesce(br.description,'') as description,
	                coalesce(br.parent_rep_name,'') as membership
                FROM reportrepositoriesview br
                    INNER JOIN backuprepositories b ON b.id = br.id
                    LEFT JOIN hosts h ON h.id = br.host_id
                    LEFT JOIN physicalhosts ph ON ph.id = h.physical_host_id
                    LEFT JOIN ""licensing.licensedinstances.uniquenessattributes"" l ON CAST(l.bios_uuid as citext) = ph.bios_uuid
                    LEFT JOIN ""backuprepositories.gateways"" g ON g.repository_id = br.id AND g.host_id = br.host_id
                    LEFT JOIN ""backup.model.datadomainrepositoryservers"" dd ON br.id = dd.repository_id) as br
             ;";

        /// <summary>
        /// PostgreSQL form of the volume query used without the gateway and licensing tables; Host
        /// is simply the repository host name, with no 'This server' substitution.
        /// </summary>
        private readonly string Volume11Sql_PostgreSqlWihoutGateway = @"SELECT     
                br.name AS PoolName,
                br.name as LibraryName,
                br.path AS VolumeName,
                NULL AS AllocationDate,
                coalesce(br.total_space, 0) AS Total,
                coalesce(br.free_space, 0) AS Free,
                coalesce(br.used_space, 0) as Used,                 
                br.creation_date AS Created,
                NULL AS Ejected,
                br.MediaServer,
                NULL AS SlotNumber,
                br.status AS Status,
                br.type AS Type,
                coalesce(br.devicetype, '') as deviceType,
                coalesce(br.host, '') as host, 
                br.path as path,
                br.description as description,
                br.membership as membership  
            FROM (
                SELECT
                    br.path,
                    br.name,
                    br.total_space,
                    br.free_space, 
                    br.used_space,
                    b.creation_date,
                    br.status,
                    br.type,
                    br.host_name,
                    CASE 
                        WHEN br.type = 3 THEN dd.dd_server_name 
                        ELSE br.host_name 
                    END AS MediaServer,
                    CASE 
                        WHEN br.type = 0 THEN 'Windows'
                        WHEN br.type = 1 THEN 'Linux'
                        WHEN br.type = 2 THEN 'SMB'		
                        WHEN br.type = 3 THEN 'Dell Data Domain'
                        WHEN br.type = 4 THEN 'Cloud'
                        WHEN br.type = 9 THEN 'HPE StoreOnce'
                        WHEN br.type = 12 THEN 'Microsoft Azure Blob Storage'
                    ELSE 'Unknow'
                    END AS DeviceType,
                    br.host_name AS Host,
	                coalesce(br.description,'') as description,
	                coalesce(br.parent_rep_name,'') as membership
                    FROM ReportRepositoriesView br
                        INNER JOIN BackupRepositories b ON b.id = br.id
                        LEFT JOIN ""backup.model.datadomainrepositoryservers"" dd ON br.id = dd.repository_id) as br
             ;";

        /// <summary>
        /// Tape device query for SQL Server: one row per device per library it belongs to. The
        /// media server is the tape server id rendered as text, and the ' (Tape Server)' and '
        /// (Tape Library)' suffixes set these names apart from disk repository names in the shared
        /// lists.
        /// </summary>
        private readonly string TapeDeviceSql_SqlServer = @"SELECT
			    CAST(tl.tape_server_id AS VARCHAR(MAX)) + ' (Tape Server)' MediaServer,
			    tl.name + ' (Tape Library)' AS LibraryName,
                td.name AS DeviceName,
                td.state AS Status, 
                td.type AS Type	
		    FROM [Tape.libraries] tl WITH (NOLOCK)
		    JOIN [Tape.library_devices] tld WITH (NOLOCK) ON tld.library_id = tl.id
		    JOIN [Tape.devices] td WITH (NOLOCK) ON td.id = tld.device_id			
		    LEFT JOIN [Tape.hosts] th WITH (NOLOCK) ON th.id = tl.tape_server_id
            ;";

        /// <summary>
        /// PostgreSQL form of the tape device query, using || for concatenation and a plain VARCHAR
        /// cast.
        /// </summary>
        private readonly string TapeDeviceSql_PostgreSql = @"SELECT
			    CAST(tl.tape_server_id AS VARCHAR) || ' (Tape Server)' AS MediaServer,
			    tl.name || ' (Tape Library)' AS LibraryName,
                td.name AS DeviceName,
                td.state AS Status, 
                td.type AS Type	
		    FROM ""tape.libraries"" tl 
		    JOIN ""tape.library_devices"" tld ON tld.library_id = tl.id
           JOIN ""tape.devices"" td ON td.id = tld.device_id
           LEFT JOIN ""tape.hosts"" th ON th.id = tl.tape_server_id
            ;";

        /// <summary>
        /// Tape pool query for SQL Server: the inner query sums capacity and used space (capacity
        /// minus remaining, NULLs as 0) over each pool's media, grouped by pool name and type, and
        /// the outer query appends ' (Tape Pool)'. Example: one medium with capacity 100 and
        /// remaining 30 plus one with capacity 100 and remaining 100 give Used 70 and Total 200.
        /// </summary>
        private readonly string TapePoolSql_SqlServer = @"SELECT
			    pool_data.Used AS Used,
			    pool_data.Total AS Total,
			    pool_data.PoolName + ' (Tape Pool)' AS PoolName,
			    pool_data.Type AS Type,
			    NULL AS ProprietaryType
		    FROM (SELECT 
			    SUM(ISNULL(ttm.capacity, 0) - ISNULL(ttm.remaining, 0)) AS Used,     
			    SUM(ISNULL(ttm.capacity, 0)) AS Total,
			    tmp.name AS PoolName,
			    tmp.type AS Type
		    FROM [Tape.tape_mediums] ttm WITH (NOLOCK)
		    LEFT JOIN [Tape.media_pools] tmp WITH (NOLOCK) ON tmp.id = ttm.media_pool_id
		    GROUP BY tmp.name, tmp.type) AS pool_data
            ;";

        /// <summary>
        /// PostgreSQL form of the tape pool query. Its suffix is ' (tape Pool)', and
        /// SaveDataToRepository lowercases every pool record name, so both dialects end up with the
        /// same stored name.
        /// </summary>
        private readonly string TapePoolSql_PostgreSql = @"SELECT
			    pool_data.Used AS Used,
			    pool_data.Total AS Total,
			    pool_data.PoolName || ' (tape Pool)' AS PoolName,
			    pool_data.Type AS Type,
			    NULL AS ProprietaryType
		    FROM (SELECT 
			    SUM(COALESCE(ttm.capacity, 0) - COALESCE(ttm.remaining, 0)) AS Used,     
			    SUM(COALESCE(ttm.capacity, 0)) AS Total,
			    tmp.name AS PoolName,
			    tmp.type AS Type
		    FROM ""tape.tape_mediums"" ttm 
		    LEFT JOIN ""tape.media_pools"" tmp  ON tmp.id = ttm.media_pool_id
		    GROUP BY tmp.name, tmp.type) AS pool_data
            ;";

        /// <summary>
        /// Tape volume query for SQL Server: one row per tape medium with its pool, location
        /// library, original slot, and used space as capacity minus remaining. Status is the
        /// retired flag, which GetVolumeStatus keeps at 1 but turns from 0 into 4. The ' (Tape
        /// Pool)' suffix is what GetMediaVolumeInventoryRecord looks for to label the library
        /// 'tape'.
        /// </summary>
        private readonly string TapeVolumeSql_SqlServer = @"SELECT
			    ttm.name AS VolumeName,
			    tmp.name + ' (Tape Pool)' AS PoolName,
			    tl.name + ' (Tape Library)' AS LibraryName,
			    NULL AS AllocationDate,     
			    ISNULL(ttm.capacity, 0) - ISNULL(ttm.remaining, 0) AS Used,     
			    ISNULL(ttm.capacity, 0) AS Total,
			    ttm.media_time AS Created,
			    NULL AS Ejected,
			    CAST(tl.tape_server_id AS VARCHAR(MAX)) + ' (Tape Server)' AS MediaServer,
			    ttm.original_slot AS SlotNumber,
			    ttm.retired AS Status, --0 - online, 1 - offline
			    ttm.location_type AS Type
		    FROM [Tape.tape_mediums] ttm WITH (NOLOCK)
		    LEFT JOIN [Tape.libraries] tl WITH (NOLOCK) ON tl.id = ttm.location_library_id
		    LEFT JOIN [Tape.media_pools] tmp WITH (NOLOCK) ON tmp.id = ttm.media_pool_id
            ;";

        /// <summary>
        /// PostgreSQL form of the tape volume query; for a medium with no library, LibraryName and
        /// MediaServer are NULL, because concatenating NULL with || yields NULL.
        /// </summary>
        private readonly string TapeVolumeSql_PostgreSql = @"SELECT
			    ttm.name AS VolumeName,
			    tmp.name || ' (Tape Pool)' AS PoolName,
			    tl.name || ' (Tape Library)' AS LibraryName,
			    NULL AS AllocationDate,     
			    COALESCE(ttm.capacity, 0) - COALESCE(ttm.remaining, 0) AS Used,     
			    COALESCE(ttm.capacity, 0) AS Total,
			    ttm.media_time AS Created,
			    NULL AS Ejected,
			    CAST(tl.tape_server_id AS VARCHAR) || ' (Tape Server)' AS MediaServer,
			    ttm.original_slot AS SlotNumber,
			    ttm.retired AS Status, --0 - online, 1 - offline
			    ttm.location_type AS Type
		    FROM ""tape.tape_mediums"" ttm
		    LEFT JOIN ""tape.libraries"" tl ON tl.id = ttm.location_library_id
		    LEFT JOIN ""tape.media_pools"" tmp ON tmp.id = ttm.media_pool_id
            ;";

        #endregion

        /// <summary>
        /// Stores the repository, mode and server name, resolves RawCapturePath from the two paths,
        /// and fixes RefId at 1, which becomes InventoryID on every header and record. No database
        /// or file work happens here; capture paths are checked later, in
        /// InitializeCaptureOrPlaybackData.
        /// </summary>
        public VeeamOccupancyDataCollector(Repository repository, string serverName, Capture captureMode, string capturePath, string occupancyPlaybackPath)
        {
            Repository = repository;
            CaptureMode = captureMode;
            ServerName = serverName;
            SetRawCapturePath(occupancyPlaybackPath, capturePath);
            RefId = 1;
            // Errors found during collection and capture setup accumulate here; callers only get
            // copies made by GetCollectionStatus.
            DataCollectionStatus = new CollectionStatus();
        }

        /// <summary>
        /// Runs the database collection unless in playback, then returns the error counts. In
        /// playback nothing is read here, and the data comes later from
        /// InitializeCaptureOrPlaybackData. Failures in GetDataFromServer propagate as
        /// CollectOccupancyException.
        /// </summary>
        public CollectionStatus CollectOccupancyData(DbConnection connection, GalveDex.CollectionMethod dbType)
        {
            if (CaptureMode != Capture.Playback)
            {
                GetDataFromServer(connection, dbType, ServerName);
            }
            return GetCollectionStatus();
        }

        #region Private Properties
        private Selrifen.Capture.Capture CaptureMode { get; set; }
        private Repository Repository { get; set; }
        private string ServerName { get; set; }
        private Int64 RefId { get; set; }
        private CaptureUtil CaptureUtility { get; set; }
        private string RawCapturePath { get; set; }
        private string CapturePath { get; set; }
        private string CaptureName { get; set; }

        private DataSet DeviceDataSet { get; set; }
        private DataSet PoolDataSet { get; set; }
        private DataSet VolumeDataSet { get; set; }
        private DataSet ImageDataSet { get; set; }

        private MediaDeviceInventory MediaDeviceInventory { get; set; }
        private MediaPoolInventory MediaPoolInventory { get; set; }
        private MediaVolumeInventory MediaVolumeInventory { get; set; }
        private MediaImageInventory MediaImageInventory { get; set; }

        private CollectionStatus DataCollectionStatus { get; set; }

        /// <summary>
        /// Record lists filled by the reader methods. Each query appends to them, so disk and tape
        /// rows share a list, and GetDataFromCaptured replaces them wholesale in playback.
        /// </summary>
        private List<MediaDeviceInventoryRecord> deviceRecordList = new List<MediaDeviceInventoryRecord>();
        private List<MediaPoolInventoryRecord> poolRecordList = new List<MediaPoolInventoryRecord>();
        private List<MediaVolumeInventoryRecord> volumeRecordList = new List<MediaVolumeInventoryRecord>();
        private List<MediaImageInventoryRecord> imageRecordList = new List<MediaImageInventoryRecord>();
        #endregion

        #region Method Definitions

        /// <summary>
        /// Chooses the version 11 volume query. The gateway variant needs both the gateway table
        /// and the licensing table, because its Host expression joins both; otherwise the simpler
        /// variant is used. Each branch then picks the SQL Server text or, for any other dbType,
        /// the PostgreSQL text.
        /// </summary>
        private string GetVolumeSqlVersion11(DbConnection connection, GalveDex.CollectionMethod dbType)
        {
            if ((VerifyTableExists(connection, dbType,  "backuprepositories.gateways"))
                && (VerifyTableExists(connection, dbType, "licensing.licensedinstances.uniquenessattributes")))
            {
                return dbType == GalveDex.CollectionMethod.SQLServer
                    ? Volume11Sql_SqlServerWithGateway
                    : Volume11Sql_PostgreSqlWithGateway;
            }
            else
            {
                return dbType == GalveDex.CollectionMethod.SQLServer
                    ? Volume11Sql_SqlServerWithoutGateway
                    : Volume11Sql_PostgreSqlWihoutGateway;
            }
        }

        /// <summary>
        /// Returns whether a table exists, passing the name as a parameter. On SQL Server,
        /// QUOTENAME brackets the whole name, so a dotted name such as the gateway table is looked
        /// up as one identifier rather than as schema and table. On PostgreSQL, an
        /// information_schema entry with that exact name in any schema counts.
        /// </summary>
        private bool VerifyTableExists(DbConnection connection, GalveDex.CollectionMethod dbType, string tableName)
        {
            var sqlCheckGateways = dbType == GalveDex.CollectionMethod.SQLServer ?
                "IF OBJECT_ID (QUOTENAME(@tableName), N'U') IS NOT NULL SELECT 1 AS res ELSE SELECT 0 AS res; " :
                "select case when exists(select 1 from information_schema.tables where table_name = @tableName) then 1 else 0 end as res; ";

            // The parameter comes from a throwaway command, because the ExecuteScalar extension
            // used below takes the SQL text and the parameter rather than a command.
            var tableNameParameter = connection.CreateCommand().CreateParameter();
            tableNameParameter.ParameterName = "@tableName";
            tableNameParameter.Value = tableName;

            // Convert.ToInt32 turns a null result into 0, which reads as absent.
            int returnValue = Convert.ToInt32(connection.ExecuteScalar(sqlCheckGateways, tableNameParameter));
            return returnValue != 0;
        }

        /// <summary>
        /// In capture mode this must run after CollectOccupancyData, because it serializes the
        /// lists that collection filled. In playback it must run before SaveDataToRepository. With
        /// None no utility is created, and the else branch reads nothing.
        /// </summary>
        public void InitializeCaptureOrPlaybackData()
        {
            // A false result comes from SetCapturePath rejecting the configured path, and capture
            // or playback cannot proceed without it, so this throws.
            if (!this.InitializeCaptureUtil())
            {
                throw new CollectOccupancyException("Failed while initializing capture files");
            }

            // Anything other than Capture reaches the read branch, and it is a no-op when
            // CaptureUtility was never created.
            if (CaptureMode == global::Selrifen.Capture.Capture.Capture)
            {
                SaveDataToCapture();
            }
            else
            {
                GetDataFromCaptured();
            }
        }

        /// <summary>
        /// Obtains the capture utility for the current mode. None returns true without touching the
        /// file system and leaves CaptureUtility null. Otherwise the path must validate first.
        /// Plugin version, directory and flag are then set on the CaptureUtil type before Get opens
        /// the named capture, and grouped transactions hold the writes that SaveDataToCapture
        /// commits at the end.
        /// </summary>
        private bool InitializeCaptureUtil()
        {
            string captureFlag = "";
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    captureFlag = "capture";
                    break;
                case Selrifen.Capture.Capture.Playback:
                    captureFlag = "playback";
                    break;
                default:
                    break;
            }
            Logger.LogDebug("Veeam: setting capture flag to {0}", Enum.GetName(typeof(Capture), CaptureMode));
            if (CaptureMode == Capture.None)
            {
                return true;
            }

            var retValue = SetCapturePath();
            if (retValue)
            {
                CaptureUtil.SetPluginVersion("Veeam ", "26E34708");
                CaptureUtil.SetCaptureDirectory(CapturePath);
                CaptureUtil.SetCaptureFlag(captureFlag);
                CaptureUtility = CaptureUtil.Get(CaptureName);
                CaptureUtility.GroupWritesInTransactions(true);
            }
            return retValue;
        }

        /// <summary>
        /// A playback path from the UI wins unless it is blank or the word 'default' in any letter
        /// case; for example, 'Default' and an empty string both fall back to defaultCapturePath.
        /// The result is treated as a file path in both modes.
        /// </summary>
        private void SetRawCapturePath(string PlaybackPathFromUI, string defaultCapturePath)
        {
            if (!string.IsNullOrWhiteSpace(PlaybackPathFromUI) && string.Compare(PlaybackPathFromUI, "default", true) != 0)
            {
                RawCapturePath = PlaybackPathFromUI;
            }
            else
            {
                RawCapturePath = defaultCapturePath;
            }
        }

        /// <summary>
        /// Validates RawCapturePath and splits it into CapturePath (the directory) and CaptureName.
        /// Playback needs the file to exist and uses its name without extension. Capture moves any
        /// existing file aside and then needs its directory to exist. Rejections in these branches
        /// log and count a non-recoverable error before returning false.
        /// </summary>
        private bool SetCapturePath()
        {
            bool capturePathIsValid = false;
            if (CaptureMode == Capture.None)
            {
                return true;
            }

            // An empty path is a non-recoverable error in both capture and playback modes.
            // None has already returned above.
            if (string.IsNullOrWhiteSpace(RawCapturePath))
            {
                Logger.LogError("Unexpected empty capture path");
                DataCollectionStatus.FoundNonRecoverableError();
                return capturePathIsValid;
            }
            else
            {
                // Checked once here and used by both mode branches.
                var isFile = File.Exists(RawCapturePath);
                if (CaptureMode == Capture.Playback)
                {
                    if (isFile)
                    {
                        // Example: C:\cap\veeam.db plays back from directory C:\cap with capture
                        // name veeam.
                        CapturePath = Path.GetDirectoryName(RawCapturePath);
                        CaptureName = Path.GetFileNameWithoutExtension(RawCapturePath);
                        capturePathIsValid = true;
                    }
                    else
                    {
                        Logger.LogError("Not able to find capture file:'{0}'.", RawCapturePath);
                        DataCollectionStatus.FoundNonRecoverableError();
                    }
                }
                else if (CaptureMode == Capture.Capture)
                {
                    // An existing capture file is kept rather than overwritten. It becomes
                    // <path>.bak, and when a .bak already exists, File.Replace moves the current
                    // file into it and keeps the previous .bak as <path>.old.bak, ignoring
                    // metadata merge errors.
                    if (isFile)
                    {
                        Logger.LogInfo("File:{0}' already exists. " +
                           "Rename to bak file.", RawCapturePath);
                        string backupFile = RawCapturePath + ".bak";
                        if (File.Exists(backupFile))
                        {
                            string oldBakFile = RawCapturePath + ".old.bak";
                            File.Replace(RawCapturePath, backupFile, oldBakFile, true);
                        }
                        else
                        {
                            File.Move(RawCapturePath, backupFile);
                        }
                    }
                    // The directory of the configured file must already exist; it is not created
                    // here.
                    CapturePath = Path.GetDirectoryName(RawCapturePath);
                    if (Directory.Exists(CapturePath))
                    {
                        string timeStamp = DateTime.Now.Ticks.ToString();
                        CaptureName = string.Format("veeamMediaInvCapture", timeStamp);
                        Logger.LogDomInfo("Writing capture to {0}", CapturePath);
                        return capturePathIsValid = true;
                    }
                    else
                    {
                        CapturePath = string.Empty;
                        Logger.LogError("Not able to find capture directory:'{0}'.", RawCapturePath);
                        DataCollectionStatus.FoundNonRecoverableError();
                    }
                }
            }

            return capturePathIsValid;
        }

        /// <summary>
        /// Returns a new CollectionStatus seeded with the current count of each severity, so the
        /// returned object does not change when DataCollectionStatus is updated later.
        /// </summary>
        private CollectionStatus GetCollectionStatus()
        {
            CollectionStatus returnStatus = new CollectionStatus();
            returnStatus.FoundNonRecoverableError(DataCollectionStatus.NumberOfNonRecoverableErrors);
            returnStatus.FoundRecoverableError(DataCollectionStatus.NumberOfRecoverableErrors);
            returnStatus.FoundWarning(DataCollectionStatus.NumberOfWarnings);
            return returnStatus;
        }

        /// <summary>
        /// Runs one query and hands its reader to the record reader chosen by tableName. Each call
        /// appends to the matching list, which is how disk and tape results combine. An
        /// unrecognised tableName reads nothing, and the reader is disposed when the parser
        /// returns.
        /// </summary>
        private void GetMediaData(DbConnection connection, string sqlString, string tableName)
        {
            DbCommand sqlCommand = null;
            if (CaptureMode != Capture.Playback)
            {
                sqlCommand = connection.CreateCommand();
                sqlCommand.CommandText = sqlString;
                Logger.LogInfo("veeam: Fetching data...\n");
                Logger.LogInfo(sqlCommand.CommandText);
            }
            using (DbDataReader reader = GetReader(sqlCommand, tableName))
            {
                switch (tableName)
                {
                    case ("DeviceData"):
                        GetMediaDeviceInventoryRecords(reader);
                        break;
                    case ("PoolData"):
                        GetMediaPoolInventoryRecord(reader);
                        break;
                    case ("VolumeData"):
                        GetMediaVolumeInventoryRecord(reader);
                        break;
                    case ("ImageData"):
                        GetMediaImageInventoryRecord(reader);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Executes the command except in playback, where no command was built and null is returned
        /// instead.
        /// </summary>
        private DbDataReader GetReader(DbCommand sqlCommand, string captureTableName)
        {
            var reader = CaptureMode == Selrifen.Capture.Capture.Playback ?
                null : sqlCommand.ExecuteReader();
            return reader;
        }

        private bool ProductVersionPriorToVersion11(string version)
        {
            if (ProductVersionPriorTo8(version) || version.StartsWith("8.") || version.StartsWith("9.") || version.StartsWith("10."))
            {
                return true;
            }
            return false;
        }

        public static bool ProductVersionPriorTo95(string version)
        {
            if (ProductVersionPriorTo8(version) || version.StartsWith("8.") || version.StartsWith("9.0"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null, empty or whitespace versions count as older than 8. IsNullOrWhiteSpace is tested
        /// first, so neither these StartsWith calls nor those in the two callers, which call this
        /// method first, ever see null.
        /// </summary>
        public static bool ProductVersionPriorTo8(string version)
        {
            if (String.IsNullOrWhiteSpace(version) || version.StartsWith("5.") || version.StartsWith("6.") || version.StartsWith("7."))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the version, picks the query text for each kind, and runs devices, pools, volumes,
        /// images and then tape into the shared lists. The readers absorb row-level failures as
        /// recoverable errors, so what reaches the catch is a failure outside the per-row handling.
        /// It is logged, counted as non-recoverable and rethrown, and the inventory headers are
        /// built only after every step succeeds.
        /// </summary>
        private void GetDataFromServer(DbConnection connection, GalveDex.CollectionMethod dbType, string serverName)
        {
            try
            {
                var productVersionFromServer = GetVeeamProductVersionFromServer(connection, dbType, serverName);
                // The device query differs by dialect but is the same for every version.
                var deviceSql = dbType == GalveDex.CollectionMethod.SQLServer ? DeviceSql_SqlServer : DeviceSql_PostgreSql;
                string poolSql = null;
                string volumeSql = null;
                string imageSql = null;

                // Before 11, the repository row itself carries total and free space; from 11 on,
                // pool space comes from repository containers, and the volume query depends on
                // which tables exist.
                if (ProductVersionPriorToVersion11(productVersionFromServer))
                {
                    poolSql = PoolSql;
                    volumeSql = VolumeSql;
                }
                else
                {
                    volumeSql = GetVolumeSqlVersion11(connection, dbType);
                    if (dbType == GalveDex.CollectionMethod.SQLServer)
                    {
                        poolSql = Pool11Sql_SqlServer;
                    }
                    else
                    {
                        poolSql = Pool11Sql_PostgreSql;
                    }
                }

                GetMediaData(connection, deviceSql, "DeviceData");
                GetMediaData(connection, poolSql, "PoolData");
                GetMediaData(connection, volumeSql, "VolumeData");

                if (dbType == GalveDex.CollectionMethod.SQLServer)
                {
                    imageSql = ImageSql_SqlServer;
                }
                else
                {
                    imageSql = ImageSql_PostgreSql;
                }

                // Image storage queries are skipped for versions before 9.5, an empty version
                // string included, with a warning rather than an error.
                if (ProductVersionPriorTo95(productVersionFromServer))
                {
                    Logger.LogWarn("Skipping media image inventory collection since Veeam version " + productVersionFromServer
                        + " is not compatible");
                }
                else
                {
                    GetMediaData(connection, imageSql, "ImageData");
                }

                // Tape rows are appended after the disk rows in the same lists.
                CollectTapeMediaData(connection, dbType, productVersionFromServer);

            }
            catch (Exception ex)
            {
                // Only the message travels on in the new exception; the original exception object
                // is not attached to it.
                Logger.LogError(ex.Message);
                DataCollectionStatus.FoundNonRecoverableError();
                
                throw new CollectOccupancyException(
                    String.Format("Error found while getting occupancy data:'{0}'", ex.Message));
            }

            // Reached only on success; builds the four headers with one shared timestamp.
            PopulateOccupancyData();
        }

        /// <summary>
        /// Adds tape devices, pools and volumes for version 9.5 or later when the tape switch is
        /// on; there is no tape image query, so the image list holds disk storages only.
        /// </summary>
        private void CollectTapeMediaData(DbConnection connection, GalveDex.CollectionMethod dbType, string productVersionFromServer)
        {
            if (!ProductVersionPriorTo95(productVersionFromServer)
                && TapeMediaOccupancyCollectionEnabled)
            {
                string tapeDeviceSql = null;
                string tapePoolSql = null;
                string tapeVolumeSql = null;

                if (dbType == GalveDex.CollectionMethod.SQLServer)
                {
                    tapeDeviceSql = TapeDeviceSql_SqlServer;
                    tapePoolSql = TapePoolSql_SqlServer;
                    tapeVolumeSql = TapeVolumeSql_SqlServer;
                }
                else
                {
                    tapeDeviceSql = TapeDeviceSql_PostgreSql;
                    tapePoolSql = TapePoolSql_PostgreSql;
                    tapeVolumeSql = TapeVolumeSql_PostgreSql;
                }

                GetMediaData(connection, tapeDeviceSql, "DeviceData");
                GetMediaData(connection, tapePoolSql, "PoolData");
                GetMediaData(connection, tapeVolumeSql, "VolumeData");
            }
        }

        /// <summary>
        /// Returns null if the passed string hasn't a valid long
        /// </summary>
        private long? StringToLong(string strValue)
        {
            long? value = null;
            // TryParse uses the current culture and integer style, so '1,024' and '12.5' both
            // yield null, as do empty text and DBNull, whose ToString is empty.
            var check = long.TryParse(strValue, out var longValue);
            if (!string.IsNullOrEmpty(strValue) && check)
            {
                value = longValue;
            }
            return value;
        }

        /// <summary>
        /// Keeps Veeam status codes 1 to 4 and maps everything else, including null, zero,
        /// negatives and values above 4, to 4. Example: 2 stays 2, while 0 and 7 both become 4.
        /// </summary>
        private long? GetVolumeStatus(long? volumeStatus)
        {
            long defaultValue = 4; // unknown -> Veeam status code are { 1 = available, 2 = full, 3 = damaged, 4 = unknown}
            if (volumeStatus.HasValue)
            {
                if (volumeStatus.Value <= 0 || volumeStatus.Value > defaultValue)
                {
                    volumeStatus = defaultValue;
                }
            }
            else
            {
                volumeStatus = defaultValue;
            }

            return volumeStatus;
        }

        /// <summary>
        /// Builds one device record per row. A failure on a row, such as GetOrdinal throwing for a
        /// missing column, logs a recoverable error and skips just that row.
        /// </summary>
        private void GetMediaDeviceInventoryRecords(DbDataReader reader)
        {
            while (reader.Read())
            {
                var mediaDeviceInventoryRecord = new MediaDeviceInventoryRecord();
                try
                {
                    mediaDeviceInventoryRecord.InventoryID = RefId;
                    mediaDeviceInventoryRecord.MediaServerName = reader[reader.GetOrdinal("MediaServer")].ToString();
                    mediaDeviceInventoryRecord.LibraryName = reader[reader.GetOrdinal("LibraryName")].ToString();
                    mediaDeviceInventoryRecord.DeviceName = reader[reader.GetOrdinal("DeviceName")].ToString();
                    var statusValue = StringToLong(reader[reader.GetOrdinal("Status")].ToString());
                    // Status collapses to 0 when the value is missing, non-numeric or zero, and to
                    // 1 for any other integer, so '2' becomes 1.
                    mediaDeviceInventoryRecord.Status = (!statusValue.HasValue || statusValue.Value == 0) ? 0 : 1;
                    // TypeName keeps the raw repository or device type code as text.
                    mediaDeviceInventoryRecord.TypeName = reader[reader.GetOrdinal("Type")].ToString();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    DataCollectionStatus.FoundRecoverableError();
                    mediaDeviceInventoryRecord = null;
                    continue;
                }
                if (mediaDeviceInventoryRecord != null)
                {
                    deviceRecordList.Add(mediaDeviceInventoryRecord);
                }
            }
        }
        /// <summary>
        /// Builds one pool record per row, with the same per-row error handling as the device
        /// reader; Used and Total become ByteCount and Capacity and stay null when they are not
        /// integer text.
        /// </summary>
        private void GetMediaPoolInventoryRecord(DbDataReader reader)
        {
            while (reader.Read())
            {
                var mediaPoolInventoryRecord = new MediaPoolInventoryRecord();
                try
                {
                    mediaPoolInventoryRecord.InventoryID = RefId;
                    mediaPoolInventoryRecord.PoolName = reader[reader.GetOrdinal("PoolName")].ToString();
                    mediaPoolInventoryRecord.ByteCount = StringToLong(reader[reader.GetOrdinal("Used")].ToString());
                    mediaPoolInventoryRecord.Capacity = StringToLong(reader[reader.GetOrdinal("Total")].ToString());
                    mediaPoolInventoryRecord.TypeName = reader[reader.GetOrdinal("Type")].ToString();
                    string proprietaryType = reader[reader.GetOrdinal("ProprietaryType")].ToString();
                    mediaPoolInventoryRecord.ProprietaryType = proprietaryType;
                    // ProprietaryType is looked up verbatim in MediaPoolTypesMapping; a DBNull
                    // value reads as an empty string, which falls back to Unknown.
                    mediaPoolInventoryRecord.CanonicalType = MediaPoolTypesMapping.ContainsKey(proprietaryType) ?
                        MediaPoolTypesMapping[proprietaryType] : MediaPoolCanonicalType.Unknown;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    DataCollectionStatus.FoundRecoverableError();
                    mediaPoolInventoryRecord = null;
                    continue;
                }
                if (mediaPoolInventoryRecord != null)
                {
                    poolRecordList.Add(mediaPoolInventoryRecord);
                }
            }
            return;
        }

        /// <summary>
        /// Parses the text with the current culture and returns whole seconds since 1970-01-01,
        /// truncating fractions; the subtraction itself applies no time zone adjustment. Example:
        /// '1970-01-02 00:00:30' gives 86430. Text that does not parse, empty text included,
        /// returns 0 rather than null.
        /// </summary>
        private long? VeeamDateToSelrifenDate(string dateString)
        {
            DateTime veeamDate = new DateTime();
            var isDate = DateTime.TryParse(dateString, out veeamDate);
            DateTime unixEpoch = new DateTime(1970, 1, 1);
            if (isDate)
            {
                Int64 diff = (int)(veeamDate - unixEpoch).TotalSeconds;
                return (Int64)diff;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Builds volume records whose stored name combines the volume name and the media server. A
        /// row whose volume name was already seen in the same pool, compared as exact
        /// case-sensitive text, is logged as a recoverable error and dropped before the try block,
        /// so it never reaches the list.
        /// </summary>
        private void GetMediaVolumeInventoryRecord(DbDataReader reader)
        {
            while (reader.Read())
            {
                var mediaVolumeInventoryRecord = new MediaVolumeInventoryRecord();
                string poolName = DataReaderHelper.GetColumn(reader, "PoolName");
                if(!volumeNameList.ContainsKey(poolName))
                {
                    volumeNameList.Add(poolName, new List<string>());
                }
                string volumeName = DataReaderHelper.GetColumn(reader, "VolumeName");
                if(volumeNameList[poolName].Contains(volumeName))
                {
                    Logger.LogError("Duplicate volume found:'{0}' while getting media volume inventory record. Pool: '{1}'", volumeName, poolName);
                    DataCollectionStatus.FoundRecoverableError();
                    continue;
                }
                // The name is recorded before the fields are read, so a row that later fails
                // inside the try still blocks a later duplicate.
                volumeNameList[poolName].Add(volumeName);
                try
                {
                    // Composite key -> volume Name + media server name
                    string mediaServerName = DataReaderHelper.GetColumn(reader, "MediaServer");
                    // A missing media server falls back to the pool name, so the volume still gets
                    // a composite name.
                    mediaServerName = !string.IsNullOrEmpty(mediaServerName) ? mediaServerName : (poolName ?? "");

                    // The name parts are lowercased so names that differ only in case produce the
                    // same stored values; the duplicate check above ran on the original casing.
                    poolName = poolName.ToLowerInvariant();
                    mediaServerName = mediaServerName.ToLowerInvariant();
                    volumeName = volumeName.ToLowerInvariant();
                    
                    mediaVolumeInventoryRecord.InventoryID = RefId;
                    // Example: volume 'E:\Backups' on server 'SRV01' becomes 'e:\backups (srv01)'.
                    // With no volume name, the record is named by the media server alone, and the
                    // bare volume name is used only when the media server and the pool name are
                    // both empty.
                    mediaVolumeInventoryRecord.VolumeName = !string.IsNullOrEmpty(mediaServerName) ? 
                        (!string.IsNullOrEmpty(volumeName) ? volumeName + " (" + mediaServerName + ")" : mediaServerName)
                        : volumeName;
                    mediaVolumeInventoryRecord.PoolName = poolName;
                    // Tape pools carry ' (Tape Pool)' from the tape queries, so their volumes get
                    // library 'tape' rather than the library name; for example, pool 'daily (tape
                    // pool)' gives 'tape'.
                    mediaVolumeInventoryRecord.LibraryName = (mediaVolumeInventoryRecord.PoolName.ToLower().Contains("tape pool")) 
                        ? "tape" : DataReaderHelper.GetColumn(reader, "LibraryName").ToLowerInvariant() ;
                    mediaVolumeInventoryRecord.MediaServerName = mediaServerName;
                    mediaVolumeInventoryRecord.ByteCount = StringToLong(DataReaderHelper.GetColumn(reader, "Used"));
                    mediaVolumeInventoryRecord.Capacity = StringToLong(DataReaderHelper.GetColumn(reader, "Total"));
                    // Free space from the version 11 queries is reported as the cleanable byte
                    // count.
                    mediaVolumeInventoryRecord.BytesCleanable = StringToLong(DataReaderHelper.GetColumn(reader, "Free"));
                    // Created goes through VeeamDateToSelrifenDate, so a missing or unparseable
                    // date is stored as 0.
                    mediaVolumeInventoryRecord.CreationDate = VeeamDateToSelrifenDate(DataReaderHelper.GetColumn(reader, "Created"));
                    mediaVolumeInventoryRecord.AllocationDate = null;
                    mediaVolumeInventoryRecord.Status = this.GetVolumeStatus(StringToLong(DataReaderHelper.GetColumn(reader, "Status")));
                    mediaVolumeInventoryRecord.Ejected = null;
                    mediaVolumeInventoryRecord.SlotNumber = StringToLong(DataReaderHelper.GetColumn(reader, "SlotNumber"));
                    mediaVolumeInventoryRecord.TypeName = DataReaderHelper.GetColumn(reader, "Type");
                    // These extension values come from the version 11 query columns and are
                    // attached by name through CommonPluginHelper.
                    CommonPluginHelper.AddVolumeInventoryExtension(ref mediaVolumeInventoryRecord, "Device Type", DataReaderHelper.GetColumn(reader, "DeviceType"));
                    CommonPluginHelper.AddVolumeInventoryExtension(ref mediaVolumeInventoryRecord, "Host", DataReaderHelper.GetColumn(reader, "Host"));
                    CommonPluginHelper.AddVolumeInventoryExtension(ref mediaVolumeInventoryRecord, "Path", DataReaderHelper.GetColumn(reader, "Path"));
                    CommonPluginHelper.AddVolumeInventoryExtension(ref mediaVolumeInventoryRecord, "Description", DataReaderHelper.GetColumn(reader, "Description"));
                    CommonPluginHelper.AddVolumeInventoryExtension(ref mediaVolumeInventoryRecord, "Membership", DataReaderHelper.GetColumn(reader, "Membership"));
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    DataCollectionStatus.FoundRecoverableError();
                    mediaVolumeInventoryRecord = null;
                    continue;
                }
                if (mediaVolumeInventoryRecord != null)
                {
                    volumeRecordList.Add(mediaVolumeInventoryRecord);
                }
            }
            return;
        }
        /// <summary>
        /// Builds one image record per grouped storage row. Text columns are copied as read, and
        /// sizes are derived in CalculateByteCounts. Per-row failures, including those raised
        /// inside CalculateByteCounts, count as recoverable and skip the row.
        /// </summary>
        private void GetMediaImageInventoryRecord(DbDataReader reader)
        {
            while (reader.Read())
            {
                var mediaImageInventoryRecord = new MediaImageInventoryRecord();
                try
                {
                    mediaImageInventoryRecord.InventoryID = RefId;
                    mediaImageInventoryRecord.MediaServerName = reader[reader.GetOrdinal("MediaServer")].ToString();
                    mediaImageInventoryRecord.ClientName = reader[reader.GetOrdinal("ClientName")].ToString();
                    mediaImageInventoryRecord.PoolName = reader[reader.GetOrdinal("PoolName")].ToString();
                    mediaImageInventoryRecord.MediaGroupName = reader[reader.GetOrdinal("MediaGroupName")].ToString();
                    mediaImageInventoryRecord.Expiration = StringToLong(reader[reader.GetOrdinal("Expiration")].ToString());
                    mediaImageInventoryRecord.FileCount = StringToLong(reader[reader.GetOrdinal("FileCount")].ToString());
                    CalculateByteCounts(reader, mediaImageInventoryRecord);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    DataCollectionStatus.FoundRecoverableError();
                    mediaImageInventoryRecord = null;
                    continue;
                }

                if (mediaImageInventoryRecord != null)
                {
                    imageRecordList.Add(mediaImageInventoryRecord);
                }
            }
            return;
        }

        /// <summary>
        /// Sets the image byte counts. If the row has both Used and Dedupe columns, they are copied
        /// directly. Otherwise the summed sizes are used: when the final size exceeds the
        /// pre-compression size, both byte counts are the final size; else ByteCount is the final
        /// size and ByteCountDedup is the larger of the final size and the pre-compression size
        /// scaled by the dedup ratio percent.
        /// </summary>
        private void CalculateByteCounts(DbDataReader reader, MediaImageInventoryRecord imageRecord)
        {
            // These fields wasn't populated with Veeam 8 or above, see PreCompressedSize and FinalSize fields instead
            if (VeeamCollectionUtility.HasColumn(reader, "Used") &&
                VeeamCollectionUtility.HasColumn(reader, "Dedupe"))
            {
                imageRecord.ByteCount = StringToLong(reader[reader.GetOrdinal("Used")].ToString());
                imageRecord.ByteCountDedup = StringToLong(reader[reader.GetOrdinal("Dedupe")].ToString());
                return;
            }

            // Veeam 8 or above
            var precompByteCount = StringToLong(reader[reader.GetOrdinal("PreCompressedSize")].ToString());
            var compressPercent = StringToLong(reader[reader.GetOrdinal("DedupRatio")].ToString()); // specifies dedup data ratio
            var compressRatio = StringToLong(reader[reader.GetOrdinal("CompressRatio")].ToString()); // deprecated, it isn't colected
            var finalSize = StringToLong(reader[reader.GetOrdinal("FinalSize")].ToString());

            // some plugins use used and dedupped field that contain the bigger of the two values.
            if (finalSize > precompByteCount)
            {
                imageRecord.ByteCountPrecompression = precompByteCount;
                imageRecord.ByteCountDedup = finalSize;
                imageRecord.ByteCount = finalSize;
                return;
            }

            // Example: pre-compressed 1000, final 400 and DedupRatio 50 give 1000 × 50 / 100 =
            // 500, so ByteCountDedup is 500 and ByteCount is 400. With a ratio of 0 or null, the
            // dedup count is the final size. A null size reaching one of the explicit casts below
            // throws, and the caller counts that row as a recoverable error.
            var dedupByteCount = 0L;
            // following the same logic as the rest of backup plugins, returning ByteCountDedup as the actual used space
            // and ByteCount as the uncompressed size on file
            if (compressPercent > 0)
            {
                dedupByteCount = (long)((double)precompByteCount * ((double)compressPercent / (double)100));
            }
            else
            {
                dedupByteCount = (long)(double)finalSize;
            }
            imageRecord.ByteCountPrecompression = precompByteCount;
            imageRecord.ByteCountDedup = finalSize > dedupByteCount ? finalSize : dedupByteCount;
            imageRecord.ByteCount = finalSize;
        }

        /// <summary>
        /// Creates the four inventory headers the record lists belong to. All four share one UTC
        /// timestamp converted by SelrifenUtils.ToSelrifenDate, InventoryID RefId and the
        /// collector's server name.
        /// </summary>
        private void PopulateMediaInventoryData()
        {
            Int64? invDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime());
            // Media Device inventory populate
            MediaDeviceInventory = new MediaDeviceInventory()
            {
                InventoryDate = invDate,
                InventoryID = RefId,
                ServerName = ServerName
            };
            // Media Pool inventory populate
            MediaPoolInventory = new MediaPoolInventory()
            {
                InventoryDate = invDate,
                InventoryID = RefId,
                ServerName = ServerName
            };
            // Media Volume inventory populate
            MediaVolumeInventory = new MediaVolumeInventory()
            {
                InventoryDate = invDate,
                InventoryID = RefId,
                ServerName = ServerName
            };
            // Media Image inventory populate  
            MediaImageInventory = new MediaImageInventory()
            {
                InventoryDate = invDate,
                InventoryID = RefId,
                ServerName = ServerName
            };
        }

        /// <summary>
        /// Called only after a successful server collection; in playback the headers come from the
        /// capture instead.
        /// </summary>
        private void PopulateOccupancyData()
        {
            PopulateMediaInventoryData();
        }

        /// <summary>
        /// Writes each header followed by its record list under its tag. Nothing is written when no
        /// capture utility exists, as in None mode.
        /// </summary>
        private void SaveDataToCapture()
        {
            if (CaptureUtility != null)
            {
                CaptureUtility.WriteCapture(MediaDeviceInventoryTag,
                            CaptureUtility.DataContractSerializeObject(MediaDeviceInventory));
                CaptureUtility.WriteCapture(MediaDeviceInventoryRecordTag,
                            CaptureUtility.DataContractSerializeObject(deviceRecordList));
                CaptureUtility.WriteCapture(MediaPoolInventoryTag,
                            CaptureUtility.DataContractSerializeObject(MediaPoolInventory));
                CaptureUtility.WriteCapture(MediaPoolInventoryRecordTag,
                            CaptureUtility.DataContractSerializeObject(poolRecordList));
                CaptureUtility.WriteCapture(MediaVolumeInventoryTag,
                            CaptureUtility.DataContractSerializeObject(MediaVolumeInventory));
                CaptureUtility.WriteCapture(MediaVolumeInventoryRecordTag,
                            CaptureUtility.DataContractSerializeObject(volumeRecordList));
                CaptureUtility.WriteCapture(MediaImageInventoryTag,
                            CaptureUtility.DataContractSerializeObject(MediaImageInventory));
                CaptureUtility.WriteCapture(MediaImageInventoryRecordTag,
                            CaptureUtility.DataContractSerializeObject(imageRecordList));
                // Ends the grouped writes enabled by GroupWritesInTransactions(true) in
                // InitializeCaptureUtil.
                CaptureUtility.Commit();
            }
        }

        /// <summary>
        /// Replaces the headers and record lists with the objects stored under the same tags
        /// SaveDataToCapture uses; in playback this is the only source of data before
        /// SaveDataToRepository.
        /// </summary>
        private void GetDataFromCaptured()
        {
            if (CaptureUtility != null)
            {
                MediaDeviceInventory = CaptureUtility.DataContractDeserializeObject<MediaDeviceInventory>(
                            CaptureUtility.ReadPlayback(MediaDeviceInventoryTag));
                deviceRecordList = CaptureUtility.DataContractDeserializeObject<List<MediaDeviceInventoryRecord>>(
                            CaptureUtility.ReadPlayback(this.MediaDeviceInventoryRecordTag));
                MediaPoolInventory = CaptureUtility.DataContractDeserializeObject<MediaPoolInventory>(
                            CaptureUtility.ReadPlayback(this.MediaPoolInventoryTag));
                poolRecordList = CaptureUtility.DataContractDeserializeObject<List<MediaPoolInventoryRecord>>(
                            CaptureUtility.ReadPlayback(this.MediaPoolInventoryRecordTag));
                MediaVolumeInventory = CaptureUtility.DataContractDeserializeObject<MediaVolumeInventory>(
                            CaptureUtility.ReadPlayback(this.MediaVolumeInventoryTag));
                volumeRecordList = CaptureUtility.DataContractDeserializeObject<List<MediaVolumeInventoryRecord>>(
                            CaptureUtility.ReadPlayback(this.MediaVolumeInventoryRecordTag));
                MediaImageInventory = CaptureUtility.DataContractDeserializeObject<MediaImageInventory>(
                            CaptureUtility.ReadPlayback(this.MediaImageInventoryTag));
                imageRecordList = CaptureUtility.DataContractDeserializeObject<List<MediaImageInventoryRecord>>(
                            CaptureUtility.ReadPlayback(this.MediaImageInventoryRecordTag));


            }
        }

        /// <summary>
        /// Inserts the four headers, then the records. Server, library and pool names are first
        /// lowercased to the same case as the volume records, and device records are reduced to the
        /// first one per device name and library name pair. Volumes go through
        /// SubmitMediaVolumeInventoryRecord rather than BulkInsert.
        /// </summary>
        public void SaveDataToRepository()
        {
            Repository.MediaDeviceInventory.BulkInsert(new MediaDeviceInventory[] { MediaDeviceInventory });
            Repository.MediaPoolInventory.BulkInsert(new MediaPoolInventory[] { MediaPoolInventory });
            Repository.MediaVolumeInventory.BulkInsert(new MediaVolumeInventory[] { MediaVolumeInventory });
            Repository.MediaImageInventory.BulkInsert(new MediaImageInventory[] { MediaImageInventory });

            // ToLowerInvariant needs non-null names; rows read from the database have text here,
            // because ToString on a column value, DBNull included, does not return null.
            deviceRecordList.ForEach(x => x.MediaServerName = x.MediaServerName.ToLowerInvariant());
            imageRecordList.ForEach(x => x.MediaServerName = x.MediaServerName.ToLowerInvariant());
            deviceRecordList.ForEach(x => x.LibraryName = x.LibraryName.ToLowerInvariant());
            imageRecordList.ForEach(x => x.PoolName = x.PoolName.ToLowerInvariant());
            poolRecordList.ForEach(x => x.PoolName = x.PoolName.ToLowerInvariant());

            if (deviceRecordList != null && deviceRecordList.Count > 0)
            {
                // Example: devices 'E:\Backups' in libraries 'Repo' and 'REPO' collapse to one,
                // because the library name was lowercased above; the device name keeps its case,
                // so 'E:\Backups' and 'e:\backups' stay separate.
                deviceRecordList = deviceRecordList.GroupBy(x => new
                {
                    x.DeviceName,
                    x.LibraryName
                })
                .Select(y => y.First()).ToList();
            }

            Repository.MediaDeviceInventoryRecord.BulkInsert(deviceRecordList);
            Repository.MediaPoolInventoryRecord.BulkInsert(poolRecordList);

            Repository.SubmitMediaVolumeInventoryRecord(volumeRecordList);
            // it is not a good idea to call BulkInsert with a large volume of data
            // when there are a foreign key attached
            Repository.MediaImageInventoryRecord.BulkInsert(imageRecordList);
        }

        /// <summary>
        /// Gets VeeamBackup product version from VeeamProductVersion table on database when present,
        /// otherwise use custom logic to check the version from other tables (because the VeeamProductVersion 
        /// table was added in Veeam 9.5). The logic was copied from the previous version. The table was added
        /// in Veeam 9.5 -> https://helpcenter.veeam.com/docs/backup/vsphere/release_history.html?ver=100.
        /// </summary>
        /// <remarks>
        /// Custom version check can miss the major version and the situation is refered as it_was_95.
        /// </remarks>
        /// <returns>Returns the Veeam product version</returns>
        private string GetVeeamProductVersionFromServer(DbConnection connection, GalveDex.CollectionMethod dbType, string serverName)
        {
            // Existence checks for the VeeamProductVersion table and column, one text per dialect;
            // the PostgreSQL checks use lowercase names, because unquoted identifiers are folded
            // to lowercase there.
            string sqlCheckSgl = "IF OBJECT_ID (N'VeeamProductVersion', N'U') IS NOT NULL SELECT 1 AS res ELSE SELECT 0 AS res; ";
            string sqlCheckPgSql = "select case when exists(select 1 from information_schema.tables where table_name = 'veeamproductversion') then 1 else 0 end as res; ";
            string sqlCheckVersionColumnSql = "IF COL_LENGTH('dbo.VeeamProductVersion', 'VeeamProductVersion') IS NOT NULL SELECT 1 AS res ELSE SELECT 0 AS res; ";
            string sqlCheckVersionColumnPgSql = "select case when exists (select 1 from information_schema.columns where table_name = 'veeamproductversion' and column_name = 'veeamproductversion') then 1 else 0 end as res; ";
            string sqlGetProductVersion = "SELECT * FROM VeeamProductVersion";
            string sqlGetProductVersionPgSql = "select * from veeamproductversion ";
            DbCommand sqlCommand = null;
            bool veeamProductVersionTableIsPresent = false;
            bool veeamProductVersionColumnIsPresent = false;
            // Starting value for the highest-version search; it is returned unchanged if the table
            // exists but holds no rows.
            string cleanVersionString = "0.0.0.0";

            sqlCommand = connection.CreateCommand();
            sqlCommand.CommandText = dbType == GalveDex.CollectionMethod.SQLServer ? sqlCheckSgl : sqlCheckPgSql;

            Logger.LogInfo("veeam: Checking if VeeamProductVersion table is present...\n");
            using (DbDataReader reader = sqlCommand.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Only the first row is read, and the unboxing cast needs the result to be a
                    // 32-bit integer.
                    veeamProductVersionTableIsPresent = (int)reader["res"] == 1 ? true : false;
                    break;
                }
            }
            Logger.LogInfo("veeam: VeeamProductVersion table is " + (veeamProductVersionTableIsPresent ? "present" : "absent"));
            Logger.LogInfo("veeam: Checking if VeeamProductVersion.VeeamProductVersion column is present...\n");

            // The column check runs even when the table is absent, and then both dialects report
            // 0.
            sqlCommand = connection.CreateCommand();
            sqlCommand.CommandText = dbType == GalveDex.CollectionMethod.SQLServer ? sqlCheckVersionColumnSql : sqlCheckVersionColumnPgSql;
            using (DbDataReader reader = sqlCommand.ExecuteReader())
            {
                while (reader.Read())
                {
                    veeamProductVersionColumnIsPresent = (int)reader["res"] == 1 ? true : false;
                    break;
                }
            }
            Logger.LogInfo("veeam: VeeamProductVersion.VeeamProductVersion column is " + (veeamProductVersionColumnIsPresent ? "present" : "absent"));

            var platformProductVersions = new ArrayList();
            // The version is read directly only when both the table and its version column exist.
            if (veeamProductVersionTableIsPresent & veeamProductVersionColumnIsPresent)
            {
                Logger.LogInfo("veeam: Querying Veeam database for version string...\n");
                sqlCommand = connection.CreateCommand();
                sqlCommand.CommandText = dbType == GalveDex.CollectionMethod.SQLServer ? sqlGetProductVersion : sqlGetProductVersionPgSql;
                using (DbDataReader reader = sqlCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The column name comes from VeeamCollectionUtility, and each row's
                        // version is compared with the best so far, so the result is the highest
                        // version present in the table.
                        var productVersion = reader[reader.GetOrdinal(VeeamCollectionUtility.VeeamProductVersionColumn)].ToString();
                        if (!platformProductVersions.Contains(productVersion))
                        {
                            platformProductVersions.Add(productVersion);
                        }
                        cleanVersionString = VeeamCollectionUtility.GetHigherProductVersion(cleanVersionString, productVersion);
                    }
                }
            }
            else // Veeam version prior to 9.5
            {
                // The returned text feeds the prefix checks in GetDataFromServer, where an empty
                // result counts as older than 8.
                cleanVersionString = VeeamCollectionUtility.GetVersionAfterVersion8(connection, dbType, serverName, null, null, false);
            }

            return cleanVersionString;
        }
        #endregion
    }
}
