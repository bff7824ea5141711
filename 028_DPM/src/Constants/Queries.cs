/*
 * Builds the text of T-SQL batches that report disk, tape and cloud backups, recovery points and
 * restores, plus fixed statements that read a stored version and check for or create task-trail
 * time indexes. Each Select method holds a verbatim string with numbered placeholders and returns
 * it through string.Format. GetArchiveToCloud fills those placeholders, so ArchiveToCloud is
 * either a CloudProtectionStatus column reference or the literal 0, depending on the DpmType
 * passed in. Every Select method's batch reads @FromDateTime and @ToDateTime without declaring
 * them, so the command that runs it must bind both as parameters. Several batches walk a cursor,
 * rewrite Asset from the task XML, stage rows in a #result temp table and drop it after the final
 * select.
 */
using DPM.Parameters;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DPM.Constants
{
    /// <summary>
    /// All members are static, so each call builds a fresh string and no mutable state is shared;
    /// the readonly string fields are set once by their initializers. The Select methods take a
    /// DpmType only to decide how ArchiveToCloud is filled. The returned text is a whole batch that
    /// creates temp tables, declares cursors and variables and later drops the tables, so it has to
    /// run as one command on one connection; if the statements were split, the later ones would
    /// refer to variables, cursors or tables that no longer exist.
    /// </summary>
    public static class Queries
    {
        /// <summary>
        /// Returns a batch that lists completed disk jobs whose StoppedDateTime lies in the window.
        /// Five SELECT branches merged by UNION supply the rows: file-system recovery points sized
        /// from the shadow-copy trail, application recovery points with trail bytes and files
        /// summed per task and data source, replica creation, synchronization, and consistency
        /// checks whose byte count adds three sender columns. A fast-forward cursor passes each
        /// merged row through a loop that may replace Asset with a name read from the task XML and
        /// stores it in #result. The closing select groups by every column, so identical rows
        /// appear once, and adds ScheduleName and the 'Disk ' media type.
        /// </summary>
        public static string SelectDiskBackups(DpmType type)
        {
            // Several filters work as a set and must change together. The file-system branch drops
            // the verb that the replica-creation branch selects, so those tasks are reported as
            // 'Disk Replica'. The application branch's NOT (...) clause is the exact negation of
            // the consistency-check branch's verb and referential test, so those tasks stay out of
            // the application rows and are reported as 'Consistency Check'. ErrorCode is the raw
            // code ANDed with a fixed mask, while RawErrorCode keeps every bit. ExpirationTime is
            // StartedDateTime plus RecoveryRange days, so a range of 5 gives a time five days
            // after the start; it is null when the group has no range.
            string query = @"
CREATE TABLE #result(TaskId varchar(37) COLLATE database_default, 
                     JobType varchar(20) COLLATE database_default, 
                     Status smallint,
                     ErrorCode int,
                     RawErrorCode int,
                     Asset varchar(1024) COLLATE database_default,
                     Client varchar(400) COLLATE database_default,
                     StartTime datetime,
                     CompletedTime datetime,
                     ByteCount bigint,
                     FileCount bigint,
                     ErrorDetails varchar(1024) COLLATE database_default,
                     GroupName varchar(64) COLLATE database_default, 
                     ExpirationTime datetime,
                     ArchiveToCloud int,
                     BytesProtected bigint)

declare @TaskId varchar(37)
declare @JobType varchar(20)
declare @Status smallint
declare @ErrorCode int
declare @RawErrorCode int
declare @Asset varchar(1024)
declare @Client varchar(400)
declare @StartTime datetime
declare @CompletedTime datetime
declare @ByteCount bigint
declare @FileCount bigint
declare @ErrorDetails varchar(1024)
declare @GroupName varchar(64)
declare @TaskXml nvarchar(4000)
declare @IsCluster bit
declare @ExpirationTime datetime
declare @ArchiveToCloud int
declare @BytesProtected bigint

declare @MsdeAppId as uniqueidentifier set @MsdeAppId = 'F8544AC1-0611-4FA5-B04B-F7EE00B03277' -- msde
declare @SqlServerAppId as uniqueidentifier set @SqlServerAppId = 'A65FAA63-5EA8-4EBC-9DBD-A0C4DB26912A' -- yukon
declare @DpmAppId as uniqueidentifier set @DpmAppId = '0074A271-4F24-43E0-9EC7-28A44189CB80' -- dpm
declare @SharePointAppId as uniqueidentifier set @SharePointAppId = 'C2F52614-5E53-4858-A589-38EEB25C6184' -- sharepoint
declare @SpSearchAppId as uniqueidentifier set @SpSearchAppId = '57AF97E4-4A76-4ACE-A756-D11E8F0294C7' -- spsearch
declare @OfflineSearchAppId as uniqueidentifier set @OfflineSearchAppId = '8D5F38CD-FB7A-49CA-AE1B-21D1F017D8F9' -- offlinesearch
declare @SystemStateAppId as uniqueidentifier set @SystemStateAppId = '8C3D00F9-3CE9-4563-B373-19837BC2835E' -- systemstate
declare @VirtualServerAppId as uniqueidentifier set @VirtualServerAppId = '76AFB926-87AD-4A20-A50F-CDC69412DDFC' -- virtualserver
declare @FileSysAppId as uniqueidentifier set @FileSysAppId = '00000000-0000-0000-0000-000000000000' -- file system
declare @ExchangeAppId as uniqueidentifier set @ExchangeAppId = '76FE1AC4-15F7-4BCD-987E-8E1ACB462FB7' -- virtualserver

declare disk_backups_cursor cursor fast_forward for

    SELECT TaskId, JobType, Status, ErrorCode, RawErrorCode, Asset,
           Client, StartTime, CompletedTime, ByteCount, FileCount, ErrorDetails,
           GroupName, TaskXml, IsCluster, ExpirationTime, ArchiveToCloud, BytesProtected
    FROM
    (

    -- Recovery Point Backups for File Systems --
    SELECT 
        CAST(Task.TaskId AS varchar(37)) AS TaskId,
        CAST('Disk Recovery Point' AS varchar(20)) AS JobType,
        Task.ExecutionState AS Status,
        Task.ErrorCode & 0x2ffffff AS ErrorCode, 
        Task.ErrorCode AS RawErrorCode, 
        CAST(DataSource.DataSourceName AS varchar(1024)) AS Asset, 
        CAST(Serv.ServerName AS varchar(400)) AS Client,
        Task.StartedDateTime AS StartTime, 
        Task.StoppedDateTime AS CompletedTime,
        SCTrail.ShadowCopyUsedSize as ByteCount,
        0 AS FileCount,
        CAST(Task.ErrorDetailsXml as varchar(1024)) AS ErrorDetails,
        CAST(Groups.FriendlyName AS varchar(64)) AS GroupName,
        cast(Task.TaskXml as nvarchar(4000)) AS TaskXml,
        Serv.IsRG AS IsCluster, 
        case when DiskIntent.RecoveryRange is null then null else DATEADD(day, DiskIntent.RecoveryRange, Task.StartedDateTime)end as ExpirationTime,
        {0} AS ArchiveToCloud,
		Protected.UsedSize AS BytesProtected
    FROM tbl_RM_ShadowCopyTrail SCTrail WITH (NOLOCK) 
        INNER JOIN tbl_te_Tasktrail Task WITH (NOLOCK) 
            ON Task.TaskId = SCTrail.TaskId
        INNER JOIN tbl_PRM_ReplicaVolume AS Replica WITH (NOLOCK) 
            ON Replica.ReplicaId =  SCTrail.ReplicaId
        INNER JOIN tbl_PRM_LogicalReplica ReplicaDS WITH (NOLOCK) 
            ON Replica.ReplicaId = ReplicaDS.PhysicalReplicaId
        INNER JOIN tbl_IM_DataSource AS DataSource WITH (NOLOCK) 
            ON DataSource.DataSourceId = ReplicaDS.DataSourceId
        INNER JOIN tbl_AM_Server AS Serv WITH (NOLOCK) 
            ON Serv.ServerId = DataSource.ServerId 
        INNER JOIN tbl_IM_ProtectedGroup AS Groups WITH (NOLOCK) 
            ON DataSource.ProtectedGroupId = Groups.ProtectedGroupId
        LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON Groups.DiskIntentId = DiskIntent.DiskIntentId
        LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
            ON Protected.ReplicaId = Replica.ReplicaId
    WHERE DataSource.AppId =  '00000000-0000-0000-0000-000000000000' -- only file systems
        AND Task.executionstate IN (2,3) --ONLY COMPLETED JOBS
        AND Task.StoppedDateTime >= @FromDateTime
        AND Task.StoppedDateTime <= @ToDateTime
        AND Task.VerbId <> '9037EBB9-5C1B-4AB8-A446-052B13485F57'
        AND Task.StartedDateTime IS NOT NULL

    -- Recovery Point Backups for APPS --
    UNION
  
        SELECT 
            CAST(Task.TaskId AS varchar(37)) AS TaskId,
            CAST('Disk Recovery Point' AS varchar(20)) AS JobType,
            max(Task.ExecutionState) AS Status,  
            max(Task.ErrorCode & 0x2ffffff) AS ErrorCode,   
            max(Task.ErrorCode) AS RawErrorCode, 
            CAST(DataSource.DataSourceName AS varchar(1024)) AS Asset, 
            CAST(Serv.ServerName AS varchar(400)) AS Client,
            max(Task.StartedDateTime) AS StartTime, 
            max(Task.StoppedDateTime) AS CompletedTime,
            SUM(RepTrail.ReceiverTransferredBytes) AS ByteCount,
            SUM(RepTrail.ReceiverNumberOfFilesTransferred) AS FileCount,
            CAST(Task.ErrorDetailsXml AS VARCHAR(1024)) AS ErrorDetails,
            CAST(Groups.FriendlyName AS VARCHAR(64)) AS GroupName,
            cast(Task.TaskXml AS NVARCHAR(4000)) AS TaskXml,
            Serv.IsRG As IsCluster, 
            CASE WHEN DiskIntent.RecoveryRange is null then null else DATEADD(day, DiskIntent.RecoveryRange, Task.StartedDateTime)end as ExpirationTime,
            {0} AS ArchiveToCloud,
		    MAX(Protected.UsedSize) AS BytesProtected
        FROM tbl_rm_Replicatrail RepTrail WITH (NOLOCK) 
            INNER JOIN tbl_te_Tasktrail Task WITH (NOLOCK) 
                ON Task.TaskId = RepTrail.TaskId  
            INNER JOIN tbl_IM_DataSource AS DataSource WITH (NOLOCK) 
                ON DataSource.DataSourceId = RepTrail.DataSourceId  
            INNER JOIN tbl_AM_Server AS Serv WITH (NOLOCK) 
                ON Serv.ServerId = DataSource.ServerId   
            INNER JOIN tbl_IM_ProtectedGroup AS Groups WITH (NOLOCK) 
                ON DataSource.ProtectedGroupId = Groups.ProtectedGroupId
            LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON Groups.DiskIntentId = DiskIntent.DiskIntentId
            -- One row a data source, however many logical replicas it has, so the trail sums are not repeated.
            LEFT JOIN (
                SELECT ReplicaDataSource.DatasourceId, MAX(Protected.UsedSize) AS UsedSize
                FROM tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
                    JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
                        ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
                    JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
                        ON Protected.ReplicaId = Replica.ReplicaId
                GROUP BY ReplicaDataSource.DatasourceId
            ) AS Protected ON Datasource.DataSourceId = Protected.DatasourceId
        WHERE datasource.AppId NOT IN('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120')
            AND Task.executionstate IN (2,3) --ONLY COMPLETED JOBS
            AND Task.StoppedDateTime >= @FromDateTime
            AND Task.StoppedDateTime <= @ToDateTime
            AND Task.StartedDateTime IS NOT NULL
            --excludes Consistency Checks Jobs
            AND NOT (
                    Task.VerbId='C4CAE2F7-F068-4A37-914E-9F02991868DA'
                    AND ((RepTrail.ReferentialDatasourceId IS NULL) 
                    OR Reptrail.ReferentialDatasourceId in (Select distinct DatasourceId from tbl_IM_DataSource where AppId in (@SqlServerAppId, @SpSearchAppId)))
                    )
        GROUP BY    Task.TaskId,
                    Task.VerbId,
                    Task.JobId,
                    Serv.ServerName,
                    CAST(DataSource.DataSourceName AS varchar(1024)),
                    CAST(Task.ErrorDetailsXml as varchar(1024)),
                    CAST(Groups.FriendlyName AS varchar(64)),
                    DataSource.AppId,
                    cast(Task.TaskXml as nvarchar(4000)),
                    Serv.IsRG, 
                    DiskIntent.RecoveryRange,
                    Task.StartedDateTime,
                    DataSource.CloudProtectionStatus
                    

    -- Replica Creation Backups --
    UNION
        SELECT 
            CAST(Task.TaskId AS varchar(37)) AS TaskId,
            'Disk Replica' AS JobType,
            Task.ExecutionState AS Status,
            Task.ErrorCode & 0x2ffffff AS ErrorCode, 
            Task.ErrorCode AS RawErrorCode,
            CAST(Datasource.DataSourceName AS varchar(1024)) AS Asset, 
            CAST(Servers.ServerName AS varchar(400)) AS Client,
            Task.StartedDateTime AS StartTime, 
            Task.StoppedDateTime AS CompletedTime,
            ReplicaTrail.ReceiverTransferredBytes AS ByteCount,
            ReplicaTrail.ReceiverNumberOfFilesTransferred AS FileCount,
            CAST(Task.ErrorDetailsXml AS varchar(1024)) AS ErrorDetails,
            CAST(Groups.FriendlyName AS varchar(64)) AS GroupName,
            cast(Task.TaskXml as nvarchar(4000)) AS TaskXml,
            Servers.IsRG AS IsCluster, 
            case when DiskIntent.RecoveryRange is null then null else DATEADD(day, DiskIntent.RecoveryRange, Task.StartedDateTime)end as ExpirationTime,
            {0} AS ArchiveToCloud,
    		Protected.UsedSize AS BytesProtected
        FROM tbl_TE_TaskTrail Task WITH (NOLOCK) 
            INNER JOIN tbl_RM_ReplicaTrail AS ReplicaTrail WITH (NOLOCK) 
                ON Task.TaskId = ReplicaTrail.TaskId
            INNER JOIN tbl_IM_DataSource AS Datasource WITH (NOLOCK) 
                ON ReplicaTrail.DatasourceId = Datasource.DatasourceId AND Datasource.ProtectedGroupId IS NOT NULL
            INNER JOIN tbl_AM_Server AS Servers WITH (NOLOCK) 
                ON Servers.ServerId = datasource.ServerId
            INNER JOIN tbl_IM_ProtectedGroup AS Groups WITH (NOLOCK)  
                ON Datasource.ProtectedGroupId = groups.ProtectedGroupId
            LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON Groups.DiskIntentId = DiskIntent.DiskIntentId
            LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
                ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
            LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
                ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
            LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
                ON Protected.ReplicaId = Replica.ReplicaId
        WHERE
            Task.VerbId='9037EBB9-5C1B-4AB8-A446-052B13485F57'
            AND Task.executionstate IN (2,3) --ONLY COMPLETED JOBS
            AND ((ReplicaTrail.ReferentialDatasourceId IS NULL) OR ReplicaTrail.ReferentialDatasourceId in (Select distinct DatasourceId from tbl_IM_DataSource where AppId in (@SqlServerAppId, @SpSearchAppId)))
            AND Task.StoppedDateTime >= @FromDateTime
            AND Task.StoppedDateTime <= @ToDateTime
            AND Task.StartedDateTime IS NOT NULL

    -- Synchronization Backups --
    -- took from the DPM View vw_DPM_Jobs where jobtype = 0 for sync jobs 
    UNION
    SELECT TaskId, JobType, Status, ErrorCode, RawErrorCode, Asset,
           Client, StartTime, CompletedTime, ByteCount, FileCount, ErrorDetails,
           GroupName, TaskXml, IsCluster, ExpirationTime, ArchiveToCloud, BytesProtected
    FROM (
        SELECT 
            CAST(tt.TaskId AS varchar(37)) AS TaskId, 
            'Synchronization' AS JobType,
            tt.ExecutionState AS Status,
            tt.ErrorCode & 0x2ffffff AS ErrorCode, 
            tt.ErrorCode AS RawErrorCode,
            CAST(Datasource.DataSourceName AS VARCHAR(1024)) AS Asset,
            CAST(s.ServerName AS VARCHAR(400)) AS Client,
            tt.StartedDateTime AS StartTime, 
            tt.StoppedDateTime AS CompletedTime, 
            rt.ReceiverTransferredBytes AS ByteCount,
            rt.ReceiverNumberOfFilesTransferred AS FileCount,
            CAST(tt.ErrorDetailsXml AS VARCHAR(1024)) AS ErrorDetails,
            CAST(pg.FriendlyName AS VARCHAR(64)) AS GroupName,
            CAST(tt.TaskXml as NVARCHAR(4000)) AS TaskXml,
            s.IsRG AS IsCluster,
            CASE WHEN di.RecoveryRange is null then null else DATEADD(day, di.RecoveryRange, tt.StartedDateTime)end as ExpirationTime,
            {0} AS ArchiveToCloud,
    		Protected.UsedSize AS BytesProtected
        FROM tbl_RM_ReplicaTrail rt WITH (NOLOCK) 
        JOIN tbl_TE_TaskTrail tt WITH (NOLOCK) ON tt.TaskID = rt.TaskId
        JOIN tbl_IM_DataSource Datasource WITH (NOLOCK) ON rt.DatasourceId = Datasource.DataSourceId
        JOIN tbl_am_server s WITH (NOLOCK) ON s.ServerId = datasource.ServerId 
		JOIN tbl_IM_ProtectedObject po WITH (NOLOCK) ON Datasource.DataSourceId = po.DataSourceId AND  po.ServerId = s.ServerId
        JOIN tbl_JM_TaskDefinition taskDefinition WITH (NOLOCK) ON tt.TaskDefinitionId = taskDefinition.TaskDefinitionId
        JOIN tbl_JM_JobDefinition jobDefinition WITH (NOLOCK) ON taskDefinition.JobDefinitionId = jobDefinition.JobDefinitionId
        LEFT JOIN tbl_IM_ProtectedGroup pg WITH (NOLOCK) ON pg.ProtectedGroupId = Datasource.ProtectedGroupId
        LEFT JOIN tbl_IM_DiskIntent di WITH (NOLOCK) ON pg.DiskIntentId = di.DiskIntentId
        LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK) ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
        LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK) ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
        LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK) ON Protected.ReplicaId = Replica.ReplicaId
        WHERE datasource.AppId IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120')
            AND tt.executionstate IN (2,3) --ONLY COMPLETED JOBS
            AND ReplicaDataSource.Validity <> 4
            AND tt.StoppedDateTime >= @FromDateTime
            AND tt.StoppedDateTime <= @ToDateTime
            AND tt.StartedDateTime IS NOT NULL
            AND ( tt.VerbId = '3d859d8c-d0bb-4142-8696-c0d215203e0d'    
                OR  tt.VerbId = '3F2E6E90-34F8-4de2-958E-8EE8CA94780C')  
            AND rt.IsGCed = 0
            AND tt.IsGCed = 0
            AND datasource.IsGCed = 0   
            AND ((rt.ReferentialDatasourceId IS NULL) OR 
                  rt.ReferentialDatasourceId IN (SELECT DISTINCT DatasourceId FROM tbl_IM_DataSource WHERE AppId IN (@SqlServerAppId, @SpSearchAppId)))
        ) sb
    GROUP BY TaskId, JobType, Status, ErrorCode, RawErrorCode, Asset,
           Client, StartTime, CompletedTime, ByteCount, FileCount, ErrorDetails,
           GroupName, TaskXml, IsCluster, ExpirationTime, ArchiveToCloud, BytesProtected
           
    -- Consistency Check Backups --
    UNION
        SELECT 
            CAST(Task.TaskId AS varchar(37)) AS TaskId,
            'Consistency Check' AS JobType,
            Task.ExecutionState AS Status,
            Task.ErrorCode & 0x2ffffff AS ErrorCode, 
            Task.ErrorCode AS RawErrorCode,
            CAST(Datasource.DataSourceName AS varchar(1024)) AS Asset, 
            CAST(Servers.ServerName AS varchar(400)) AS Client,
            Task.StartedDateTime AS StartTime, 
            Task.StoppedDateTime AS CompletedTime,
            (ReplicaTrail.SenderTransferredBytes +
            ReplicaTrail.LWVSenderTransferredBytes +
            ReplicaTrail.HWVSenderTransferredBytes) AS ByteCount,
            ReplicaTrail.SenderNumberOfFilesTransferred AS FileCount,
            CAST(Task.ErrorDetailsXml AS varchar(1024)) AS ErrorDetails,
            CAST(Groups.FriendlyName AS varchar(64)) AS GroupName,
            cast(Task.TaskXml as nvarchar(4000)) AS TaskXml,
            Servers.IsRG AS IsCluster, 
            case when DiskIntent.RecoveryRange is null then null else DATEADD(day, DiskIntent.RecoveryRange, Task.StartedDateTime)end as ExpirationTime,
            {0} AS ArchiveToCloud,
    		Protected.UsedSize AS BytesProtected
        FROM tbl_TE_TaskTrail Task WITH (NOLOCK) 
            INNER JOIN tbl_RM_ReplicaTrail AS ReplicaTrail WITH (NOLOCK) 
                ON Task.TaskId = ReplicaTrail.TaskId
            INNER JOIN tbl_IM_DataSource AS Datasource WITH (NOLOCK) 
                ON ReplicaTrail.DatasourceId = Datasource.DatasourceId AND Datasource.ProtectedGroupId IS NOT NULL
            INNER JOIN tbl_AM_Server AS Servers WITH (NOLOCK) 
                ON Servers.ServerId = datasource.ServerId
            INNER JOIN tbl_IM_ProtectedGroup AS Groups WITH (NOLOCK)  
                ON Datasource.ProtectedGroupId = groups.ProtectedGroupId
            LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON Groups.DiskIntentId = DiskIntent.DiskIntentId
            LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
                ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
            LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
                ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
            LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
                ON Protected.ReplicaId = Replica.ReplicaId
        WHERE
            Task.VerbId='C4CAE2F7-F068-4A37-914E-9F02991868DA'
            AND Task.executionstate IN (2,3) --ONLY COMPLETED JOBS
            AND ((ReplicaTrail.ReferentialDatasourceId IS NULL) OR ReplicaTrail.ReferentialDatasourceId in (Select distinct DatasourceId from tbl_IM_DataSource where AppId in (@SqlServerAppId, @SpSearchAppId)))
            AND Task.StoppedDateTime >= @FromDateTime
            AND Task.StoppedDateTime <= @ToDateTime
            AND Task.StartedDateTime IS NOT NULL
            
    ) AS UnionOfBackups
    GROUP BY TaskId, JobType, Status, ErrorCode, RawErrorCode, Asset,
           Client, StartTime, CompletedTime, ByteCount, FileCount, ErrorDetails,
           GroupName, TaskXml, IsCluster, ExpirationTime, ArchiveToCloud, BytesProtected

open disk_backups_cursor


fetch next from disk_backups_cursor into @TaskId, @JobType, @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @FileCount, @ErrorDetails, @GroupName, @TaskXml, @IsCluster, @ExpirationTime, @ArchiveToCloud, @BytesProtected
while @@fetch_status = 0 begin
    -- BEGIN GET NAMES OF RECOVERABLE OBJECTS
    declare @result nvarchar(4000)
    set @result = ''

    begin try
       declare @preparedXml nvarchar(4000)
        set @preparedXml = replace(replace(@TaskXml, 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/TaskDefinitions.xsd""', ''), 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/CommonTypes.xsd""', '')

        declare @idoc int

        exec sp_xml_preparedocument @idoc out, @preparedXml

        declare @app_id nvarchar(100)
        set @app_id = (select[WriterId] from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([WriterId] nvarchar(4000)))

        declare @logicalPath nvarchar(4000)
        declare @componentName nvarchar(4000)

        if @app_id = '76fe1ac4-15f7-4bcd-987e-8e1acb462fb7' begin
            -- Exchange
            set @result = 'Microsoft Exchange\' + @Asset
        end else if @app_id = 'C2F52614-5E53-4858-A589-38EEB25C6184' begin
            -- SharePoint
            declare @idx int
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))
            set @idx = charindex('\EESS##tfosorciM', reverse(@componentName))
            if @idx = 0 begin
                set @idx = charindex('\EESS##tfosorciM', reverse(@Asset))
                if @idx > 0
                    set @componentName = @Asset
            end
            if @idx = 0
                set @result = ''
            else
                set @result = 'Microsoft SharePoint\' + right(@componentName, charindex('\EESS##tfosorciM', reverse(@componentName)) - 1)
        end 
        else if @Asset = 'Non VSS Datasource Writer'
        begin
            -- Computer\System Protection
           set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
           set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))

           set @result = @logicalPath + '\' + @componentName
        end
        -- this clause need to be last
        else if @app_id is not null and len(@app_id) > 0 begin
       
            -- Other
            set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))
            -- SharePoint
            if charindex('MICROSOFT##SSEE', @logicalPath) > 0
                set @result = 'Microsoft SharePoint\' + @componentName
        end

        exec dbo.sp_xml_removedocument @idoc
    end try
    begin catch
        set @result = ''
    end catch
    -- END GET NAMES OF RECOVERABLE OBJECTS

    if len(@result) > 1024
    set @result = left(@result, 1020) + ' ...'

    -- save out modified asset to #result table
    insert into #result values(@TaskId, @JobType, @Status, @ErrorCode, @RawErrorCode, case when @result is null or len(@result) < 1 then @Asset else @result end, @Client, @StartTime, @CompletedTime, @ByteCount, @FileCount, @ErrorDetails, @GroupName, @ExpirationTime, @ArchiveToCloud, @BytesProtected)

    fetch next from disk_backups_cursor into @TaskId, @JobType, @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @FileCount, @ErrorDetails, @GroupName, @TaskXml, @IsCluster, @ExpirationTime, @ArchiveToCloud, @BytesProtected
end

close disk_backups_cursor
deallocate disk_backups_cursor

select TaskId,
       JobType,
       Status,
       ErrorCode,
       RawErrorCode,
       Asset,
       Client,
       StartTime,
       CompletedTime,
       ByteCount,
       FileCount,
       ErrorDetails,
       GroupName,
       ExpirationTime,
       GroupName AS ScheduleName,
       'Disk ' AS MediaType,
       ArchiveToCloud,
       BytesProtected
from #result
GROUP BY TaskId,
       JobType,
       Status,
       ErrorCode,
       RawErrorCode,
       Asset,
       Client,
       StartTime,
       CompletedTime,
       ByteCount,
       FileCount,
       ErrorDetails,
       GroupName,
       ExpirationTime,
       ArchiveToCloud,
       BytesProtected
drop table #result";

            // string.Format writes the same GetArchiveToCloud text into every {0}, using its
            // default DataSource prefix, so all five branches yield either
            // DataSource.CloudProtectionStatus or the constant 0 as ArchiveToCloud. The
            // application branch aggregates, and listing DataSource.CloudProtectionStatus in its
            // GROUP BY is what lets that column reference stand in its select list. Changing the
            // prefix or the column that GetArchiveToCloud returns therefore means changing that
            // GROUP BY too. Any literal brace later added to the SQL must be doubled, because
            // Format reads a single brace as the start of a placeholder and throws FormatException
            // on a stray one.
            return string.Format(query, GetArchiveToCloud(type));
        }

        /// <summary>
        /// Returns a single SELECT, with no cursor or temp table, that lists recovery points whose
        /// BackupTime lies in the window, ordered by BackupTime. Rows come from
        /// tbl_RM_RecoverySource joined to a union of three dataset sources: replica datasets on
        /// disk, archive datasets whose physical dataset is created, and cloud datasets. That union
        /// is written twice, once with AppId IN a fixed pair and once with NOT IN over the same
        /// pair, so a data source with a non-null AppId falls into one half only. Status and both
        /// error codes are fixed at zero and FileCount at -1; ByteCount and BytesProtected both
        /// take the recovery-source size.
        /// </summary>
        public static string SelectDiskRecPoints(DpmType type)
        {
            // The first half inner-joins the shadow copy and requires a valid one. The other-AppId
            // half left-joins the shadow copy and also accepts a dataset whose ShadowCopyId is
            // null, so datasets without a shadow copy can only be reported for those AppIds. {1}
            // fills an inner CloudProtectionStatus column from the imds alias, and {0} reads it
            // back through the recPoints alias, so the value passes up through two levels of
            // derived tables. Both halves must keep the same column list in the same order for the
            // UNION to line up. UNION also removes rows that come out identical from different
            // sources.
            string query = @"
            SELECT CAST(recpoints.DatasetId AS VARCHAR(37)) AS TaskId
                   ,CAST('Disk RecPoint' AS VARCHAR(20)) AS JobType
                   ,0 as Status
                   ,0 AS ErrorCode
                   ,0 AS RawErrorCode
                   ,recPoints.DataSourceName AS Asset
                   ,recPoints.ServerName AS Client
                   ,recPoints.BackupTime AS StartTime
                   ,recPoints.BackupTime AS CompletedTime
                   ,recPoints.Size AS ByteCount
                   ,-1 AS FileCount
                   ,'' AS ErrorDetails
                   ,recPoints.ProtectedGroupName AS GroupName
                   ,CASE WHEN recPoints.RecoveryRange is null then null else DATEADD(day, recPoints.RecoveryRange, recPoints.BackupTime) END AS ExpirationTime
                   ,recPoints.ProtectedGroupName AS ScheduleName
                   ,'Disk ' AS MediaType
                   ,{0} AS ArchiveToCloud
                   ,recPoints.Size AS BytesProtected
            FROM (
            --query from dbo.prc_IM_RecoveryPoint_Get
            --FOR  appId IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120')
            SELECT am.ServerName, noApp.ProtectedGroupName, noApp.DataSourceName, noApp.DataSourceId, rmrs.DatasetId, BackupTime, size, 
                   DatasetSequenceNumber, noApp.RecoveryRange, CloudProtectionStatus
            FROM tbl_RM_RecoverySource rmrs WITH (NOLOCK)
            JOIN (
                SELECT imds.ServerId, DatasetId, imds.DataSourceId, CAST(imds.DataSourceName AS VARCHAR(1024)) as DataSourceName, 
                       pg.FriendlyName AS ProtectedGroupName, DiskIntent.RecoveryRange, {1} AS CloudProtectionStatus
                FROM tbl_RM_ReplicaDataset rd WITH (NOLOCK)
                JOIN tbl_RM_ShadowCopy sc WITH (NOLOCK) ON rd.ShadowCopyId = sc.ShadowCopyId
                JOIN tbl_PRM_LogicalReplica replicaDS WITH (NOLOCK) ON replicaDS.ReplicaId = rd.ReplicaId
                JOIN tbl_IM_DataSource imds WITH (NOLOCK) ON imds.DataSourceId = replicaDS.DataSourceId
                LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = imds.ProtectedGroupId
                LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
                WHERE  imds.AppId IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120') AND
                        sc.Validity = 2 AND -- 2 = Valid shadow copy   
                        rd.IsGCed = 0 AND
                        sc.IsGCed = 0 AND
                        replicaDS.IsGCed = 0 AND
                        DatasetLocation = 0 -- 0 = location is disk
                UNION

                SELECT imds.ServerId, rd.DatasetId, imds.DataSourceId, CAST(imds.DataSourceName AS VARCHAR(1024)) as DataSourceName, 
                       pg.FriendlyName AS ProtectedGroupName, DiskIntent.RecoveryRange, {1} AS CloudProtectionStatus
                FROM tbl_ARM_Dataset rd WITH (NOLOCK)
                JOIN tbl_ARM_Datasource ds WITH (NOLOCK) ON rd.DataSourceSequenceNumber = ds.DataSourceSequenceNumber
                JOIN tbl_MM_PhysicalDataset mm WITH (NOLOCK) ON mm.logicalDatasetId = rd.logicalDatasetId
                JOIN tbl_IM_DataSource imds WITH (NOLOCK) ON imds.DataSourceId = ds.DataSourceId
                LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = imds.ProtectedGroupId
                LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
                WHERE imds.AppId IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120') AND
                      mm.LifeStatus = 1 AND -- Created.
                      rd.IsGCed = 0
                UNION

                SELECT imds.ServerId, DatasetId, imds.DataSourceId, CAST(imds.DataSourceName AS VARCHAR(1024)) as DataSourceName, 
                       pg.FriendlyName AS ProtectedGroupName, DiskIntent.RecoveryRange, {1} AS CloudProtectionStatus
                FROM tbl_PRM_CloudDataset as cd 
                JOIN tbl_PRM_CloudReplica cloudReplicaDS WITH (NOLOCK) ON cloudReplicaDS.ReplicaId = cd.ReplicaId
                JOIN tbl_IM_DataSource imds WITH (NOLOCK) ON imds.DataSourceId = cloudReplicaDS.DataSourceId
                LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = imds.ProtectedGroupId
                LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
                WHERE imds.AppId IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120') AND
                      cloudReplicaDS.Validity <> 4 AND   -- 4 = Destroyed
                      cd.Status = 1 AND                  -- 1 = Valid dataset
                      cd.IsGCed = 0 AND
                      cloudReplicaDS.IsGCed = 0 
            ) AS noApp ON noApp.DatasetId = rmrs.DatasetId
            JOIN dbo.tbl_AM_Server am WITH (NOLOCK) ON noApp.ServerId = am.ServerId
            WHERE IsValid = 1
            AND rmrs.IsGCed = 0

            UNION --CASE FOR OTHER APPID

            SELECT am.ServerName, app.ProtectedGroupName, app.DataSourceName, app.DataSourceId, rmrs.DatasetId, BackupTime, size, 
                   DatasetSequenceNumber, app.RecoveryRange, CloudProtectionStatus
            FROM tbl_RM_RecoverySource rmrs WITH (NOLOCK)
            JOIN 
            (
                SELECT imds.ServerId, DatasetId, imds.DataSourceId, CAST(imds.DataSourceName AS VARCHAR(1024)) as DataSourceName, 
                       pg.FriendlyName AS ProtectedGroupName, DiskIntent.RecoveryRange, {1} AS CloudProtectionStatus
                FROM tbl_RM_ReplicaDataset rd WITH (NOLOCK)
                LEFT OUTER JOIN tbl_RM_ShadowCopy sc WITH (NOLOCK) ON rd.ShadowCopyId = sc.ShadowCopyId    
                JOIN tbl_PRM_LogicalReplica replicaDS WITH (NOLOCK) ON replicaDS.ReplicaId = rd.ReplicaId
                JOIN tbl_IM_DataSource imds WITH (NOLOCK) ON imds.DataSourceId = replicaDS.DataSourceId
                LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = imds.ProtectedGroupId
                LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
                WHERE imds.AppId NOT IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120') AND
                      (rd.ShadowCopyId is NULL OR sc.Validity = 2) AND  -- 2 = Valid shadow copy            
                      rd.IsGCed = 0 AND
                      (sc.IsGCed IS NULL OR sc.IsGCed = 0) AND
                      replicaDS.IsGCed = 0 AND
                      DatasetLocation = 0 -- 0 = location is disk
                UNION
                SELECT imds.ServerId, rd.DatasetId, imds.DataSourceId, CAST(imds.DataSourceName AS VARCHAR(1024)) as DataSourceName, 
                       pg.FriendlyName AS ProtectedGroupName, DiskIntent.RecoveryRange, {1} AS CloudProtectionStatus
                FROM tbl_ARM_Dataset rd WITH (NOLOCK)
                JOIN tbl_ARM_Datasource ds WITH (NOLOCK) ON rd.DataSourceSequenceNumber = ds.DataSourceSequenceNumber
                JOIN tbl_MM_PhysicalDataset mm WITH (NOLOCK) ON mm.logicalDatasetId = rd.logicalDatasetId
                JOIN tbl_IM_DataSource imds WITH (NOLOCK) ON imds.DataSourceId = ds.DataSourceId
	            LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = imds.ProtectedGroupId
                LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
                WHERE mm.LifeStatus = 1 AND -- Created.
		              imds.AppId NOT IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120') AND
                      rd.IsGCed = 0
                UNION
                SELECT imds.ServerId, DatasetId, imds.DataSourceId, CAST(imds.DataSourceName AS VARCHAR(1024)) as DataSourceName, 
                       pg.FriendlyName AS ProtectedGroupName, DiskIntent.RecoveryRange, {1} AS CloudProtectionStatus
                FROM tbl_PRM_CloudDataset cd WITH (NOLOCK)
                JOIN tbl_PRM_CloudReplica cloudReplicaDS WITH (NOLOCK) ON cloudReplicaDS.ReplicaId = cd.ReplicaId
		        JOIN tbl_IM_DataSource imds WITH (NOLOCK) ON imds.DataSourceId = cloudReplicaDS.DataSourceId
		        LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = imds.ProtectedGroupId
                LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
                WHERE imds.AppId NOT IN ('00000000-0000-0000-0000-000000000000', '7B2E4C3D-876F-4535-B5C9-B344D4F05120') AND
                      cloudReplicaDS.Validity <> 4 AND   -- 4 = Destroyed
                      cd.Status = 1 AND                  -- 1 = Valid dataset
                      cd.IsGCed = 0 AND
                      cloudReplicaDS.IsGCed = 0 
            ) AS app ON app.DatasetId = rmrs.DatasetId
            JOIN dbo.tbl_AM_Server am WITH (NOLOCK) ON app.ServerId = am.ServerId
            WHERE IsValid = 1
            AND rmrs.IsGCed = 0
            ) AS recPoints
            WHERE recPoints.BackupTime >= @FromDateTime
              AND recPoints.BackupTime <= @ToDateTime
            ORDER BY BackupTime";

            // The two placeholders get different prefixes. For a non-default type, {0} becomes
            // recPoints.CloudProtectionStatus and {1} becomes imds.CloudProtectionStatus, matching
            // the aliases in scope where each sits. With a default DpmType both become 0, so the
            // inner CloudProtectionStatus column is a constant and the outer ArchiveToCloud
            // repeats it. Renaming either alias in the SQL means changing the matching argument
            // here; otherwise the server rejects the batch with an unknown column prefix.
            return string.Format(query, GetArchiveToCloud(type, "recPoints"), GetArchiveToCloud(type, "imds"));
        }

        /// <summary>
        /// Returns a recovery-point query that reaches each data source through its replica dataset
        /// and logical replica, instead of the three-source union used by SelectDiskRecPoints. It
        /// keeps recovery sources with a positive IsValid and a BackupTime in the window, whose
        /// recoverable object is not deleted and has no dependent object, and whose shadow copy is
        /// valid or absent. SELECT DISTINCT collapses identical rows that the one-to-many joins to
        /// recoverable objects, replica trails and protected objects can produce. BytesProtected
        /// comes from the protected-data-source view via the physical replica.
        /// </summary>
        public static string SelectDiskRecPoints_Old(DpmType type)
        {
            // GroupName and ScheduleName use the data source's protection-group name. When that
            // name is null, they use the name found through ParentRecoverySource, which links this
            // recovery source's ReferentialDatasetId to another recovery source and its group; the
            // cast cuts both to 64 characters. The NOT (...) clause drops rows whose writer equals
            // @FileSysAppId and that have no shadow copy, so file-system points need a shadow copy
            // while other writers may lack one. ExpirationTime is BackupTime plus the group's
            // RecoveryRange in days, so a range of 7 gives a time one week after the backup.
            string query = @"
declare @MsdeAppId as uniqueidentifier set @MsdeAppId = 'F8544AC1-0611-4FA5-B04B-F7EE00B03277' -- msde
declare @SqlServerAppId as uniqueidentifier set @SqlServerAppId = 'A65FAA63-5EA8-4EBC-9DBD-A0C4DB26912A' -- yukon
declare @DpmAppId as uniqueidentifier set @DpmAppId = '0074A271-4F24-43E0-9EC7-28A44189CB80' -- dpm
declare @SharePointAppId as uniqueidentifier set @SharePointAppId = 'C2F52614-5E53-4858-A589-38EEB25C6184' -- sharepoint
declare @SpSearchAppId as uniqueidentifier set @SpSearchAppId = '57AF97E4-4A76-4ACE-A756-D11E8F0294C7' -- spsearch
declare @OfflineSearchAppId as uniqueidentifier set @OfflineSearchAppId = '8D5F38CD-FB7A-49CA-AE1B-21D1F017D8F9' -- offlinesearch
declare @SystemStateAppId as uniqueidentifier set @SystemStateAppId = '8C3D00F9-3CE9-4563-B373-19837BC2835E' -- systemstate
declare @VirtualServerAppId as uniqueidentifier set @VirtualServerAppId = '76AFB926-87AD-4A20-A50F-CDC69412DDFC' -- virtualserver
declare @FileSysAppId as uniqueidentifier set @FileSysAppId = '00000000-0000-0000-0000-000000000000' -- file system
declare @ExchangeAppId as uniqueidentifier set @ExchangeAppId = '76FE1AC4-15F7-4BCD-987E-8E1ACB462FB7' -- virtualserver

SELECT DISTINCT
        CAST(RecoverySource.DatasetId AS varchar(37)) AS TaskId, 
        CAST('Disk RecPoint' AS VARCHAR(20)) AS JobType,
        0 as Status,
        0 AS ErrorCode, 
        0 AS RawErrorCode, 
        CAST(DataSource.DataSourceName AS VARCHAR(1024)) AS Asset,
        CAST(am.ServerName AS varchar(400)) AS Client,
        RecoverySource.BackupTime AS StartTime, 
        RecoverySource.BackupTime AS CompletedTime,
           RecoverySource.Size AS ByteCount,
        -1 AS FileCount,    -- rollup is not possible because incremental updates can modify the same files, so SUM is meaningless
        '' as ErrorDetails, 
        CAST(case when pg.FriendlyName is null then ParentRecoverySource.FriendlyName
                  else pg.FriendlyName end AS varchar(64)) as GroupName, 
        case when DiskIntent.RecoveryRange is null then null else DATEADD(day, DiskIntent.RecoveryRange, RecoverySource.BackupTime)end as ExpirationTime,
        CAST(case when pg.FriendlyName is null then ParentRecoverySource.FriendlyName
                  else pg.FriendlyName end AS varchar(64)) as ScheduleName,
        'Disk ' AS MediaType,
        {0} AS ArchiveToCloud,
        Protected.UsedSize AS BytesProtected

    FROM tbl_RM_RecoverySource RecoverySource WITH (NOLOCK) 
         JOIN tbl_RM_ReplicaDataset ReplicaDataset WITH (NOLOCK) ON RecoverySource.DatasetId = ReplicaDataset.DatasetId
         JOIN tbl_PRM_LogicalReplica ReplicaDS WITH (NOLOCK) ON ReplicaDataset.ReplicaId = ReplicaDS.ReplicaId
         JOIN tbl_IM_DataSource DataSource WITH (NOLOCK) ON DataSource.DataSourceId = ReplicaDS.DataSourceId
         JOIN dbo.tbl_AM_Server am WITH (NOLOCK) ON DataSource.ServerId = am.ServerId
         JOIN tbl_RM_DatasetROMap DatasetROMap WITH (NOLOCK) ON DatasetROMap.DatasetSequenceNumber = RecoverySource.DatasetSequenceNumber
         JOIN tbl_RM_RecoverableObject RecoverableObject WITH (NOLOCK) ON RecoverableObject.RecoverableObjectId = DatasetROMap.RecoverableObjectId
         LEFT OUTER JOIN tbl_RM_ShadowCopy ShadowCopy WITH (NOLOCK) ON ShadowCopy.ShadowCopyId = ReplicaDataset.ShadowCopyId
         LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = datasource.protectedgroupid
         LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
         LEFT JOIN tbl_RM_ReplicaTrail ReplicaTrail WITH (NOLOCK) ON ReplicaTrail.DatasetId = RecoverySource.DatasetId
         LEFT OUTER JOIN (SELECT IntParentRecoverySource.DatasetId,
                                 IntParentRecoverySource.WriterId,
                                 IntParentpg.FriendlyName
                            FROM tbl_RM_RecoverySource AS IntParentRecoverySource WITH (NOLOCK) 
                                 JOIN tbl_RM_ReplicaDataset IntParentReplicaDataset WITH (NOLOCK) ON IntParentRecoverySource.DatasetId = IntParentReplicaDataset.DatasetId
                                 JOIN tbl_PRM_LogicalReplica IntParentReplicaDS WITH (NOLOCK) ON IntParentReplicaDataset.ReplicaId = IntParentReplicaDS.ReplicaId
                                 JOIN tbl_IM_DataSource IntParentDataSource WITH (NOLOCK) ON IntParentDataSource.DataSourceId = IntParentReplicaDS.DataSourceId
                                 LEFT JOIN tbl_im_protectedgroup IntParentpg WITH (NOLOCK) ON IntParentpg.protectedgroupid = IntParentdatasource.protectedgroupid) ParentRecoverySource on RecoverySource.ReferentialDatasetId = ParentRecoverySource.DatasetId
         LEFT JOIN tbl_IM_ProtectedObject po WITH (NOLOCK) ON po.DataSourceId = ReplicaDS.DataSourceId
         LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
             ON ReplicaDS.PhysicalReplicaId = Replica.ReplicaId
         LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
             ON Protected.ReplicaId = Replica.ReplicaId
   WHERE (ShadowCopy.Validity = 2 OR ReplicaDataset.ShadowCopyId IS NULL) 
         AND RecoverableObject.IsDeleted = 0  
         AND RecoverableObject.DependentRecoverableObjectId IS NULL 
         AND NOT (RecoverySource.WriterId = @FileSysAppId and ShadowCopy.ShadowCopyId IS NULL)
         AND RecoverySource.IsValid > 0
         AND RecoverySource.BackupTime >= @FromDateTime
         AND RecoverySource.BackupTime <= @ToDateTime";

            // Only {0} occurs, and it is filled with the DataSource-prefixed column for a
            // non-default type or with 0 otherwise. The tbl_IM_DataSource join must keep the alias
            // DataSource for that reference to resolve. The @...AppId declarations at the top
            // contain no braces, so Format passes them through unchanged.
            return string.Format(query, GetArchiveToCloud(type));
        }
        
        /// <summary>
        /// Returns the SQL expression substituted for the ArchiveToCloud placeholders. For a
        /// DpmType other than its default, it yields a reference to the CloudProtectionStatus
        /// column: prefixed with table and a dot when table is non-empty, bare when table is null
        /// or empty. For the default value it yields the literal 0. Examples: (non-default,
        /// "DataSource") gives DataSource.CloudProtectionStatus; (non-default, "") gives
        /// CloudProtectionStatus; (default, any table) gives 0. The table text is spliced into the
        /// SQL as it is, so callers pass only alias names that the queries themselves use.
        /// </summary>
        private static string GetArchiveToCloud(DpmType type, string table = "DataSource")
        {
            // default(DpmType) is the type's zero-initialised value. Every other value takes this
            // branch alike, because the method does not tell non-default values apart: any of them
            // switches the placeholder from the constant to a column reference.
            if (type != default(DpmType))
            {
                // Without this check, a null or empty prefix would produce a leading dot and
                // invalid SQL, so the unqualified column name is returned instead. That form
                // resolves only where a single table in scope has a CloudProtectionStatus column.
                if (!string.IsNullOrEmpty(table))
                {
                    // Plain concatenation, so "recPoints" becomes recPoints.CloudProtectionStatus.
                    // The prefix must match an alias or table name visible where the placeholder
                    // sits, or the server rejects the statement.
                    return table + ".CloudProtectionStatus";
                }
                else
                {
                    // Reached only for a null or empty table argument. None of the calls in this
                    // class pass one; they use the default "DataSource" or the aliases "recPoints"
                    // and "imds".
                    return "CloudProtectionStatus";
                }
            }
            else
            {
                // The literal 0 keeps the ArchiveToCloud column present with an int value, so
                // readers see the same column set whatever the DpmType. In SelectDiskRecPoints it
                // also fills the inner CloudProtectionStatus column that the outer select carries
                // up.
                return "0";
            }
        }

        /// <summary>
        /// Returns a batch that lists completed restore tasks from recovery trails with no
        /// LibraryId that stopped within the window. Client is the server named on the recovery
        /// trail, and Source is the server that owns the restored data source. A fast-forward
        /// cursor loop may rewrite Asset from the task XML, turns a clustered Client into the
        /// cluster-and-group form, and stores each row in #result. The final select adds a null
        /// ExpirationTime, ScheduleName copied from GroupName and the 'Disk ' media type, without
        /// grouping, so every cursor row comes back.
        /// </summary>
        public static string SelectDiskRestores(DpmType type)
        {
            // T-SQL variables live for the whole batch, so a declare inside the loop resets
            // nothing. That is why @result is set to '' at the top of each pass; without it, the
            // previous row's name would carry over. The replace calls strip two default-namespace
            // declarations, written with doubled quotes in the verbatim C# string, so the
            // unprefixed openxml path can match. Flag 1 maps WriterId, ComponentName and
            // LogicalPath as attributes. If a scalar subquery matches several elements or the XML
            // cannot be parsed, the catch sets @result to '' and the row keeps its Asset. A null
            // LogicalPath or ComponentName makes the concatenated name null, with the same
            // fallback.
            string query = @"
create table #result(TaskId varchar(37) COLLATE database_default, 
                     JobType varchar(20) COLLATE database_default, 
                     Status smallint,
                     ErrorCode int,
                     RawErrorCode int,
                     Asset varchar(1024) COLLATE database_default,
                     Client varchar(400) COLLATE database_default,
                     StartTime datetime,
                     CompletedTime datetime,
                     ByteCount bigint,
                     FileCount bigint,
                     ErrorDetails varchar(1024) COLLATE database_default,
                     GroupName varchar(64) COLLATE database_default,
                     Source varchar(400) COLLATE database_default,
                     ArchiveToCloud int,
                     BytesProtected bigint)

declare @TaskId varchar(37)
declare @JobType varchar(20)
declare @Status smallint
declare @ErrorCode int
declare @RawErrorCode int
declare @Asset varchar(1024)
declare @Client varchar(400)
declare @StartTime datetime
declare @CompletedTime datetime
declare @ByteCount bigint
declare @FileCount bigint
declare @ErrorDetails varchar(1024)
declare @GroupName varchar(64)
declare @TaskXml nvarchar(4000)
declare @IsCluster bit
declare @SourceServer varchar(400)
declare @ArchiveToCloud int
declare @BytesProtected bigint

declare @MsdeAppId as uniqueidentifier set @MsdeAppId = 'F8544AC1-0611-4FA5-B04B-F7EE00B03277' -- msde
declare @SqlServerAppId as uniqueidentifier set @SqlServerAppId = 'A65FAA63-5EA8-4EBC-9DBD-A0C4DB26912A' -- yukon
declare @DpmAppId as uniqueidentifier set @DpmAppId = '0074A271-4F24-43E0-9EC7-28A44189CB80' -- dpm
declare @SharePointAppId as uniqueidentifier set @SharePointAppId = 'C2F52614-5E53-4858-A589-38EEB25C6184' -- sharepoint
declare @SpSearchAppId as uniqueidentifier set @SpSearchAppId = '57AF97E4-4A76-4ACE-A756-D11E8F0294C7' -- spsearch
declare @OfflineSearchAppId as uniqueidentifier set @OfflineSearchAppId = '8D5F38CD-FB7A-49CA-AE1B-21D1F017D8F9' -- offlinesearch
declare @SystemStateAppId as uniqueidentifier set @SystemStateAppId = '8C3D00F9-3CE9-4563-B373-19837BC2835E' -- systemstate
declare @VirtualServerAppId as uniqueidentifier set @VirtualServerAppId = '76AFB926-87AD-4A20-A50F-CDC69412DDFC' -- virtualserver
declare @FileSysAppId as uniqueidentifier set @FileSysAppId = '00000000-0000-0000-0000-000000000000' -- file system
declare @ExchangeAppId as uniqueidentifier set @ExchangeAppId = '76FE1AC4-15F7-4BCD-987E-8E1ACB462FB7' -- virtualserver

declare disk_backups_cursor cursor fast_forward for
    SELECT 
        CAST(Task.TaskId AS varchar(37)) AS TaskId,
        CAST('Disk Restore' AS varchar(20)) AS JobType,
        Task.ExecutionState AS Status,
        Task.ErrorCode & 0x2ffffff AS ErrorCode, 
        Task.ErrorCode AS RawErrorCode, 
        CAST(RecTrail.DataSourceName AS varchar(1024)) AS Asset, 
        CAST(Serv.ServerName AS varchar(400)) AS Client,
        Task.StartedDateTime AS StartTime, 
        Task.StoppedDateTime AS CompletedTime,
        RecTrail.TransferredBytes as ByteCount,
        RecTrail.TransferredFiles AS FileCount,
        CAST(Task.ErrorDetailsXml as varchar(1024)) as ErrorDetails,
        CAST(Groups.FriendlyName AS varchar(64)) as GroupName,
        cast(Task.TaskXml as nvarchar(4000)),
        Serv.IsRG,
        CAST(SourceServ.ServerName AS varchar(400)) AS Source,
        {0} AS ArchiveToCloud,
        Protected.UsedSize AS BytesProtected
    FROM 
        tbl_RM_RecoveryTrail as RecTrail WITH (NOLOCK) 
        inner join tbl_TE_TaskTrail as Task WITH (NOLOCK) on RecTrail.TaskId = Task.TaskId
        inner join tbl_AM_Server as Serv WITH (NOLOCK) on RecTrail.ServerId = Serv.ServerId
        inner join tbl_IM_DataSource as Datasource WITH (NOLOCK) on RecTrail.DatasourceId = Datasource.DatasourceId --AND Datasource.ProtectedGroupId IS NOT NULLinner join 
        left outer join tbl_IM_ProtectedGroup as Groups WITH (NOLOCK) on Datasource.ProtectedGroupId = groups.ProtectedGroupId
        left outer join tbl_AM_Server as SourceServ WITH (NOLOCK) on SourceServ.ServerId = Datasource.ServerId
        LEFT JOIN tbl_RM_ReplicaTrail replicaTrail WITH (NOLOCK) 
            ON replicaTrail.DatasourceId = datasource.DataSourceId
            AND replicaTrail.TaskId = Task.TaskID
        LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
            ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
        LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
            ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
        LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
            ON Protected.ReplicaId = Replica.ReplicaId
        WHERE
            Task.executionstate IN (2,3) --ONLY COMPLETED JOBS
        AND Task.StoppedDateTime >= @FromDateTime
        AND Task.StoppedDateTime <= @ToDateTime
        AND Task.StartedDateTime IS NOT NULL
        AND RecTrail.LibraryId is NULL
open disk_backups_cursor

fetch next from disk_backups_cursor into @TaskId, @JobType, @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @FileCount, @ErrorDetails, @GroupName, @TaskXml, @IsCluster, @SourceServer, @ArchiveToCloud, @BytesProtected

while @@fetch_status = 0 begin
     -- BEGIN GET NAMES OF RECOVERABLE OBJECTS
    declare @result nvarchar(4000)
    set @result = ''

    begin try
       declare @preparedXml nvarchar(4000)
        set @preparedXml = replace(replace(@TaskXml, 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/TaskDefinitions.xsd""', ''), 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/CommonTypes.xsd""', '')

        declare @idoc int

        exec sp_xml_preparedocument @idoc out, @preparedXml

        declare @app_id nvarchar(100)
        set @app_id = (select[WriterId] from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([WriterId] nvarchar(4000)))

        declare @logicalPath nvarchar(4000)
        declare @componentName nvarchar(4000)

        if @app_id = '76fe1ac4-15f7-4bcd-987e-8e1acb462fb7' begin
            -- Exchange
            set @result = 'Microsoft Exchange\' + @Asset
        end else if @app_id = 'C2F52614-5E53-4858-A589-38EEB25C6184' begin
            -- SharePoint
            declare @idx int
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))
            set @idx = charindex('\EESS##tfosorciM', reverse(@componentName))
            if @idx = 0 begin
                set @idx = charindex('\EESS##tfosorciM', reverse(@Asset))
                if @idx > 0
                    set @componentName = @Asset
            end
            if @idx = 0
                set @result = ''
            else
                set @result = 'Microsoft SharePoint\' + right(@componentName, charindex('\EESS##tfosorciM', reverse(@componentName)) - 1)
        end 
        else if @Asset = 'Non VSS Datasource Writer'
        begin
            -- Computer\System Protection
           set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
           set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))

           set @result = @logicalPath + '\' + @componentName
        end
        -- this clause need to be last
        else if @app_id is not null and len(@app_id) > 0 begin
       
            -- Other
            set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))
            -- SharePoint
            if charindex('MICROSOFT##SSEE', @logicalPath) > 0
                set @result = 'Microsoft SharePoint\' + @componentName
        end

        exec dbo.sp_xml_removedocument @idoc
    end try
    begin catch
        set @result = ''
    end catch
    -- END GET NAMES OF RECOVERABLE OBJECTS

    -- BEGIN CLUSTER NAME
    begin try
    if @IsCluster = 1 begin
        declare @clusterName varchar(400)
        declare @rgName varchar(400)
        declare @dotIdx int
        set @dotIdx = charindex('.', @Client)
        set @rgName = left(@Client, @dotIdx - 1)
        set @clusterName = right(@Client, len(@Client) - @dotIdx) + ' (' + @rgName + ')'
        set @Client = @clusterName
    end
    end try
    begin catch
    end catch
    -- END CLUSTER NAME

    if len(@result) > 1024
    set @result = left(@result, 1020) + ' ...'


    insert into #result values(@TaskId, @JobType, @Status, @ErrorCode, @RawErrorCode, case when @result is null or len(@result) < 1 then @Asset else @result end, @Client, @StartTime, @CompletedTime, @ByteCount, @FileCount, @ErrorDetails, @GroupName, @SourceServer, @ArchiveToCloud, @BytesProtected)
    fetch next from disk_backups_cursor into @TaskId, @JobType, @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @FileCount, @ErrorDetails, @GroupName, @TaskXml, @IsCluster, @SourceServer, @ArchiveToCloud, @BytesProtected
end

close disk_backups_cursor
deallocate disk_backups_cursor

select TaskId, 
       JobType, 
       Status, 
       ErrorCode, 
       RawErrorCode, 
       Asset, 
       Client, 
       StartTime, 
       CompletedTime, 
       ByteCount, 
       FileCount, 
       ErrorDetails, 
       GroupName, 
       NULL AS ExpirationTime,
       GroupName AS ScheduleName,
       'Disk ' AS MediaType,
       ArchiveToCloud, 
       Source,
       BytesProtected
from #result

drop table #result";

            // Fills the single {0} with the DataSource-prefixed column or 0. The cursor select has
            // eighteen columns, read by position into eighteen variables, and the insert writes
            // sixteen values by position into #result, leaving out TaskXml and IsCluster. Adding a
            // column therefore means editing the table, the select list, both FETCH statements,
            // the insert and the final select together.
            return string.Format(query, GetArchiveToCloud(type));

        }

        /// <summary>
        /// Returns a batch that lists recovery points of data sources whose protection group has a
        /// cloud policy, reported with a cloud media type and a null expiration. It copies each
        /// group's IMCatalogXML into an XML column, shreds every UserSchedule element into
        /// #flatPolicy, and uses a cursor to fold those rows into one #sFlatPolicy row per policy.
        /// The final select inner-joins #sFlatPolicy only to require such a row, and reads none of
        /// its columns. Its recovery-point filters are the same as in SelectDiskRecPoints_Old, and
        /// all three temp tables are dropped at the end.
        /// </summary>
        public static string SelectOnlineRecPoints_Old(DpmType type)
        {
            // The policy cursor is ordered by CloudPolicyId and works as a control break: when the
            // id changes, the values gathered for the previous id are inserted and then reset to
            // null. Example: rows A-weekly, A-monthly, B-yearly give one A row with weekly and
            // monthly fields and one B row with only yearly fields; B is written by the insert
            // after the loop. Yearly values come from the MonthlyRelative columns. Only rows whose
            // MarkedForDeletion text is 'false' contribute. With no policy rows, the final insert
            // still writes one all-null row, which joins to nothing because a null id equals
            // nothing.
            string query = @"
declare @MsdeAppId as uniqueidentifier set @MsdeAppId = 'F8544AC1-0611-4FA5-B04B-F7EE00B03277' -- msde
declare @SqlServerAppId as uniqueidentifier set @SqlServerAppId = 'A65FAA63-5EA8-4EBC-9DBD-A0C4DB26912A' -- yukon
declare @DpmAppId as uniqueidentifier set @DpmAppId = '0074A271-4F24-43E0-9EC7-28A44189CB80' -- dpm
declare @SharePointAppId as uniqueidentifier set @SharePointAppId = 'C2F52614-5E53-4858-A589-38EEB25C6184' -- sharepoint
declare @SpSearchAppId as uniqueidentifier set @SpSearchAppId = '57AF97E4-4A76-4ACE-A756-D11E8F0294C7' -- spsearch
declare @OfflineSearchAppId as uniqueidentifier set @OfflineSearchAppId = '8D5F38CD-FB7A-49CA-AE1B-21D1F017D8F9' -- offlinesearch
declare @SystemStateAppId as uniqueidentifier set @SystemStateAppId = '8C3D00F9-3CE9-4563-B373-19837BC2835E' -- systemstate
declare @VirtualServerAppId as uniqueidentifier set @VirtualServerAppId = '76AFB926-87AD-4A20-A50F-CDC69412DDFC' -- virtualserver
declare @FileSysAppId as uniqueidentifier set @FileSysAppId = '00000000-0000-0000-0000-000000000000' -- file system
declare @ExchangeAppId as uniqueidentifier set @ExchangeAppId = '76FE1AC4-15F7-4BCD-987E-8E1ACB462FB7' -- virtualserver

-- Convert IMCatalogXML from ntext to xml
CREATE TABLE #policy
(
  CloudPolicyId UNIQUEIDENTIFIER
  ,IMCatalogXML XML
)

INSERT #policy
SELECT CloudPolicyId, IMCatalogXML
FROM tbl_im_protectedgroup
WHERE CloudPolicyId IS NOT NULL

-- Shred xml elements into a table
CREATE TABLE #flatPolicy
(
  CloudPolicyId UNIQUEIDENTIFIER
  ,JobType NVARCHAR(128) COLLATE database_default
  ,MarkedForDeletion NVARCHAR(10) COLLATE database_default
  ,StartDtWeekly DATETIME
  ,IntervalWeekly INT
  ,WeekDayList NVARCHAR(32) COLLATE database_default
  ,StartDt DATETIME
  ,Interval INT
  ,RelativeWeekDay NVARCHAR(10) COLLATE database_default
  ,RelativeInterval NVARCHAR(10) COLLATE database_default
)

;WITH XMLNAMESPACES('http://schemas.microsoft.com/2003/dls/IMCatalog.xsd' as ns, 'http://schemas.microsoft.com/2003/dls/Scheduler.xsd' as sns)
INSERT #flatPolicy
SELECT
  zrc.CloudPolicyId,
  USPref.value('(ns:JobType)[1]', 'NVARCHAR(128)') AS JobType,
  USPref.value('(ns:MarkedForDeletion)[1]', 'NVARCHAR(10)') AS MarkedForDeletion,
  USPref.value('(ns:Schedule/sns:Weekly/@StartDt)[1]', 'DATETIME') AS StartDtWeekly,
  USPref.value('(ns:Schedule/sns:Weekly/@Interval)[1]', 'INT') AS IntervalWeekly,
  USPref.value('(ns:Schedule/sns:Weekly/@WeekDayList)[1]', 'NVARCHAR(32)') AS WeekDayList,
  USPref.value('(ns:Schedule/sns:MonthlyRelative/@StartDt)[1]', 'DATETIME') AS StartDt,
  USPref.value('(ns:Schedule/sns:MonthlyRelative/@Interval)[1]', 'INT') AS Interval,
  USPref.value('(ns:Schedule/sns:MonthlyRelative/@RelativeWeekDay)[1]', 'NVARCHAR(10)') AS RelativeWeekDay,
  USPref.value('(ns:Schedule/sns:MonthlyRelative/@RelativeInterval)[1]', 'NVARCHAR(10)') AS RelativeInterval
FROM #policy zrc
CROSS APPLY IMCatalogXML.nodes('(/ns:se_x0020_IMCatalog/ns:UserSchedules/ns:UserSchedule)') AS US(USPref)

-- Remove unusefule and consolidate info
CREATE TABLE #sFlatPolicy
(
  CloudPolicyId UNIQUEIDENTIFIER
  ,StartDtWeekly DATETIME
  ,IntervalWeekly INT
  ,WeekDayList NVARCHAR(32) COLLATE database_default
  ,StartDt DATETIME
  ,Interval INT
  ,RelativeWeekDay NVARCHAR(10) COLLATE database_default
  ,RelativeInterval NVARCHAR(10) COLLATE database_default
  ,StartDtYearly DATETIME
  ,IntervalYearly INT
  ,RelativeWeekDayYearly NVARCHAR(10) COLLATE database_default
  ,RelativeIntervalYearly NVARCHAR(10) COLLATE database_default
)

CREATE NONCLUSTERED INDEX ix_sFlatPolicy ON #sFlatPolicy ( CloudPolicyId )

DECLARE PolicyCursor CURSOR FOR
    SELECT CloudPolicyId, JobType, MarkedForDeletion, StartDtWeekly, IntervalWeekly, WeekDayList, StartDt, Interval, RelativeWeekDay, RelativeInterval, StartDt, Interval, RelativeWeekDay, RelativeInterval
    FROM #flatPolicy
    ORDER BY CloudPolicyId
;

DECLARE  @CloudPolicyId UNIQUEIDENTIFIER
DECLARE  @lastCloudPolicyId UNIQUEIDENTIFIER
DECLARE  @JobType NVARCHAR(128)
DECLARE  @MarkedForDeletion NVARCHAR(10)
DECLARE  @StartDtWeekly DATETIME
DECLARE  @IntervalWeekly INT
DECLARE  @WeekDayList NVARCHAR(32)
DECLARE  @StartDt DATETIME
DECLARE  @Interval INT
DECLARE  @RelativeWeekDay NVARCHAR(10)
DECLARE  @RelativeInterval NVARCHAR(10)
DECLARE  @lastStartDtWeekly DATETIME
DECLARE  @lastIntervalWeekly INT
DECLARE  @lastWeekDayList NVARCHAR(32)
DECLARE  @lastStartDt DATETIME
DECLARE  @lastInterval INT
DECLARE  @lastRelativeWeekDay NVARCHAR(10)
DECLARE  @lastRelativeInterval NVARCHAR(10)
DECLARE  @lastStartDtYearly DATETIME
DECLARE  @lastIntervalYearly INT
DECLARE  @lastRelativeWeekDayYearly NVARCHAR(10)
DECLARE  @lastRelativeIntervalYearly NVARCHAR(10)

OPEN PolicyCursor;

FETCH NEXT FROM PolicyCursor
    INTO @CloudPolicyId, @JobType, @MarkedForDeletion, @StartDtWeekly, @IntervalWeekly, @WeekDayList, @StartDt, @Interval, @RelativeWeekDay, @RelativeInterval, @StartDt, @Interval, @RelativeWeekDay, @RelativeInterval
;

SET @lastCloudPolicyId = @CloudPolicyId
WHILE @@FETCH_STATUS = 0
BEGIN
    IF (@lastCloudPolicyId != @CloudPolicyId)
    BEGIN
        INSERT INTO #sflatPolicy(CloudPolicyId, StartDtWeekly, IntervalWeekly, WeekDayList, StartDt, Interval, RelativeWeekDay, RelativeInterval, StartDtYearly, IntervalYearly, RelativeWeekDayYearly, RelativeIntervalYearly)
            VALUES(@lastCloudPolicyId, @lastStartDtWeekly, @lastIntervalWeekly, @lastWeekDayList, @lastStartDt, @lastInterval, @lastRelativeWeekDay, @lastRelativeInterval, @lastStartDtYearly, @lastIntervalYearly, @lastRelativeWeekDayYearly, @lastRelativeIntervalYearly)

        SET @lastCloudPolicyId = @CloudPolicyId
        SET @lastStartDtWeekly = NULL
        SET @lastIntervalWeekly = NULL
        SET @lastWeekDayList = NULL
        SET @lastStartDt = NULL
        SET @lastInterval = NULL
        SET @lastRelativeWeekDay = NULL
        SET @lastRelativeInterval = NULL
        SET @lastStartDtYearly = NULL
        SET @lastIntervalYearly = NULL
        SET @lastRelativeWeekDayYearly = NULL
        SET @lastRelativeIntervalYearly = NULL
    END

    -- Remove unusefule or anything for deletion and consolidate info from different schedules
    IF (@MarkedForDeletion = 'false')
    BEGIN
       IF (@JobType = 'CloudRecoveryPointWeekly')
        BEGIN
          SET @lastStartDtWeekly = @StartDtWeekly
          SET @lastIntervalWeekly = @IntervalWeekly
          SET @lastWeekDayList = @WeekDayList
        END
      IF (@JobType = 'CloudRecoveryPointMonthly')
        BEGIN
          SET @lastStartDt = @StartDt
          SET @lastInterval = @Interval
          SET @lastRelativeWeekDay = @RelativeWeekDay
          SET @lastRelativeInterval = @RelativeInterval
        END
      IF (@JobType = 'CloudRecoveryPointYearly')
        BEGIN
          SET @lastStartDtYearly = @StartDt
          SET @lastIntervalYearly = @Interval
          SET @lastRelativeWeekDayYearly = @RelativeWeekDay
          SET @lastRelativeIntervalYearly = @RelativeInterval
        END
    END

    FETCH NEXT FROM PolicyCursor
        INTO @CloudPolicyId, @JobType, @MarkedForDeletion, @StartDtWeekly, @IntervalWeekly, @WeekDayList, @StartDt, @Interval, @RelativeWeekDay, @RelativeInterval, @StartDt, @Interval, @RelativeWeekDay, @RelativeInterval
    ;

END;

INSERT INTO #sflatPolicy(CloudPolicyId, StartDtWeekly, IntervalWeekly, WeekDayList, StartDt, Interval, RelativeWeekDay, RelativeInterval, StartDtYearly, IntervalYearly, RelativeWeekDayYearly, RelativeIntervalYearly)
    VALUES(@lastCloudPolicyId, @lastStartDtWeekly, @lastIntervalWeekly, @lastWeekDayList, @lastStartDt, @lastInterval, @lastRelativeWeekDay, @lastRelativeInterval, @lastStartDtYearly, @lastIntervalYearly, @lastRelativeWeekDayYearly, @lastRelativeIntervalYearly)

CLOSE PolicyCursor;
DEALLOCATE PolicyCursor;

SELECT DISTINCT
      CAST(RecoverySource.DatasetId AS varchar(37)) AS TaskId, 
      CAST('Online RecPoint' AS VARCHAR(20)) AS JobType,
      0 AS Status,
      0 AS ErrorCode, 
      0 AS RawErrorCode, 
      CAST(DataSource.DataSourceName AS VARCHAR(1024)) AS Asset,
      CAST(am.ServerName AS varchar(400)) AS Client,
      RecoverySource.BackupTime AS StartTime, 
      RecoverySource.BackupTime AS CompletedTime,
      RecoverySource.Size AS ByteCount,
      -1 AS FileCount,
      '' AS ErrorDetails,
      CAST(case when pg.FriendlyName is null then ParentRecoverySource.FriendlyName
                else pg.FriendlyName end AS varchar(64)) as GroupName, 
      NULL AS ExpirationTime,
      CAST(CASE WHEN pg.FriendlyName IS NULL THEN ParentRecoverySource.FriendlyName
                ELSE pg.FriendlyName END AS VARCHAR(64)) 
          AS ScheduleName,
      'AzureCloud ' AS MediaType,
      {0} AS ArchiveToCloud,
      Protected.UsedSize AS BytesProtected

    FROM tbl_RM_RecoverySource RecoverySource WITH (NOLOCK)
         JOIN tbl_RM_ReplicaDataset ReplicaDataset WITH (NOLOCK) ON RecoverySource.DatasetId = ReplicaDataset.DatasetId
         JOIN tbl_PRM_LogicalReplica ReplicaDS WITH (NOLOCK) ON ReplicaDataset.ReplicaId = ReplicaDS.ReplicaId
         LEFT JOIN tbl_RM_ShadowCopy ShadowCopy WITH (NOLOCK) ON ShadowCopy.ShadowCopyId = ReplicaDataset.ShadowCopyId
         JOIN tbl_IM_DataSource DataSource WITH (NOLOCK) ON DataSource.DataSourceId = ReplicaDS.DataSourceId
         JOIN dbo.tbl_AM_Server am WITH (NOLOCK) ON DataSource.ServerId = am.ServerId
         JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = datasource.protectedgroupid
         JOIN tbl_IM_CloudPolicy CloudPolicy WITH (NOLOCK) ON pg.CloudPolicyId = CloudPolicy.CloudPolicyId
         JOIN #sFlatPolicy fp ON fp.CloudPolicyId = CloudPolicy.CloudPolicyId
         JOIN tbl_RM_DatasetROMap DatasetROMap WITH (NOLOCK) ON DatasetROMap.DatasetSequenceNumber = RecoverySource.DatasetSequenceNumber
         JOIN tbl_RM_RecoverableObject RecoverableObject WITH (NOLOCK) ON RecoverableObject.RecoverableObjectId = DatasetROMap.RecoverableObjectId
         LEFT JOIN (SELECT IntParentRecoverySource.DatasetId,
                                 IntParentRecoverySource.WriterId,
                                 IntParentpg.FriendlyName
                            FROM tbl_RM_RecoverySource AS IntParentRecoverySource WITH (NOLOCK)
                                 JOIN tbl_RM_ReplicaDataset IntParentReplicaDataset WITH (NOLOCK) ON IntParentRecoverySource.DatasetId = IntParentReplicaDataset.DatasetId
                                 JOIN tbl_PRM_LogicalReplica IntParentReplicaDS WITH (NOLOCK) ON IntParentReplicaDataset.ReplicaId = IntParentReplicaDS.ReplicaId
                                 JOIN tbl_IM_DataSource IntParentDataSource WITH (NOLOCK) ON IntParentDataSource.DataSourceId = IntParentReplicaDS.DataSourceId
                                 LEFT JOIN tbl_im_protectedgroup IntParentpg WITH (NOLOCK) ON IntParentpg.protectedgroupid = IntParentdatasource.protectedgroupid) ParentRecoverySource ON RecoverySource.ReferentialDatasetId = ParentRecoverySource.DatasetId
         LEFT JOIN tbl_IM_ProtectedObject po WITH (NOLOCK) ON po.DataSourceId = ReplicaDS.DataSourceId
         LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
             ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
         LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
             ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
         LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
             ON Protected.ReplicaId = Replica.ReplicaId
   WHERE (ShadowCopy.Validity = 2 OR ReplicaDataset.ShadowCopyId IS NULL) 
         AND RecoverableObject.IsDeleted = 0  
         AND RecoverableObject.DependentRecoverableObjectId IS NULL 
         AND NOT (RecoverySource.WriterId = @FileSysAppId AND ShadowCopy.ShadowCopyId is NULL)
         AND RecoverySource.IsValid > 0
         AND RecoverySource.BackupTime >= @FromDateTime
         AND RecoverySource.BackupTime <= @ToDateTime

DROP TABLE #policy
DROP TABLE #flatPolicy
DROP TABLE #sFlatPolicy";

            // Fills the single {0} from the DataSource alias of the tbl_IM_DataSource join in the
            // final select; the policy statements before it contain no placeholders, and the
            // namespace URIs contain no braces. The ntext-to-XML conversion happens when rows are
            // inserted into #policy, so an IMCatalogXML value that cannot be parsed makes that
            // insert raise an error before any recovery points are read.
            return string.Format(query, GetArchiveToCloud(type));

        }

        public static string SelectOnlineRecPoints(DpmType type)
        {
            // @FromDateTimeUtc is @FromDateTime moved back two hours, so a window starting at
            // 10:00 asks for jobs from 08:00; @ToDateTime passes unchanged. INSERT ... EXEC needs
            // the procedure's result set to be one column compatible with JobId. #TMP_TASKS is
            // filled by position, so the value aliased RelativeInterval lands in ErrorDetails. The
            // main select inner-joins #TMP_TASKS, so a task appears once for each element carrying
            // an ExceptionDetails attribute, and not at all if it has none. In ByteCount only the
            // HWV and LWV terms are wrapped in ISNULL: 100 + null + 20 gives 120, but a null
            // ReceiverTransferredBytes makes the whole sum null.
            string query = @"
        CREATE TABLE #TMP_JOBS (
        JobId UNIQUEIDENTIFIER
        )

        --avoid miss some jobs for overlapping
        DECLARE @FromDateTimeUtc DATETIME = @FromDateTime
        SET @FromDateTimeUtc = DATEADD(hour, -2, @FromDateTimeUtc)
       
        --sending @StartOrEndInIntervalJobs=1 uses the endtime for daterange in the store procedure instead of the createdate
        --@jobStates='2,3' -> Jobs completed

        INSERT INTO #TMP_JOBS (JobId)
        exec dbo.prc_Mon_Filtered_ReplicaTrail_Get_ALL @startTime=@FromDateTimeUtc, @endTime=@ToDateTime, @duration=0,@jobStates='2,3',@StartOrEndInIntervalJobs=1,@jobVerbs='6e7c76f4-a832-4418-a772-8e58fd7466cb',@dataTransferred=0,@datasourceId='',@readAllDatasources=1

        CREATE TABLE #TMP_XML_TASKS(
          taskId UNIQUEIDENTIFIER
          ,ExceptionDetails XML
        )

        INSERT INTO #TMP_XML_TASKS 
        SELECT taskTrail.TaskID, 
               CAST(taskTrail.ErrorDetailsXML as XMl)
        FROM  #TMP_JOBS as tmpJobs
          JOIN dbo.tbl_TE_TaskTrail AS taskTrail WITH (NOLOCK) ON tmpJobs.JobId = taskTrail.JobID

        CREATE TABLE #TMP_TASKS (
        taskId UNIQUEIDENTIFIER
        ,ErrorDetails NVARCHAR(MAX)
        )

        ;WITH XMLNAMESPACES('http://schemas.microsoft.com/2003/dls/GenericAgentStatus.xsd' as ns, 'http://schemas.microsoft.com/2003/dls/GenericAgentStatus.xsd' as sns)
        INSERT INTO #TMP_TASKS
        SELECT t.taskId
              ,USPref.value('@ExceptionDetails', 'NVARCHAR(MAX)') AS RelativeInterval
        FROM #TMP_XML_TASKS t
        CROSS APPLY ExceptionDetails.nodes('//*[@ExceptionDetails]') AS US(USPref)

        SELECT  CAST(taskTrail.TaskID AS varchar(37)) AS TaskId 
               ,CAST('Online Recovery Point' AS VARCHAR(30)) AS JobType
               ,CASE taskTrail.ExecutionState WHEN 2 THEN 0 ELSE 3 END AS Status --2=SUCCEED, 3 = FAILED
               ,taskTrail.ErrorCode AS ErrorCode
               ,taskTrail.ErrorCode AS RawErrorCode
	           ,CAST(DataSource.DataSourceName AS VARCHAR(1024)) AS Asset
               ,CAST(amserver.ServerName AS varchar(400)) AS Client
               ,taskTrail.StartedDateTime AS StartTime
	           ,taskTrail.StoppedDateTime AS CompletedTime
               ,repTrail.ReceiverTransferredBytes + ISNULL(repTrail.HWVSenderTransferredBytes,0) + ISNULL(repTrail.LWVReceiverTransferredBytes,0) AS ByteCount
               ,ISNULL(repTrail.LWVReceiverNumberOfFilesTransferred,0) + ISNULL(repTrail.ReceiverNumberOfFilesTransferred, 0) AS FileCount
	           ,tmpTasks.ErrorDetails AS ErrorDetails
	           ,CAST(ISNULL(pg.FriendlyName, '') AS VARCHAR(64)) AS GroupName
               ,CASE when DiskIntent.RecoveryRange IS NULL THEN NULL else DATEADD(day, DiskIntent.RecoveryRange, taskTrail.StartedDateTime) END AS ExpirationTime
               ,CAST(ISNULL(pg.FriendlyName, '') AS VARCHAR(64)) AS ScheduleName
               ,'AzureCloud ' AS MediaType
               ,{0} AS ArchiveToCloud
               ,repTrail.ReplicaUsedSize AS BytesProtected
        FROM #TMP_JOBS AS tmpJobs WITH (NOLOCK)
             JOIN dbo.tbl_jm_jobtrail AS jobtrail WITH (NOLOCK) ON tmpJobs.JobId = jobtrail.JobID
             JOIN dbo.tbl_jm_jobdefinition AS jobdef  WITH (NOLOCK) ON jobdef.JobDefinitionID = jobtrail.JobDefinitionID
             LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) ON pg.protectedgroupid = jobdef.protectedgroupid
             LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON pg.DiskIntentId = DiskIntent.DiskIntentId
             JOIN dbo.tbl_TE_TaskTrail as taskTrail WITH (NOLOCK) ON jobTrail.jobID = taskTrail.jobID
             JOIN #TMP_TASKS AS tmpTasks WITH (NOLOCK) ON tmpTasks.taskId = taskTrail.TaskID
             JOIN dbo.tbl_rm_replicatrail as repTrail WITH (NOLOCK) ON repTrail.taskID = taskTrail.TaskID 
             JOIN  dbo.tbl_PRM_LogicalReplica ReplicaDS WITH (NOLOCK) ON ReplicaDS.ReplicaId = repTrail.ReplicaId
             JOIN dbo.tbl_AM_Server AS amserver WITH (NOLOCK) ON amserver.ServerId = repTrail.ServerId
             JOIN tbl_IM_DataSource DataSource WITH (NOLOCK) ON DataSource.DataSourceId = ReplicaDS.DataSourceId
             LEFT OUTER JOIN dbo.tbl_PRM_ClusterInquiryTrail AS cluster WITH (NOLOCK) ON cluster.TaskId = repTrail.taskID
        WHERE taskTrail.VerbId NOT IN ('4e9acdf9-a54f-4246-83a3-471029c260df', -- RecoveryFromShadowCopy
                                         'CAF4C8AE-9916-44ac-9532-8A90423927FE', -- RecoverReplicaFromShadowCopy
                                         '1985174E-910B-49e5-B140-16237AA5E988', -- RecoverReplicaFromArchive
                                         'EF6B8ADB-5995-45ac-D881-469B0A62CE48', -- RestoreAsFilesFromSC
                                         'FF698A4B-5395-45dc-D182-464B5A42CE68', -- RestoreAsFilesFromArchive
                                         'C7460F34-D516-45F3-BF19-06F168AAE829', -- StagingAreaRestore
                                         '9FC2BDE0-D079-4677-9284-FAD7AD32AF61', -- CopyDataFromVolume used in sharepoint recovery
                                         'B997BAD5-3A16-4728-849B-8A18EFE45C1C', -- DatasetCopy
                                         'DF6B8ADB-4995-45ac-C881-369B0A62CE48', -- DumpMedia
                                         '6B8B3657-A21B-468C-A4DC-8BB9C049E322', -- CloudToStagingAreaRestore
                                         '6AE3BF97-2663-495A-A0E6-E30FB014EE3D', -- StagingAreaToPsRecovery
                                         '7A8B3657-A21B-468C-A4DC-8BB9C049E322', -- CloudToSAMetadataRestore
                                         '26E363FD-ADA2-4B1F-B8A5-EF7F34EF5F5D') -- StagingAreaToPsRestore
           AND ReplicaDS.Validity <> 4
        ORDER BY jobtrail.StartDateTime

        DROP TABLE #TMP_TASKS
        DROP TABLE #TMP_XML_TASKS
        DROP TABLE #TMP_JOBS

        ";

            // Fills the single {0} from the DataSource alias of the tbl_IM_DataSource join.
            // JobType is cast to VARCHAR(30) rather than the twenty characters used elsewhere
            // because 'Online Recovery Point' is 21 characters long and would be cut at 20. The
            // three temp tables are dropped after the result set is produced, and they are created
            // at the start of each run, so the batch cannot run twice at once on the same
            // connection.
            return string.Format(query, GetArchiveToCloud(type));
        }

        /// <summary>
        /// Returns a batch that lists completed tape backup tasks, picked by three fixed verb ids,
        /// that stopped within the window. Each archive task-trail row is joined to its task, data
        /// source, server, media task and target library, and where present to the tape drive, the
        /// media and an earliest-expiry figure per media. A fast-forward cursor loop rewrites Asset
        /// from the task XML, reformats clustered client names and stores each row in #result. The
        /// final select renames SucceededFileCount to FileCount and Expiration to ExpirationTime,
        /// repeats Asset as SourceName and GroupName as ScheduleName, adds 'Tape ' and orders by
        /// TaskId.
        /// </summary>
        public static string SelectTapeBackups(DpmType type)
        {
            // When IsRG is 1, Client is split at its first dot. For 'rg1.clus.local' the dot is at
            // position 4, so the group is 'rg1' and Client becomes 'clus.local (rg1)'. A name with
            // no dot hands LEFT a length of -1, which raises an error; the empty catch swallows it
            // and leaves Client as it was. The tapemedia subquery takes MIN(ExpiryDate) over the
            // physical datasets mapped to each media, grouped also by protection-group name, so a
            // media reached by several group names yields one row per name. TaskId is varchar, so
            // ORDER BY sorts the identifier text.
            string query = @"
create table #result(Status smallint,
                     ErrorCode int,
                     RawErrorCode int,
                     Asset varchar(1024) COLLATE database_default,
                     Client varchar(400) COLLATE database_default,
                     StartTime datetime,
                     CompletedTime datetime,
                     ByteCount bigint,
                     SucceededFileCount bigint,
                     FailedFileCount bigint,
                     TaskId varchar(37) COLLATE database_default,
                     LibraryName varchar(256) COLLATE database_default,
                     Description varchar(256) COLLATE database_default,
                     LibraryType int,
                     MediaServer varchar(256) COLLATE database_default,
                     MediaDrive varchar(256) COLLATE database_default,
                     DriveSerial varchar(256) COLLATE database_default,
                     Location int,
                     BarcodeValue varchar(256) COLLATE database_default,
                     SlotNum int,
                     MediaLabel varchar(256) COLLATE database_default,
                     ErrorDetails varchar(1024) COLLATE database_default,
                     GroupName varchar(64) COLLATE database_default,
                     Expiration datetime, 
                     JobType varchar(20) COLLATE database_default,
                     ArchiveToCloud int,
                     BytesProtected bigint)

declare @Status smallint
declare @ErrorCode int
declare @RawErrorCode int
declare @Asset varchar(1024)
declare @Client varchar(400)
declare @StartTime datetime
declare @CompletedTime datetime
declare @ByteCount bigint
declare @SucceededFileCount bigint
declare @FailedFileCount bigint
declare @TaskId varchar(37)
declare @LibraryName varchar(256)
declare @Description varchar(256)
declare @LibraryType int
declare @MediaServer varchar(256)
declare @MediaDrive varchar(256)
declare @DriveSerial varchar(256)
declare @Location int
declare @BarcodeValue varchar(256)
declare @SlotNum int
declare @Label varchar(256)
declare @ErrorDetails varchar(1024)
declare @GroupName varchar(64)
declare @Expiration datetime
declare @TaskXml nvarchar(4000)
declare @IsCluster bit
declare @JobType varchar(20)
declare @ArchiveToCloud int
declare @BytesProtected bigint

declare @MsdeAppId as uniqueidentifier set @MsdeAppId = 'F8544AC1-0611-4FA5-B04B-F7EE00B03277' -- msde
declare @SqlServerAppId as uniqueidentifier set @SqlServerAppId = 'A65FAA63-5EA8-4EBC-9DBD-A0C4DB26912A' -- yukon
declare @DpmAppId as uniqueidentifier set @DpmAppId = '0074A271-4F24-43E0-9EC7-28A44189CB80' -- dpm
declare @SharePointAppId as uniqueidentifier set @SharePointAppId = 'C2F52614-5E53-4858-A589-38EEB25C6184' -- sharepoint
declare @SpSearchAppId as uniqueidentifier set @SpSearchAppId = '57AF97E4-4A76-4ACE-A756-D11E8F0294C7' -- spsearch
declare @OfflineSearchAppId as uniqueidentifier set @OfflineSearchAppId = '8D5F38CD-FB7A-49CA-AE1B-21D1F017D8F9' -- offlinesearch
declare @SystemStateAppId as uniqueidentifier set @SystemStateAppId = '8C3D00F9-3CE9-4563-B373-19837BC2835E' -- systemstate
declare @VirtualServerAppId as uniqueidentifier set @VirtualServerAppId = '76AFB926-87AD-4A20-A50F-CDC69412DDFC' -- virtualserver
declare @FileSysAppId as uniqueidentifier set @FileSysAppId = '00000000-0000-0000-0000-000000000000' -- file system
declare @ExchangeAppId as uniqueidentifier set @ExchangeAppId = '76FE1AC4-15F7-4BCD-987E-8E1ACB462FB7' -- virtualserver

declare tape_backups_cursor cursor fast_forward for
    SELECT    
        task.ExecutionState AS Status, 
        task.ErrorCode & 0x2ffffff AS ErrorCode, 
        task.ErrorCode AS RawErrorCode, 
        CAST(datasource.DataSourceName AS varchar(1024)) AS Asset, 
        CAST(ser.ServerName AS varchar(400)) AS Client,
        task.StartedDateTime AS StartTime, 
        task.StoppedDateTime AS CompletedTime,
        ARMTrail.BytesTransferred AS ByteCount, 
        ARMTrail.SucceededFileCount AS SucceededFileCount,
        ARMTrail.FailedFileCount AS FailedFileCount,
        CAST(task.TaskId AS varchar(37)) AS TaskId,
        CAST(mmLibs.UserFriendlyName AS varchar(256)) AS LibraryName,
        CAST(mmLibs.Description AS varchar(256)) AS Description,
        mmLibs.LibraryType,
        CAST(mmLibs.MachineName AS varchar(256)) AS MediaServer,
        CAST(mmDrives.ProductId AS varchar(256)) AS MediaDrive,
        CAST(mmDrives.SerialNo AS varchar(256)) AS DriveSerial,
        media.Location,
        CAST(media.BarcodeValue AS varchar(256)) AS BarcodeValue,
        media.SlotNum,
        CAST(media.Label AS varchar(256)) AS MediaLabel,
        CAST(task.ErrorDetailsXml AS varchar(1024)) AS ErrorDetails,
        CAST(groups.FriendlyName AS varchar(64)) AS GroupName,
        tapeMedia.MediaExpiryDate AS Expiration,
        cast(Task.TaskXml as nvarchar(4000)),
        ser.IsRG,
        CAST('Tape Backup' AS varchar(20)) AS JobType,
        {0} AS ArchiveToCloud,
        Protected.UsedSize AS BytesProtected
    FROM         
       
        tbl_ARM_TaskTrail AS ARMTrail WITH (NOLOCK) 
        INNER JOIN tbl_TE_TaskTrail AS task WITH (NOLOCK) ON ARMTrail.TaskId = task.TaskID 
        INNER JOIN tbl_IM_DataSource AS datasource WITH (NOLOCK) ON datasource.DataSourceId = ARMTrail.DatasourceId AND datasource.ProtectedGroupId IS NOT NULL 
        INNER JOIN tbl_AM_Server AS ser WITH (NOLOCK) ON ser.ServerId = datasource.ServerId
        INNER JOIN tbl_MM_TaskTrail AS mmTask WITH (NOLOCK) ON mmTask.TaskId = task.TaskId
        INNER JOIN tbl_MM_Library AS mmLibs WITH (NOLOCK) ON mmLibs.LibraryId = ARMTrail.TargetLibraryId
        INNER JOIN tbl_IM_ProtectedGroup AS groups WITH (NOLOCK) ON datasource.ProtectedGroupId = groups.ProtectedGroupId
        LEFT JOIN tbl_IM_DiskIntent DiskIntent WITH (NOLOCK) ON Groups.DiskIntentId = DiskIntent.DiskIntentId
        LEFT OUTER JOIN tbl_MM_TapeDrive AS mmDrives WITH (NOLOCK) ON (mmDrives.DriveId = mmTask.TargetDriveId AND mmDrives.DriveId is not null)
        LEFT OUTER JOIN tbl_MM_TaskTrailMediaInfo AS mi WITH (NOLOCK) ON mi.TaskId = mmTask.TaskId
        LEFT OUTER JOIN tbl_MM_Media AS media WITH (NOLOCK) ON media.MediaId=mi.MediaId

        LEFT OUTER JOIN 
        (   -- tape media   
               SELECT DISTINCT Media.MediaId, Media.SlotNum + 1 AS MediaSlotNumber, Media.BarcodeValue AS MediaBarcode, Media.Label AS MediaLabel,
                                      Media.Location AS IsOnline, Library.UserFriendlyName AS LibraryName, PG.FriendlyName AS ProtectedGroupName,                               
                      MIN(Dataset.ExpiryDate) AS MediaExpiryDate
                   FROM   dbo.tbl_MM_Media AS Media WITH (NOLOCK) 
                   INNER JOIN dbo.tbl_MM_ArchiveMedia AS ArchiveMedia WITH (NOLOCK) ON ArchiveMedia.MediaId = Media.MediaId 
                   INNER JOIN dbo.tbl_IM_ProtectedGroup AS PG WITH (NOLOCK) ON PG.MediapoolId = ArchiveMedia.MediaPoolId 
                   INNER JOIN dbo.tbl_MM_MediaMap AS MediaMap WITH (NOLOCK) ON MediaMap.MediaId = ArchiveMedia.MediaId 
                   INNER JOIN dbo.tbl_MM_PhysicalDataset AS Dataset WITH (NOLOCK) ON Dataset.DatasetId = MediaMap.DatasetId 
                   LEFT OUTER JOIN dbo.tbl_MM_Library AS Library WITH (NOLOCK) ON Library.LibraryId = Media.LibraryId
               GROUP BY Media.Mediaid, Media.SlotNum, Media.BarcodeValue, Media.Label, Media.Location, Library.UserFriendlyName, PG.FriendlyName
        ) 
        AS tapemedia ON tapemedia.MediaId=media.MediaId
        LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
            ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
        LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
            ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
        LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
            ON Protected.ReplicaId = Replica.ReplicaId
    WHERE (task.VerbID IN ('913afd2d-ed74-47bd-b7ea-d42055e5c2f1', 'b5a3d25c-8eb2-4032-9428-c852da5ce2c5', 'b997bad5-3a16-4728-849b-8a18efe45c1c')) 
    AND ((ARMTrail.ReferentialDatasourceId IS NULL) OR ARMTrail.ReferentialDatasourceId in (Select distinct DatasourceId from tbl_IM_DataSource where AppId in (@SqlServerAppId, @SpSearchAppId)))
    AND Task.executionstate IN (2,3) --ONLY COMPLETED JOBS
    AND task.StoppedDateTime >= @FromDateTime 
    AND task.StoppedDateTime <= @ToDateTime 
    AND task.StartedDateTime IS NOT NULL

open tape_backups_cursor

fetch next from tape_backups_cursor into @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @SucceededFileCount, @FailedFileCount, @TaskId, @LibraryName, @Description, @LibraryType, @MediaServer, @MediaDrive, @DriveSerial, @Location, @BarcodeValue, @SlotNum, @Label, @ErrorDetails, @GroupName, @Expiration, @TaskXml, @IsCluster, @JobType, @ArchiveToCloud, @BytesProtected

while @@fetch_status = 0 begin
    -- BEGIN GET NAMES OF RECOVERABLE OBJECTS
    declare @result nvarchar(4000)
    set @result = ''

    begin try
       declare @preparedXml nvarchar(4000)
        set @preparedXml = replace(replace(@TaskXml, 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/TaskDefinitions.xsd""', ''), 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/CommonTypes.xsd""', '')


        declare @idoc int

        exec sp_xml_preparedocument @idoc out, @preparedXml

        declare @app_id nvarchar(100)
        set @app_id = (select[WriterId] from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([WriterId] nvarchar(4000)))

        declare @logicalPath nvarchar(4000)
        declare @componentName nvarchar(4000)

        if @app_id = '76fe1ac4-15f7-4bcd-987e-8e1acb462fb7' begin
            -- Exchange
            set @result = 'Microsoft Exchange\' + @Asset
        end else if @app_id = 'C2F52614-5E53-4858-A589-38EEB25C6184' begin
            -- SharePoint
            declare @idx int
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))
            set @idx = charindex('\EESS##tfosorciM', reverse(@componentName))
            if @idx = 0 begin
                set @idx = charindex('\EESS##tfosorciM', reverse(@Asset))
                if @idx > 0
                    set @componentName = @Asset
            end
            if @idx = 0
                set @result = ''
            else
                set @result = 'Microsoft SharePoint\' + right(@componentName, charindex('\EESS##tfosorciM', reverse(@componentName)) - 1)
        end 
        else if @Asset = 'Non VSS Datasource Writer'
        begin
            -- Computer\System Protection
           set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
           set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))

           set @result = @logicalPath + '\' + @componentName
        end
        -- this clause need to be last
        else if @app_id is not null and len(@app_id) > 0 begin
       
            -- Other
            set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))

            -- SharePoint
            if charindex('MICROSOFT##SSEE', @logicalPath) > 0
                set @result = 'Microsoft SharePoint\' + @componentName
        end

        exec dbo.sp_xml_removedocument @idoc
    end try
    begin catch
        set @result = ''
    end catch
    -- END GET NAMES OF RECOVERABLE OBJECTS

    -- BEGIN CLUSTER NAME
    begin try
    if @IsCluster = 1 begin
        declare @clusterName varchar(400)
        declare @rgName varchar(400)
        declare @dotIdx int
        set @dotIdx = charindex('.', @Client)
        set @rgName = left(@Client, @dotIdx - 1)
        set @clusterName = right(@Client, len(@Client) - @dotIdx) + ' (' + @rgName + ')'
        set @Client = @clusterName
    end
    end try
    begin catch
    end catch
    -- END CLUSTER NAME

    if len(@result) > 1024
    set @result = left(@result, 1020) + ' ...'


    insert into #result values(@Status, @ErrorCode, @RawErrorCode, case when @result is null or len(@result) < 1 then @Asset else @result end, @Client, @StartTime, @CompletedTime, @ByteCount, @SucceededFileCount, @FailedFileCount, @TaskId, @LibraryName, @Description, @LibraryType, @MediaServer, @MediaDrive, @DriveSerial, @Location, @BarcodeValue, @SlotNum, @Label, @ErrorDetails, @GroupName, @Expiration, @JobType, @ArchiveToCloud, @BytesProtected)
    fetch next from tape_backups_cursor into @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @SucceededFileCount, @FailedFileCount, @TaskId, @LibraryName, @Description, @LibraryType, @MediaServer, @MediaDrive, @DriveSerial, @Location, @BarcodeValue, @SlotNum, @Label, @ErrorDetails, @GroupName, @Expiration, @TaskXml, @IsCluster, @JobType, @ArchiveToCloud, @BytesProtected
end

close tape_backups_cursor
deallocate tape_backups_cursor

select Status, 
       ErrorCode, 
       RawErrorCode, 
       Asset, 
       Asset AS SourceName,
       Client, 
       StartTime, 
       CompletedTime, 
       ByteCount, 
       SucceededFileCount AS FileCount, 
       FailedFileCount, 
       TaskId, 
       LibraryName, 
       Description, 
       LibraryType, 
       MediaServer, 
       MediaDrive, 
       DriveSerial, 
       Location, 
       BarcodeValue, 
       SlotNum, 
       MediaLabel, 
       ErrorDetails, 
       GroupName, 
       Expiration AS ExpirationTime,
       JobType,
       GroupName AS ScheduleName,
       'Tape ' AS MediaType,
       ArchiveToCloud,
       BytesProtected
  from #result ORDER BY TaskId

drop table #result";

            // In the loop, the second branch reverses ComponentName and searches it for a reversed
            // marker, so CHARINDEX locates the marker's last occurrence counted from the end.
            // RIGHT(name, idx - 1) then keeps only the text after that occurrence; a hit at
            // position 9 of the reversed name keeps the last 8 characters. When ComponentName
            // lacks the marker, Asset is searched and used instead if it has one. When neither has
            // it, @result stays '' and the row keeps its Asset. The final branch prefixes
            // ComponentName only when LogicalPath contains a second fixed marker. The single {0}
            // comes from the datasource join.
            return string.Format(query, GetArchiveToCloud(type));

        }

        /// <summary>
        /// Returns a single SELECT DISTINCT, with no cursor, that lists tape recovery points whose
        /// BackupTime lies in the window, ordered by TaskId, which here holds the dataset id. A
        /// recovery source qualifies when its physical dataset is good for recovery with a listed
        /// life status, its IsValid is positive, and its recoverable object is not deleted and has
        /// no dependent object. The archive task trail that targeted the dataset supplies file
        /// counts, library, drive and media. Status and error codes are fixed at zero, and the
        /// expiration is the earliest dataset expiry on the media.
        /// </summary>
        public static string SelectTapeRecPoints(DpmType type)
        {
            // GroupName and ScheduleName fall back to the group found through ParentRecoverySource
            // when the data source has none. That derived table follows the same archive dataset,
            // physical dataset and recovery-source chain, with the same good-for-recovery and
            // life-status test, keyed on ReferentialDatasetId. ByteCount is the recovery-source
            // size, not the trail's transfer count. DISTINCT removes only fully identical rows, so
            // if several archive task trails target one dataset with different counts, drives or
            // media, each gives its own row. Asset and SourceName are the same cast of
            // DataSourceName.
            string query = @"
declare @MsdeAppId as uniqueidentifier set @MsdeAppId = 'F8544AC1-0611-4FA5-B04B-F7EE00B03277' -- msde
declare @SqlServerAppId as uniqueidentifier set @SqlServerAppId = 'A65FAA63-5EA8-4EBC-9DBD-A0C4DB26912A' -- yukon
declare @DpmAppId as uniqueidentifier set @DpmAppId = '0074A271-4F24-43E0-9EC7-28A44189CB80' -- dpm
declare @SharePointAppId as uniqueidentifier set @SharePointAppId = 'C2F52614-5E53-4858-A589-38EEB25C6184' -- sharepoint
declare @SpSearchAppId as uniqueidentifier set @SpSearchAppId = '57AF97E4-4A76-4ACE-A756-D11E8F0294C7' -- spsearch
declare @OfflineSearchAppId as uniqueidentifier set @OfflineSearchAppId = '8D5F38CD-FB7A-49CA-AE1B-21D1F017D8F9' -- offlinesearch
declare @SystemStateAppId as uniqueidentifier set @SystemStateAppId = '8C3D00F9-3CE9-4563-B373-19837BC2835E' -- systemstate
declare @VirtualServerAppId as uniqueidentifier set @VirtualServerAppId = '76AFB926-87AD-4A20-A50F-CDC69412DDFC' -- virtualserver
declare @FileSysAppId as uniqueidentifier set @FileSysAppId = '00000000-0000-0000-0000-000000000000' -- file system
declare @ExchangeAppId as uniqueidentifier set @ExchangeAppId = '76FE1AC4-15F7-4BCD-987E-8E1ACB462FB7' -- virtualserver

  SELECT DISTINCT 
        0 as Status,
        0 AS ErrorCode, 
        0 AS RawErrorCode, 
        CAST(DataSource.DataSourceName AS VARCHAR(1024)) AS Asset,
        CAST(DataSource.DataSourceName AS VARCHAR(1024)) AS SourceName,
        CAST(am.ServerName AS varchar(400)) AS Client,
        RecoverySource.BackupTime AS StartTime, 
        RecoverySource.BackupTime AS CompletedTime,
           RecoverySource.Size AS ByteCount,
        ARMTrail.SucceededFileCount AS FileCount,
        ARMTrail.FailedFileCount AS FailedFileCount,
        CAST(recoverysource.DatasetId AS varchar(37)) AS TaskId,
        CAST(mmLibs.UserFriendlyName AS varchar(256)) AS LibraryName,
        CAST(mmLibs.Description AS varchar(256)) AS Description,
        mmLibs.LibraryType,
        CAST(mmLibs.MachineName AS varchar(256)) AS MediaServer,
        CAST(mmDrives.ProductId AS varchar(256)) AS MediaDrive,
        CAST(mmDrives.SerialNo AS varchar(256)) AS DriveSerial,
        media.Location,
        CAST(media.BarcodeValue AS varchar(256)) AS BarcodeValue,
        media.SlotNum,
        CAST(media.Label AS varchar(256)) AS MediaLabel,
        '' AS ErrorDetails,
        CAST(case when pg.FriendlyName is null then ParentRecoverySource.FriendlyName
                  else pg.FriendlyName end AS varchar(64)) as GroupName, 
        tapeMedia.MediaExpiryDate AS ExpirationTime,
        CAST('Tape RecPoint' AS varchar(20)) AS JobType,
        CAST(case when pg.FriendlyName is null then ParentRecoverySource.FriendlyName
                  else pg.FriendlyName end AS varchar(64)) AS ScheduleName,
        'Tape ' AS MediaType,
        {0} AS ArchiveToCloud,
        Protected.UsedSize AS BytesProtected
    FROM tbl_ARM_Datasource ArmDatasource WITH (NOLOCK) 
         JOIN dbo.tbl_ARM_Dataset armdataset WITH (NOLOCK) 
            ON armdataset.DatasourceSequenceNumber = ArmDatasource.DatasourceSequenceNumber
         JOIN dbo.tbl_MM_PhysicalDataset mmdataset WITH (NOLOCK) 
            ON mmdataset.LogicalDatasetId = armdataset.LogicalDatasetId
         JOIN tbl_RM_RecoverySource recoverysource WITH (NOLOCK) 
            ON recoverysource.DatasetId = armdataset.DatasetId AND mmdataset.IsGoodForRecovery = 1 AND mmdataset.LifeStatus IN (1, 2) -- created | reclaimed
 
         JOIN tbl_im_datasource DataSource WITH (NOLOCK) 
            ON DataSource.DataSourceId = armdatasource.DatasourceId
         JOIN dbo.tbl_AM_Server am WITH (NOLOCK) 
            ON DataSource.ServerId = am.ServerId

        INNER JOIN tbl_ARM_TaskTrail AS ARMTrail WITH (NOLOCK) 
            ON ARMTrail.TargetDatasetid = recoverysource.Datasetid
        INNER JOIN tbl_TE_TaskTrail AS task WITH (NOLOCK) 
            ON ARMTrail.TaskId = task.TaskID 
        INNER JOIN tbl_MM_TaskTrail AS mmTask WITH (NOLOCK) 
            ON mmTask.TaskId = task.TaskId
        INNER JOIN tbl_MM_Library AS mmLibs WITH (NOLOCK) 
            ON mmLibs.LibraryId = ARMTrail.TargetLibraryId
        LEFT JOIN tbl_im_protectedgroup pg WITH (NOLOCK) 
            ON pg.protectedgroupid = DataSource.protectedgroupid
        LEFT OUTER JOIN tbl_MM_TapeDrive AS mmDrives WITH (NOLOCK) 
            ON (mmDrives.DriveId = mmTask.TargetDriveId
            AND mmDrives.DriveId is not null)
        LEFT OUTER JOIN tbl_MM_TaskTrailMediaInfo AS mi WITH (NOLOCK) 
            ON mi.TaskId = mmTask.TaskId
        LEFT OUTER JOIN tbl_MM_Media AS media WITH (NOLOCK) 
            ON media.MediaId=mi.MediaId

        LEFT OUTER JOIN 
        (   -- tape media   
               SELECT DISTINCT Media.MediaId, Media.SlotNum + 1 AS MediaSlotNumber, Media.BarcodeValue AS MediaBarcode, Media.Label AS MediaLabel,
                                      Media.Location AS IsOnline, Library.UserFriendlyName AS LibraryName, PG.FriendlyName AS ProtectedGroupName,                               
                      MIN(Dataset.ExpiryDate) AS MediaExpiryDate
                   FROM   dbo.tbl_MM_Media AS Media WITH (NOLOCK) 
                   INNER JOIN dbo.tbl_MM_ArchiveMedia AS ArchiveMedia WITH (NOLOCK) 
                        ON ArchiveMedia.MediaId = Media.MediaId 
                   INNER JOIN dbo.tbl_IM_ProtectedGroup AS PG WITH (NOLOCK) 
                        ON PG.MediapoolId = ArchiveMedia.MediaPoolId 
                   INNER JOIN dbo.tbl_MM_MediaMap AS MediaMap WITH (NOLOCK) 
                        ON MediaMap.MediaId = ArchiveMedia.MediaId 
                   INNER JOIN dbo.tbl_MM_PhysicalDataset AS Dataset WITH (NOLOCK) 
                        ON Dataset.DatasetId = MediaMap.DatasetId 
                   LEFT OUTER JOIN dbo.tbl_MM_Library AS Library WITH (NOLOCK) 
                        ON Library.LibraryId = Media.LibraryId
               GROUP BY Media.Mediaid, Media.SlotNum, Media.BarcodeValue, Media.Label, Media.Location, Library.UserFriendlyName, PG.FriendlyName
        ) 
        AS tapemedia ON tapemedia.MediaId=media.MediaId

         JOIN tbl_RM_DatasetROMap AS DatasetROMap WITH (NOLOCK) 
            ON DatasetROMap.DatasetSequenceNumber = RecoverySource.DatasetSequenceNumber
         JOIN tbl_RM_RecoverableObject AS RecoverableObject WITH (NOLOCK) 
            ON RecoverableObject.RecoverableObjectId = DatasetROMap.RecoverableObjectId

         LEFT JOIN (SELECT DatasetId,
                           DependentRecoverableObjectId,
                           ComponentName,              
                           Caption
                      FROM tbl_RM_RecoverableObject AS RO WITH (NOLOCK) 
                           JOIN tbl_RM_DatasetROMap AS DatasetROMap1 WITH (NOLOCK) 
                                ON DatasetROMap1.RecoverableObjectId = RO.RecoverableObjectId 
                           JOIN tbl_RM_RecoverySource AS RecoverySource1 WITH (NOLOCK) 
                                ON DatasetROMap1.DatasetSequenceNumber = RecoverySource1.DatasetSequenceNumber 
                     WHERE writerid = '00000000-0000-0000-0000-000000000000' AND
                           IsDeleted = 0) ro1 ON ro1.DependentRecoverableObjectId = RecoverableObject.RecoverableObjectId AND 
                                                 ro1.DatasetId = RecoverySource.DatasetId
         LEFT OUTER JOIN (SELECT IntParent_RecoverySource.DatasetId,
                                 IntParent_RecoverySource.WriterId,
                                 IntParent_pg.FriendlyName
                            FROM tbl_ARM_Datasource IntParent_ArmDatasource WITH (NOLOCK) 
         JOIN dbo.tbl_ARM_Dataset IntParent_armdataset WITH (NOLOCK) 
            ON IntParent_armdataset.DatasourceSequenceNumber = IntParent_ArmDatasource.DatasourceSequenceNumber
         JOIN dbo.tbl_MM_PhysicalDataset IntParent_mmdataset WITH (NOLOCK) 
            ON IntParent_mmdataset.LogicalDatasetId = IntParent_armdataset.LogicalDatasetId
         JOIN tbl_RM_RecoverySource IntParent_recoverysource WITH (NOLOCK) 
            ON IntParent_recoverysource.DatasetId = IntParent_armdataset.DatasetId AND IntParent_mmdataset.IsGoodForRecovery = 1 AND IntParent_mmdataset.LifeStatus IN (1, 2) -- created | reclaimed
         JOIN tbl_im_datasource IntParent_DataSource WITH (NOLOCK) 
            ON IntParent_DataSource.DataSourceId = IntParent_armdatasource.DatasourceId
         LEFT JOIN tbl_im_protectedgroup IntParent_pg WITH (NOLOCK) 
            ON IntParent_pg.protectedgroupid = IntParent_DataSource.protectedgroupid) ParentRecoverySource ON recoverysource.ReferentialDatasetId = ParentRecoverySource.DatasetId
         LEFT JOIN tbl_IM_ProtectedObject po WITH (NOLOCK) 
            ON po.DataSourceId = DataSource.DataSourceId
         LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
             ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
         LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
             ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
         LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
             ON Protected.ReplicaId = Replica.ReplicaId
   WHERE RecoverableObject.DependentRecoverableObjectId IS NULL AND -- We are interested only in Recovery 
         RecoverableObject.IsDeleted = 0 AND
         RecoverySource.IsValid > 0 AND
         RecoverySource.BackupTime >= @FromDateTime AND
         RecoverySource.BackupTime <= @ToDateTime
   ORDER BY TaskId";

            // For a non-default type, {0} becomes DataSource.CloudProtectionStatus, matching the
            // tbl_im_datasource join aliased DataSource; for the default type it becomes 0. The
            // @...AppId declarations at the top contain no braces and pass through Format
            // unchanged. Because the batch ends in one plain SELECT, it returns exactly one result
            // set.
            return string.Format(query, GetArchiveToCloud(type));

        }

        /// <summary>
        /// Returns a batch that lists restore tasks whose recovery trail names a library, which
        /// separates them from the rows of SelectDiskRestores, and that stopped within the window.
        /// Unlike the disk restore query, no ExecutionState condition applies, so tasks in any
        /// state are included. Each row joins the task, data source, its server, media task and
        /// library, plus optional drive, media and expiry. The cursor loop rewrites Asset and
        /// clustered client names and stores rows in #result. The final select returns them ordered
        /// by TaskId with tape column names, Source and the 'Tape ' media type.
        /// </summary>
        public static string SelectTapeRestores(DpmType type)
        {
            // Client and Source both come from the server that owns the data source, so they start
            // equal and differ only when the cluster step rewrites Client. For example, Client
            // 'rg1.clus.local' becomes 'clus.local (rg1)' while Source stays 'rg1.clus.local'.
            // GroupName comes from a left join, so restores of data sources without a protection
            // group keep a null GroupName and ScheduleName. The recovery trail gives
            // TransferredFiles as SucceededFileCount and BadFiles as FailedFileCount. An Asset
            // rewrite longer than 1024 characters is cut to 1020 and given ' ...', ending at
            // exactly 1024.
            string query = @"
create table #result(Status smallint,
                     ErrorCode int,
                     RawErrorCode int,
                     Asset varchar(1024) COLLATE database_default,
                     Client varchar(400) COLLATE database_default,
                     StartTime datetime,
                     CompletedTime datetime,
                     ByteCount bigint,
                     SucceededFileCount bigint,
                     FailedFileCount bigint,
                     TaskId varchar(37) COLLATE database_default,
                     LibraryName varchar(256) COLLATE database_default,
                     Description varchar(256) COLLATE database_default,
                     LibraryType int,
                     MediaServer varchar(256) COLLATE database_default,
                     MediaDrive varchar(256) COLLATE database_default,
                     DriveSerial varchar(256) COLLATE database_default,
                     Location int,
                     BarcodeValue varchar(256) COLLATE database_default,
                     SlotNum int,
                     MediaLabel varchar(256) COLLATE database_default,
                     ErrorDetails varchar(1024) COLLATE database_default,
                     GroupName varchar(64) COLLATE database_default,
                     Expiration datetime, 
                     JobType varchar(20) COLLATE database_default,
                     Source varchar(400) COLLATE database_default,
                     ArchiveToCloud int,
                     BytesProtected bigint)

declare @Status smallint
declare @ErrorCode int
declare @RawErrorCode int
declare @Asset varchar(1024)
declare @Client varchar(400)
declare @StartTime datetime
declare @CompletedTime datetime
declare @ByteCount bigint
declare @SucceededFileCount bigint
declare @FailedFileCount bigint
declare @TaskId varchar(37)
declare @LibraryName varchar(256)
declare @Description varchar(256)
declare @LibraryType int
declare @MediaServer varchar(256)
declare @MediaDrive varchar(256)
declare @DriveSerial varchar(256)
declare @Location int
declare @BarcodeValue varchar(256)
declare @SlotNum int
declare @Label varchar(256)
declare @ErrorDetails varchar(1024)
declare @GroupName varchar(64)
declare @Expiration datetime
declare @TaskXml nvarchar(4000)
declare @IsCluster bit
declare @JobType varchar(20)
declare @SourceServer varchar(400)
declare @ArchiveToCloud int
declare @BytesProtected bigint

declare @MsdeAppId as uniqueidentifier set @MsdeAppId = 'F8544AC1-0611-4FA5-B04B-F7EE00B03277' -- msde
declare @SqlServerAppId as uniqueidentifier set @SqlServerAppId = 'A65FAA63-5EA8-4EBC-9DBD-A0C4DB26912A' -- yukon
declare @DpmAppId as uniqueidentifier set @DpmAppId = '0074A271-4F24-43E0-9EC7-28A44189CB80' -- dpm
declare @SharePointAppId as uniqueidentifier set @SharePointAppId = 'C2F52614-5E53-4858-A589-38EEB25C6184' -- sharepoint
declare @SpSearchAppId as uniqueidentifier set @SpSearchAppId = '57AF97E4-4A76-4ACE-A756-D11E8F0294C7' -- spsearch
declare @OfflineSearchAppId as uniqueidentifier set @OfflineSearchAppId = '8D5F38CD-FB7A-49CA-AE1B-21D1F017D8F9' -- offlinesearch
declare @SystemStateAppId as uniqueidentifier set @SystemStateAppId = '8C3D00F9-3CE9-4563-B373-19837BC2835E' -- systemstate
declare @VirtualServerAppId as uniqueidentifier set @VirtualServerAppId = '76AFB926-87AD-4A20-A50F-CDC69412DDFC' -- virtualserver
declare @FileSysAppId as uniqueidentifier set @FileSysAppId = '00000000-0000-0000-0000-000000000000' -- file system
declare @ExchangeAppId as uniqueidentifier set @ExchangeAppId = '76FE1AC4-15F7-4BCD-987E-8E1ACB462FB7' -- virtualserver

declare tape_backups_cursor cursor fast_forward for

    SELECT
        Task.ExecutionState AS Status, 
        Task.ErrorCode & 0x2ffffff AS ErrorCode, 
        Task.ErrorCode AS RawErrorCode, 
        CAST(RecTrail.DataSourceName AS varchar(1024)) AS Asset,
        CAST(Serv.ServerName AS varchar(400)) AS Client,
        Task.StartedDateTime AS StartTime, 
        Task.StoppedDateTime AS CompletedTime,
        RecTrail.TransferredBytes AS ByteCount, 
        RecTrail.TransferredFiles AS SucceededFileCount,
        RecTrail.BadFiles AS FailedFileCount,
        CAST(Task.TaskId AS varchar(37)) AS TaskId,
        CAST(mmLibs.UserFriendlyName AS varchar(256)) AS LibraryName,
        CAST(mmLibs.Description AS varchar(256)) AS Description,
        mmLibs.LibraryType,
        CAST(mmLibs.MachineName AS varchar(256)) AS MediaServer,
        CAST(mmDrives.ProductId AS varchar(256)) AS MediaDrive,
        CAST(mmDrives.SerialNo AS varchar(256)) AS DriveSerial,
        media.Location,
        CAST(media.BarcodeValue AS varchar(256)) AS BarcodeValue,
        media.SlotNum,
        CAST(media.Label AS varchar(256)) AS MediaLabel,
        CAST(Task.ErrorDetailsXml AS varchar(1024)) AS ErrorDetails,
        CAST(Groups.FriendlyName AS varchar(64)) AS GroupName,
        tapeMedia.MediaExpiryDate AS Expiration,
        cast(Task.TaskXml as nvarchar(4000)),
        Serv.IsRG,
        CAST('Tape Restore' AS varchar(20)) AS JobType,
        CAST(SourceServ.ServerName AS varchar(400)) AS Source,
        {0} AS ArchiveToCloud,
        Protected.UsedSize AS BytesProtected
    FROM        
        tbl_RM_RecoveryTrail as RecTrail WITH (NOLOCK) 
        INNER JOIN tbl_TE_TaskTrail AS Task WITH (NOLOCK) ON RecTrail.TaskId = task.TaskID 
        INNER JOIN tbl_IM_DataSource AS datasource WITH (NOLOCK) ON datasource.DataSourceId = RecTrail.DatasourceId --AND datasource.ProtectedGroupId IS NOT NULL 
        INNER JOIN tbl_AM_Server AS Serv WITH (NOLOCK) ON Serv.ServerId = datasource.ServerId
        INNER JOIN tbl_MM_TaskTrail AS mmTask WITH (NOLOCK) ON mmTask.TaskId = task.TaskId
        INNER JOIN tbl_MM_Library AS mmLibs WITH (NOLOCK) ON mmLibs.LibraryId = RecTrail.LibraryId
        LEFT JOIN tbl_RM_ReplicaTrail replicaTrail WITH (NOLOCK) 
            ON replicaTrail.DatasourceId = datasource.DataSourceId
            AND replicaTrail.TaskId = Task.TaskID
        LEFT OUTER JOIN tbl_IM_ProtectedGroup AS groups WITH (NOLOCK) ON datasource.ProtectedGroupId = groups.ProtectedGroupId
        LEFT OUTER JOIN tbl_MM_TapeDrive AS mmDrives WITH (NOLOCK) ON (mmDrives.DriveId = mmTask.TargetDriveId AND mmDrives.DriveId is not null)
        LEFT OUTER JOIN tbl_MM_TaskTrailMediaInfo AS mi WITH (NOLOCK) ON mi.TaskId = mmTask.TaskId
        LEFT OUTER JOIN tbl_MM_Media AS media WITH (NOLOCK) ON media.MediaId=mi.MediaId
        LEFT OUTER JOIN tbl_AM_Server AS SourceServ WITH (NOLOCK) ON SourceServ.ServerId = Datasource.ServerId

        LEFT OUTER JOIN 
        (   -- tape media   
               SELECT DISTINCT Media.MediaId, Media.SlotNum + 1 AS MediaSlotNumber, Media.BarcodeValue AS MediaBarcode, Media.Label AS MediaLabel,
                                      Media.Location AS IsOnline, Library.UserFriendlyName AS LibraryName, PG.FriendlyName AS ProtectedGroupName,                               
                      MIN(Dataset.ExpiryDate) AS MediaExpiryDate
                   FROM dbo.tbl_MM_Media AS Media WITH (NOLOCK) 
                   INNER JOIN dbo.tbl_MM_ArchiveMedia AS ArchiveMedia WITH (NOLOCK) ON ArchiveMedia.MediaId = Media.MediaId 
                   INNER JOIN dbo.tbl_IM_ProtectedGroup AS PG WITH (NOLOCK) ON PG.MediapoolId = ArchiveMedia.MediaPoolId 
                   INNER JOIN dbo.tbl_MM_MediaMap AS MediaMap WITH (NOLOCK) ON MediaMap.MediaId = ArchiveMedia.MediaId 
                   INNER JOIN dbo.tbl_MM_PhysicalDataset AS Dataset WITH (NOLOCK) ON Dataset.DatasetId = MediaMap.DatasetId 
                   LEFT OUTER JOIN dbo.tbl_MM_Library AS Library WITH (NOLOCK) ON Library.LibraryId = Media.LibraryId
               GROUP BY Media.Mediaid, Media.SlotNum, Media.BarcodeValue, Media.Label, Media.Location, Library.UserFriendlyName, PG.FriendlyName
        ) 
        AS tapemedia ON tapemedia.MediaId=media.MediaId
        LEFT JOIN tbl_PRM_LogicalReplica AS ReplicaDataSource WITH (NOLOCK)
            ON Datasource.DataSourceId = ReplicaDataSource.DatasourceId  
        LEFT JOIN tbl_PRM_ReplicaVolume Replica WITH (NOLOCK)
            ON ReplicaDataSource.PhysicalReplicaId = Replica.ReplicaId
        LEFT JOIN vw_DPM_ProtectedDataSource Protected WITH (NOLOCK)
            ON Protected.ReplicaId = Replica.ReplicaId
    WHERE RecTrail.LibraryId is not NULL
    AND task.StoppedDateTime >= @FromDateTime AND task.StoppedDateTime <= @ToDateTime AND task.StartedDateTime IS NOT NULL
    
    open tape_backups_cursor

fetch next from tape_backups_cursor into @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @SucceededFileCount, @FailedFileCount, @TaskId, @LibraryName, @Description, @LibraryType, @MediaServer, @MediaDrive, @DriveSerial, @Location, @BarcodeValue, @SlotNum, @Label, @ErrorDetails, @GroupName, @Expiration, @TaskXml, @IsCluster, @JobType, @SourceServer, @ArchiveToCloud, @BytesProtected

while @@fetch_status = 0 begin
     -- BEGIN GET NAMES OF RECOVERABLE OBJECTS
    declare @result nvarchar(4000)
    set @result = ''

    begin try
       declare @preparedXml nvarchar(4000)
        set @preparedXml = replace(replace(@TaskXml, 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/TaskDefinitions.xsd""', ''), 'xmlns=""http://schemas.microsoft.com/2003/dls/arm/CommonTypes.xsd""', '')

        declare @idoc int

        exec sp_xml_preparedocument @idoc out, @preparedXml

        declare @app_id nvarchar(100)
        set @app_id = (select[WriterId] from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([WriterId] nvarchar(4000)))

        declare @logicalPath nvarchar(4000)
        declare @componentName nvarchar(4000)

        if @app_id = '76fe1ac4-15f7-4bcd-987e-8e1acb462fb7' begin
            -- Exchange
            set @result = 'Microsoft Exchange\' + @Asset
        end else if @app_id = 'C2F52614-5E53-4858-A589-38EEB25C6184' begin
            -- SharePoint
            declare @idx int
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))
            set @idx = charindex('\EESS##tfosorciM', reverse(@componentName))
            if @idx = 0 begin
                set @idx = charindex('\EESS##tfosorciM', reverse(@Asset))
                if @idx > 0
                    set @componentName = @Asset
            end
            if @idx = 0
                set @result = ''
            else
                set @result = 'Microsoft SharePoint\' + right(@componentName, charindex('\EESS##tfosorciM', reverse(@componentName)) - 1)
        end 
        else if @Asset = 'Non VSS Datasource Writer'
        begin
            -- Computer\System Protection
           set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
           set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))

           set @result = @logicalPath + '\' + @componentName
        end
        -- this clause need to be last
        else if @app_id is not null and len(@app_id) > 0 begin
       
            -- Other
            set @logicalPath = (select LogicalPath from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([LogicalPath] nvarchar(4000)))
            set @componentName = (select ComponentName from openxml(@idoc, '/BackupTask/ProtectionConfig/ProtectedObject[@Name=""Protection""]', 1) with([ComponentName] nvarchar(4000)))
            -- SharePoint
            if charindex('MICROSOFT##SSEE', @logicalPath) > 0
                set @result = 'Microsoft SharePoint\' + @componentName
        end

        exec dbo.sp_xml_removedocument @idoc
    end try
    begin catch
        set @result = ''
    end catch
    -- END GET NAMES OF RECOVERABLE OBJECTS

    -- BEGIN CLUSTER NAME
    begin try
    if @IsCluster = 1 begin
        declare @clusterName varchar(400)
        declare @rgName varchar(400)
        declare @dotIdx int
        set @dotIdx = charindex('.', @Client)
        set @rgName = left(@Client, @dotIdx - 1)
        set @clusterName = right(@Client, len(@Client) - @dotIdx) + ' (' + @rgName + ')'
        set @Client = @clusterName
    end
    end try
    begin catch
    end catch
    -- END CLUSTER NAME

    if len(@result) > 1024
    set @result = left(@result, 1020) + ' ...'


    insert into #result values(@Status, @ErrorCode, @RawErrorCode, case when @result is null or len(@result) < 1 then @Asset else @result end, @Client, @StartTime, @CompletedTime, @ByteCount, @SucceededFileCount, @FailedFileCount, @TaskId, @LibraryName, @Description, @LibraryType, @MediaServer, @MediaDrive, @DriveSerial, @Location, @BarcodeValue, @SlotNum, @Label, @ErrorDetails, @GroupName, @Expiration, @JobType, @SourceServer, @ArchiveToCloud, @BytesProtected)
    fetch next from tape_backups_cursor into @Status, @ErrorCode, @RawErrorCode, @Asset, @Client, @StartTime, @CompletedTime, @ByteCount, @SucceededFileCount, @FailedFileCount, @TaskId, @LibraryName, @Description, @LibraryType, @MediaServer, @MediaDrive, @DriveSerial, @Location, @BarcodeValue, @SlotNum, @Label, @ErrorDetails, @GroupName, @Expiration, @TaskXml, @IsCluster, @JobType, @SourceServer, @ArchiveToCloud, @BytesProtected
end

close tape_backups_cursor
deallocate tape_backups_cursor

select Status, 
       ErrorCode, 
       RawErrorCode, 
       Asset, 
       Asset AS SourceName, 
       Client, 
       StartTime, 
       CompletedTime, 
       ByteCount, 
       SucceededFileCount AS FileCount, 
       FailedFileCount, 
       TaskId, 
       LibraryName, 
       Description, 
       LibraryType, 
       MediaServer, 
       MediaDrive, 
       DriveSerial, 
       Location, 
       BarcodeValue, 
       SlotNum, 
       MediaLabel, 
       ErrorDetails, 
       GroupName, 
       Expiration AS ExpirationTime, 
       JobType, 
       GroupName AS ScheduleName,
       'Tape ' AS MediaType,
       ArchiveToCloud,
       Source,
       BytesProtected
  from #result ORDER BY TaskId

drop table #result";

            // Fills {0} with the DataSource-prefixed column or 0. The cursor select has thirty
            // columns, read by position into thirty variables; TaskXml and IsRG only steer the
            // loop. The insert then writes twenty-eight values by position into #result. The table
            // definition, select list, both FETCH statements, the insert and the final select
            // therefore have to change in step.
            return string.Format(query, GetArchiveToCloud(type));

        }

        public static readonly string CreateStopTimeIndex =
 @"CREATE INDEX ix_TE_TaskTrail_StoppedDateTime ON tbl_TE_TaskTrail( StoppedDateTime )";

        /// <summary>
        /// Reads the stored database version from the global-settings row whose PropertyName is
        /// 'DatabaseVersion', cast to varchar(64) and returned as a column named Version. TOP 1
        /// limits the result to a single row, and with no ORDER BY the row chosen among several
        /// matches is not defined. When nothing matches, the result set is empty rather than a null
        /// row, so a caller using ExecuteScalar gets null.
        /// </summary>
        public static readonly string SelectVersion =
 @"SELECT TOP 1 CAST(PropertyValue AS varchar(64)) AS Version FROM tbl_DLS_GlobalSetting WITH (NOLOCK) WHERE PropertyName = 'DatabaseVersion'";

        /// <summary>
        /// Returns one row holding 1 when tbl_TE_TaskTrail has an index named
        /// ix_TE_TaskTrail_StartedDateTime, and no rows otherwise, so a caller tests whether a row
        /// came back rather than reading a value. It joins the sys.sysobjects and sys.sysindexes
        /// compatibility views on object id and matches table and index by name. It pairs with
        /// CreateStartTimeIndex, whose CREATE INDEX fails if the index already exists.
        /// </summary>
        public static readonly string TaskTrailStartTimeIndexExists =
 @"
SELECT 1 FROM   sys.sysobjects  s WITH (NOLOCK)
         JOIN   sys.sysindexes  i WITH (NOLOCK)
         ON     s.id = i.id
         WHERE  s.name = 'tbl_TE_TaskTrail'
         AND    i.name = 'ix_TE_TaskTrail_StartedDateTime'";

        /// <summary>
        /// Same check as TaskTrailStartTimeIndexExists, but for ix_TE_TaskTrail_StoppedDateTime. It
        /// returns a single row holding 1 when that index exists on tbl_TE_TaskTrail and an empty
        /// result otherwise, which is the condition to test before running CreateStopTimeIndex.
        /// </summary>
        public static readonly string TaskTrailStopTimeIndexExists =
 @"
SELECT 1 FROM   sys.sysobjects  s WITH (NOLOCK)
         JOIN   sys.sysindexes  i WITH (NOLOCK)
         ON     s.id = i.id
         WHERE  s.name = 'tbl_TE_TaskTrail'
         AND    i.name = 'ix_TE_TaskTrail_StoppedDateTime'";

        /// <summary>
        /// Creates a nonclustered index named ix_TE_TaskTrail_StartedDateTime on the task-trail
        /// start time. The index name has to stay identical to the one
        /// TaskTrailStartTimeIndexExists looks for, or the check would never find it and each
        /// creation attempt after the first would fail with a duplicate-name error.
        /// </summary>
        public static readonly string CreateStartTimeIndex =
 @"CREATE INDEX ix_TE_TaskTrail_StartedDateTime ON tbl_TE_TaskTrail( StartedDateTime )";

    }
}
