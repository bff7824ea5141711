/*
 * Holds the T-SQL text sent to a database under the VeeamBR and VeeamBP schemas. The queries list
 * protected clients (virtual machines and agent computers), per-task backup sessions, VM restore
 * points, agent backups, companies or organizations, and the product version. In texts with
 * placeholders, {0} and {1} sit inside single quotes as the inclusive lower and upper bounds of a
 * time window. Where {2} appears, it is spliced in as raw SQL. Variants of one query differ in
 * table names (Job or VbrJob), column casing and company source (Company or Organization), but
 * alias their output to shared names such as id, object_name, policyName, scheduleName and
 * CompanyName. The queries read with NOLOCK hints, so rows may include uncommitted data.
 */
namespace VeeamSPC
{
    /// <summary>
    /// Contains only compile-time string constants, so it holds no state and needs no call order.
    /// If these texts are filled with string.Format, every {n} is treated as a placeholder, and any
    /// literal brace added to the SQL must be doubled. Queries joined by UNION must keep the same
    /// column count and order in each branch, because SQL Server matches UNION columns by position
    /// and names the result columns after the first branch. UNION also removes duplicate rows
    /// across branches, on top of each branch's own DISTINCT.
    /// </summary>
    internal static class Constants
    {
        // file constants
        // SQL Query Virtual Client
        public const string sqlClientsCommandFormat = @"
                        SELECT DISTINCT VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        CompanyName,
                        1 AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)                        
                        UNION
                        SELECT DISTINCT a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName,
                        pc.[EndpointSourceType] AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.AgentID
                        LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company";
        // SQL Query Virtual Client v6
        public const string sqlClientsCommandFormat6 = @"
                        SELECT DISTINCT VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        OrganizationName AS CompanyName,
                        1 AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)
                        UNION
                        SELECT DISTINCT a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName,
                        pc.[EndpointSourceType] AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.SourceVacAgentId
                        LEFT JOIN VeeamBR.Organization c WITH (NOLOCK) ON c.ID = pc.OrganizationID";
        // SQL Query Virtual Client < v6
        public const string sqlClientsCommandFormatLegacy = @"
                        SELECT distinct VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        CompanyName
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)
                        UNION
                        SELECT distinct a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.SourceVacAgentId
                        LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company";
        // SQL Query Virtual Machines
        public const string sqlBackupCommandFormat = @"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.JobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.JobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.Job j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{0}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{1}'
                  AND js.result >= 0
                  AND j.schedule_type != 'Daily' AND j.schedule_type != 'Monthly'";

        /// <summary>
        /// Same select list and joins as sqlBackupCommandFormat, but with the opposite schedule
        /// filter: it returns only jobs whose schedule_type is 'Daily' or 'Monthly', while that
        /// query excludes those two. Together they split the sessions in a window between them. A
        /// job whose schedule_type is NULL matches neither query, because both = and != against
        /// NULL evaluate to unknown in SQL. The session end is start_time plus duration seconds.
        /// For example, a start of 10:00:00 with duration 90 gives 10:01:30, and that end must fall
        /// between {0} and {1}, both bounds included.
        /// </summary>
        public const string sqlBackupCommandForMerge = @"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.JobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.JobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.Job j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{0}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{1}'
                  AND js.result >= 0
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";

        /// <summary>
        /// Selects one row per restore point of a protected VM, filtered on the restore point's
        /// BackupDateUtc between {0} and {1}, inclusive, and limited to 'Daily' or 'Monthly' jobs.
        /// Every join is inner, so a VM without a matching VM restore point, restore point, job or
        /// BackupServerActive row produces nothing. The restore point must match the VM's BackupUid
        /// as well as the VM restore point's RestorePointUid. DATEDIFF(ss, ...) counts crossed
        /// second boundaries: 10:00:00 to 10:05:30 yields 330. The status column comes from the
        /// job, not from the restore point.
        /// </summary>
        public const string sqlRestorePoint = @"
                    SELECT distinct rp.InstanceUid AS id
                      ,vm.VmInstanceUid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,j.[status]
                      ,rp.BackupDateUtc
                      ,vrp.CompletionTimeUtc
                      ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                      ,rp.BackupSize
                      ,rp.CompressionRatio
                      ,rp.DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.ProtectedVm vm WITH (NOLOCK)
                  JOIN VeeamBR.VmRestorePoint vrp WITH (NOLOCK) ON vrp.VmUid = vm.VmInstanceUid
                  JOIN VeeamBR.RestorePoint rp WITH (NOLOCK) on rp.BackupUid = vm.BackupUid AND rp.InstanceUid = vrp.RestorePointUid
                  JOIN VeeamBR.Job j WITH (NOLOCK) ON j.instance_uid = vm.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE rp.BackupDateUtc >= '{0}' AND rp.BackupDateUtc <= '{1}'
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";

        // SQL Query Virtual Machines < v6
        public const string sqlBackupCommandFormatLegacy = @"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{0}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{1}'
                  AND js.result >= 0
                  AND j.schedule_type != 'Daily' AND j.schedule_type != 'Monthly'";

        /// <summary>
        /// Same columns, window and 'Daily' or 'Monthly' filter as sqlBackupCommandForMerge, but it
        /// reads the Vbr-prefixed tables VbrJobSessionTask, VbrJobSession and VbrJob in their
        /// place. It pairs with sqlBackupCommandFormatLegacy in the same way the unprefixed pair
        /// do: one takes the two schedule types and the other excludes them. A NULL schedule_type
        /// falls into neither. The LEFT JOINs to ProtectedVm and BackupServerActive keep a task row
        /// even when no VM or server matches, which leaves object_name, host_name, type and
        /// CompanyName NULL.
        /// </summary>
        public const string sqlBackupCommandForMergeLegacy = @"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{0}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{1}'
                  AND js.result >= 0
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";

        /// <summary>
        /// Reads the Vbr-prefixed session tables but has no schedule_type condition, so sessions of
        /// every schedule are returned in one pass instead of being split between two queries. Both
        /// policyName and scheduleName are filled from the job name, and CompanyName comes from
        /// ProtectedVm.OrganizationName. The window and the js.result &gt;= 0 condition match the
        /// other session queries: the session end, start_time plus duration seconds, must lie
        /// between {0} and {1}, both bounds included.
        /// </summary>
        public const string sqlBackupCommandForMerge6 = @"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.[name] AS scheduleName
                      ,vm.OrganizationName AS CompanyName
                  FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{0}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{1}'
                  AND js.result >= 0";

        /// <summary>
        /// Restore-point query over the Vbr-prefixed tables (VbrVmRestorePoint, VbrRestorePoint,
        /// VbrJob) with the same inner joins, BackupDateUtc window and 'Daily' or 'Monthly' filter
        /// as sqlRestorePoint. A VM restore point counts only when its restore point belongs to the
        /// VM's BackupUid and its job is found through vm.JobUid. scheduleName here is the job's
        /// schedule_type value, not its name.
        /// </summary>
        public const string sqlRestorePointLegacy = @"
                    SELECT distinct rp.InstanceUid AS id
                      ,vm.VmInstanceUid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,j.[status]
                      ,rp.BackupDateUtc
                      ,vrp.CompletionTimeUtc
                      ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                      ,rp.BackupSize
                      ,rp.CompressionRatio
                      ,rp.DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.ProtectedVm vm WITH (NOLOCK)
                  JOIN VeeamBR.VbrVmRestorePoint vrp WITH (NOLOCK) ON vrp.VmUid = vm.VmInstanceUid
                  JOIN VeeamBR.VbrRestorePoint rp WITH (NOLOCK) on rp.BackupUid = vm.BackupUid AND rp.InstanceUid = vrp.RestorePointUid
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.instance_uid = vm.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE rp.BackupDateUtc >= '{0}' AND rp.BackupDateUtc <= '{1}'
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";

        /// <summary>
        /// Like sqlRestorePointLegacy but without any schedule_type condition, so restore points of
        /// every schedule type in the BackupDateUtc window are returned. policyName and
        /// scheduleName both carry the job name, and CompanyName is taken from
        /// ProtectedVm.OrganizationName. Duration is the whole-second DATEDIFF from BackupDateUtc
        /// to the VM restore point's CompletionTimeUtc, which can be negative if the completion
        /// time is earlier.
        /// </summary>
        public const string sqlRestorePoint6 = @"
                    SELECT distinct rp.InstanceUid AS id
                      ,vm.VmInstanceUid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,j.[status]
                      ,rp.BackupDateUtc
                      ,vrp.CompletionTimeUtc
                      ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                      ,rp.BackupSize
                      ,rp.CompressionRatio
                      ,rp.DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.[name] AS scheduleName
                      ,vm.OrganizationName AS CompanyName
                  FROM VeeamBR.ProtectedVm vm WITH (NOLOCK)
                  JOIN VeeamBR.VbrVmRestorePoint vrp WITH (NOLOCK) ON vrp.VmUid = vm.VmInstanceUid
                  JOIN VeeamBR.VbrRestorePoint rp WITH (NOLOCK) on rp.BackupUid = vm.BackupUid AND rp.InstanceUid = vrp.RestorePointUid
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.instance_uid = vm.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE rp.BackupDateUtc >= '{0}' AND rp.BackupDateUtc <= '{1}'";

        /// <summary>
        /// Lists agent restore points with start, end and duration derived from CreationDateUtc and
        /// DurationTicks. The integer division by 10,000,000 truncates: DurationTicks 25,000,000
        /// gives Duration 2, and BackupDateUtc is CreationDateUtc minus 2 seconds. The window
        /// instead tests CreationDateUtc plus that duration against {0} and {1}. Because the WHERE
        /// clause reads rp columns, an agent with no joined restore point yields a NULL expression
        /// and drops out despite the LEFT JOIN. Agents whose VawLastRestorPointDate is NULL are
        /// excluded. backup_mode and job_type are fixed at 0.
        /// </summary>
        public const string sqlAgentBackupCommandFormat = @"
                  SELECT distinct rp.RestorePointUid AS id
                      ,rp.BackupedItems
                      ,DATEADD(SECOND, -rp.DurationTicks/10000000, rp.CreationDateUtc) AS BackupDateUtc
                      ,rp.CreationDateUtc AS CompletionTimeUtc
                      ,rp.DurationTicks / 10000000 AS Duration
                      ,rp.RestorePointSize AS BackupSize
                      ,rp.SessionState AS [status]
                      ,rp.SessionNote
                      ,rp.DeletionDate
                      ,a.[Name] AS [object_name]
                      ,0 AS backup_mode
                      ,0 AS job_type
                      ,b.[name] AS policyName
                      ,b.[name] AS scheduleName
                      ,c.[Name] AS CompanyName
                      ,pc.[Local]
                      ,pc.Cloud
                  FROM VeeamBR.Agent a WITH (NOLOCK)
                  LEFT JOIN VeeamBR.VawRestorePoints rp WITH (NOLOCK)  ON rp.AgentId = a.AgentID
                  LEFT JOIN VeeamBR.[Backup] b WITH (NOLOCK)  ON b.job_uid = rp.JobUid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = b.server_id
                  LEFT JOIN VeeamBR.ProtectedComputers pc WITH (NOLOCK) ON pc.AgentID = rp.AgentId
                  LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company
                  WHERE a.VawLastRestorPointDate IS NOT NULL
                  AND DATEADD(SECOND, rp.DurationTicks/10000000, rp.CreationDateUtc) >= '{0}' AND DATEADD(SECOND, rp.DurationTicks/10000000, rp.CreationDateUtc) <= '{1}'";

        // SQL Query Agents Backups
        public const string sqlAgentBackupCommandFormat6 = @"
                    SELECT distinct vrp.RestorePointUid AS id
                      ,a.AgentID AS AgentID
                      ,a.[Name] AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,vrp.BackupSource AS BackupedItems
                      ,0 AS [status]
                      ,'' AS SessionNote
                      ,j.retention_policy
                      ,vrp.BackupDateUtc
                      ,vrp.CreationTimeUtc AS CompletionTimeUtc
                      ,DATEDIFF(ss, vrp.BackupDateUtc, vrp.CreationTimeUtc) AS Duration
                      ,vrp.BackupSize
                      ,0 AS CompressionRatio
                      ,0 AS DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.[name] AS scheduleName
                      ,o.[Name] AS CompanyName
                      ,0 AS [Local]
                      ,0 AS Cloud
                  FROM VeeamBR.Agent a WITH (NOLOCK)
                  JOIN VeeamBR.VbrAgentRestorePointActive vrp WITH (NOLOCK) ON vrp.AgentID = a.ID
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.instance_uid = vrp.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  JOIN VeeamBR.Organization o WITH (NOLOCK) ON o.ID = a.Location
                  WHERE vrp.BackupDateUtc >= '{0}' AND vrp.BackupDateUtc <= '{1}'
                  UNION
                  SELECT distinct cpj.InstanceUid AS id
                      ,pc.EndpointUid AS AgentID
                      ,pc.EndpointName AS [object_name]
                      ,NULL AS [host_name]
                      ,NULL AS [type]
                      ,cpj.BackupSource AS BackupedItems
                      ,cpj.LastJobResult AS [status]
                      ,cpj.LastJobRunNote AS SessionNote
                      ,cpj.BackupPolicyId AS retention_policy
                      ,cpj.LastJobRunDateUtc AS BackupDateUtc
                      ,cpj.LastJobRunDateUtc AS CompletionTimeUtc
                      ,0 AS Duration
                      ,cpj.BackupSizeBytes AS BackupSize
                      ,0 AS CompressionRatio
                      ,0 AS DeduplicationRatio
                      ,0 AS usn
                      ,cpj.BackupMode AS backup_mode
                      ,cpj.EndpointSourceType AS SourceType
                      ,b.[name]
                      ,b.job_type
                      ,b.[name] AS policyName
                      ,b.[name] AS scheduleName
                      ,o.[Name] AS CompanyName
                      ,pc.[Local]
                      ,pc.Cloud
                  FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                  JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.EndpointUid = pc.EndpointUid
                  JOIN VeeamBR.VbrBackup b WITH (NOLOCK) ON b.name = cpj.JobName
                  JOIN VeeamBR.Organization o WITH (NOLOCK) ON o.ID = cpj.OrganizationID
                  WHERE cpj.LastJobResult > 0
                  AND cpj.LastJobRunDateUtc >= '{0}' AND cpj.LastJobRunDateUtc <= '{1}'
                  UNION
                  SELECT distinct vrp.InstanceUid AS id
                      ,pc.EndpointUid AS AgentID
                      ,pc.EndpointName AS [object_name]
                      ,NULL AS [host_name]
                      ,NULL AS [type]
                      ,cpj.BackupSource AS BackupedItems
                      ,0 AS [status]
                      ,'' AS SessionNote
                      ,cpj.BackupPolicyId AS retention_policy
                      ,vrp.BackupDateUtc
                      ,vrp.BackupDateUtc AS CompletionTimeUtc
                      ,0 AS Duration
                      ,vrp.BackupSize
                      ,vrp.CompressionRatio
                      ,vrp.DeduplicationRatio
                      ,vrp.usn
                      ,cpj.BackupMode AS backup_mode
                      ,cpj.EndpointSourceType AS SourceType
                      ,b.[name]
                      ,b.job_type
                      ,b.[name] AS policyName
                      ,b.[name] AS scheduleName
                      ,o.[Name] AS CompanyName
                      ,pc.[Local]
                      ,pc.Cloud
                  FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                  JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.EndpointUid = pc.EndpointUid
                  JOIN VeeamBR.VbrBackup b WITH (NOLOCK) ON b.name = cpj.JobName
                  JOIN VeeamBR.VbrRestorePoint vrp WITH (NOLOCK) ON vrp.BackupUid = b.instance_uid
                  JOIN VeeamBR.Organization o WITH (NOLOCK) ON o.ID = cpj.OrganizationID
                  WHERE vrp.BackupDateUtc >= '{0}' AND vrp.BackupDateUtc <= '{1}'
                  AND vrp.DeletionDate IS NULL
                ";

        // SQL Query Version
        public const string versionColumn = "VeeamProductVersion";
        /// <summary>
        /// Returns the distinct values of the column named by versionColumn, so that constant and
        /// this select list must name the same column. DISTINCT does not guarantee a single row: if
        /// the table holds several different versions, each one comes back as its own row.
        /// </summary>
        public const string sqlVersionCommandFormat = @"
                SELECT DISTINCT VeeamProductVersion
                  FROM VeeamBR.VeeamProductVersion WITH (NOLOCK)";
        // SQL Query Company
        public const string sqlCompany =  @"
                    DECLARE @execSql VARCHAR(MAX)

                    IF OBJECT_ID('VeeamBR.Organization') IS NOT NULL
                    BEGIN
                        SET @execSql ='
                        SELECT distinct ID,
                        [Name]
                        FROM VeeamBR.Organization WITH (NOLOCK)
                        WHERE DeletionDate IS NULL'
                    END
                    ELSE
                    BEGIN
                        SET @execSql ='
                        SELECT distinct ID,
                        [Name]
                        FROM VeeamBR.Company WITH (NOLOCK)
                        WHERE DeletionDate IS NULL'
                    END
                    EXEC (@execSql)";

        /// <summary>
        /// Client list with a trailing {0} after WHERE 1=1. The always-true condition lets the
        /// caller append nothing, or one or more clauses that each start with AND. That WHERE
        /// belongs only to the second SELECT of the UNION, so any appended filter narrows agent
        /// computers and never the ProtectedVm rows. In that branch, org is joined on
        /// OrganizationID, so CompanyName is NULL when no organization matches. Because both joins
        /// are LEFT, a computer with no matching agent still appears, with NULL instance_uid, name
        /// and hierarchy_ref.
        /// </summary>
        public const string sqlClientsCommandFormat7 = @"
                        SELECT distinct VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        OrganizationName AS CompanyName,
                        1 AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)
                        UNION
                        SELECT distinct a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        org.[Name] AS CompanyName,
                        pc.[EndpointSourceType] AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.SourceVacAgentId
                        LEFT JOIN VeeamBR.Organization org WITH (NOLOCK) ON org.ID = pc.OrganizationID
                        WHERE 1=1
                        {0}";

        /// <summary>
        /// Per-task session rows with a transferred size looked up through generic entity
        /// properties. The first derived table finds the entity whose system-name value equals
        /// 'BackupSessionTask:' followed by the task InstanceUid as text. The second reads that
        /// same entity's Transferred property, which is cast to BIGINT and set to 0 when missing.
        /// object_name falls back from ProtectedVm to VbrVmRestorePoint. A VM with several restore
        /// points can repeat a row, which DISTINCT collapses only when all columns match. {2} comes
        /// before AND js.result &gt;= 0, so it must be empty or start with AND.
        /// </summary>
        public const string sqlBackupCommandForMerge7 = @"
                      SELECT distinct jst.InstanceUid AS id
	                    ,js.InstanceUid AS session_id
	                    ,jst.RecordDatetime
	                    ,jst.VmUid
	                    ,COALESCE(vm.VmName,vmrp.VmName) AS [object_name]
	                    ,bs.[name] AS [host_name]
	                    ,bs.[type]
	                    ,jst.[status]
	                    ,js.SessionAlgorithm AS session_algorithm
	                    ,cpj.LastJobRunNote AS failure_message
	                    ,jst.StartTime AS start_time
	                    ,jst.duration
	                    ,ISNULL(cpj.BackupSizeBytes, 0) AS backedup_size
	                    ,CAST(ISNULL(transfSize.Value, 0) AS BIGINT) AS transferred_size
	                    ,j.usn
	                    ,cpj.BackupMode as backup_mode
	                    ,j.SourceType
	                    ,j.[name]
	                    ,js.JobType AS job_type
	                    ,'' as job_details
	                    ,j.[name] AS policyName
	                    ,j.[name] AS scheduleName
	                    ,org.Name AS CompanyName
                    FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                    JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id = jst.JobSessionId
                    JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.JobId
                    LEFT JOIN (
	                    (SELECT 
		                    oepv.EntityId,
		                    oepv.Value
	                    FROM 
		                    VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityPropertyValue oepv WITH (NOLOCK)  
		                    ON sessions.EntityId = oepv.EntityId
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityTypeProperty oetp WITH (NOLOCK)   
		                    ON oepv.EntityTypePropertyId = oetp.EntityTypePropertyId
	                    WHERE oetp.EntityTypePropertySystemName = 'Veeam.Entity.Property.SystemName')
                    ) AS objectEntity
                    ON 'BackupSessionTask:' + CAST(jst.InstanceUid AS nvarchar(36)) = objectEntity.Value
                    LEFT JOIN (
	                    (SELECT 
		                    oepv.EntityId,
		                    oepv.Value
	                    FROM 
		                    VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityPropertyValue oepv WITH (NOLOCK)  
		                    ON sessions.EntityId = oepv.EntityId
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityTypeProperty oetp WITH (NOLOCK)   
		                    ON oepv.EntityTypePropertyId = oetp.EntityTypePropertyId
	                    WHERE oetp.EntityTypePropertySystemName = 'Veeam.Entity.Property.BackupSessionTask.Transferred')
                    ) AS transfSize
                    ON transfSize.EntityId = objectEntity.EntityId
                    LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.VmUid
                    LEFT JOIN VeeamBR.VbrVmRestorePoint vmrp WITH (NOLOCK) ON vmrp.VmUid = jst.VmUid
                    LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.ServerId
                    LEFT JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.AgentId = bs.AgentGuid
                    LEFT JOIN VeeamBR.Agent ag WITH (NOLOCK) ON bs.AgentId = ag.ID
                    LEFT JOIN VeeamBR.VbrServer sv WITH (NOLOCK) ON ag.ID = sv.AgentID
                    LEFT JOIN VeeamBR.ProtectedComputers pc WITH (NOLOCK) ON ag.AgentID = COALESCE(pc.SourceVacAgentId, pc.VacManagedAgentId)
                    LEFT JOIN VeeamBR.Organization org  WITH (NOLOCK) ON org.ID = COALESCE(vm.OrganizationID, pc.OrganizationID)
                    WHERE DATEADD(SECOND,js.duration, js.StartTime) >= '{0}' AND DATEADD(SECOND,js.duration, js.StartTime) <= '{1}'
                    {2}
                    AND js.result >= 0";

        /// <summary>
        /// Restore points, reached from backups through server, agent, protected computer and
        /// organization; the job is optional. When VbrJob has no row for the backup's JobUid, name,
        /// job_type, policyName and scheduleName fall back to the VbrBackup values. The window
        /// tests vrp.CompletionTimeUtc, so rows whose VM restore point is absent are dropped
        /// despite the LEFT JOIN. The -- line is an SQL comment: string.Format still fills its {0}
        /// and {1}, but the server ignores that line. {2} sits on the next line, so the text
        /// inserted there stays active and must be empty or begin with AND.
        /// </summary>
        public const string sqlRestorePoint7 = @"
                      SELECT DISTINCT 
                           rp.InstanceUid AS id
                          ,vrp.VmUid as VmInstanceUid
                          ,vrp.VmName AS [object_name]
                          ,bs.[name] AS [host_name]
                          ,bs.[type]
                          ,j.[status]
                          ,rp.BackupDateUtc
                          ,vrp.CompletionTimeUtc
                          ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                          ,rp.BackupSize
                          ,rp.CompressionRatio
                          ,rp.DeduplicationRatio
                          ,j.usn
                          --,pc.BackupModes as backup_mode
                          ,cpj.BackupMode AS backup_mode
                          ,j.SourceType
                          ,COALESCE(j.[name], bkp.[name]) AS name
                          ,COALESCE(j.[type], bkp.JobType) AS job_type
                          ,COALESCE(j.[name], bkp.[name]) AS policyName
                          ,COALESCE(j.[name], bkp.[name]) AS scheduleName
                          ,org.Name AS CompanyName	
                    FROM VeeamBR.VbrRestorePoint rp WITH (NOLOCK)
                    LEFT JOIN VeeamBR.VbrVmRestorePoint vrp WITH (NOLOCK) ON vrp.RestorePointUid = rp.InstanceUid
                    JOIN [VeeamBR].[VbrBackup] bkp WITH (NOLOCK) ON rp.BackupUid = bkp.InstanceUid
                    LEFT JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.InstanceUid = bkp.JobUid
                    JOIN VeeamBR.VbrServer sv WITH (NOLOCK) ON bkp.ServerId = sv.Id
                    JOIN VeeamBR.Agent ag WITH (NOLOCK) ON sv.AgentId = ag.ID
                    JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = bkp.ServerId
                    JOIN VeeamBR.ProtectedComputers pc WITH (NOLOCK) ON (pc.SourceVacAgentId = ag.AgentID OR pc.VacManagedAgentId = ag.AgentID)
                    LEFT JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.EndpointUid = pc.EndpointUid
                    JOIN VeeamBr.Organization org WITH (NOLOCK) ON  pc.OrganizationID = org.ID
                    WHERE vrp.CompletionTimeUtc  >= '{0}' AND vrp.CompletionTimeUtc  <= '{1}'
                    -- OR rp.BackupDateUtc >= '{0}' AND rp.BackupDateUtc <= '{1}'
                    {2}";

        /// <summary>
        /// Builds agent session rows from entity property values by pivoting them. The leading
        /// semicolon ends any earlier statement, which T-SQL requires before WITH starts a CTE.
        /// PivotedProperties keeps non-deleted values of six session properties for entities
        /// created between {0} and {1}. Pivoted groups them by EntityId. Each MAX(CASE ...) ignores
        /// NULLs, so it picks that entity's value for one property. Timestamps keep their first 19
        /// characters, shaped yyyy-MM-ddTHH:mm:ss, and swap T for a space. A Duration of '01:02:03'
        /// becomes 3723 seconds. A value that fails TRY_CAST becomes NULL, and the WHERE clause
        /// then drops any session with no BackupDateUtc. A Result other than 'Success', including
        /// NULL, maps to status 2. CONCAT turns NULL parts into empty strings in the id. A restore
        /// point joins when its BackupDateUtc falls within the session. {2} precedes ORDER BY and
        /// must be empty or start with AND.
        /// </summary>
        public const string sqlAgentBackupCommandFormat7 = @"
                    -- Common Table Expression (CTE) to pivot properties
                     ;WITH PivotedProperties AS (
                         SELECT 
                             oepv.EntityId,
                             oetp.EntityTypePropertySystemName,
                             oepv.Value
                         FROM 
                             VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
                         INNER JOIN 
                             VeeamBP.ObjectEntityPropertyValue oepv WITH (NOLOCK)  
                             ON sessions.EntityId = oepv.EntityId
                         INNER JOIN 
                             VeeamBP.ObjectEntityTypeProperty oetp WITH (NOLOCK)   
                             ON oepv.EntityTypePropertyId = oetp.EntityTypePropertyId
                         WHERE 
                             oepv.IsDeleted = 0 
                             AND sessions.TimeCreated >= '{0}'
                             AND sessions.TimeCreated <= '{1}'
                             AND oetp.EntityTypePropertySystemName IN (
                                 'Veeam.Entity.Property.EndpointJobSession.StartTimeUtc',
                                 'Veeam.Entity.Property.EndpointJobSession.EndTimeUtc',
                                 'Veeam.Entity.Property.EndpointJobSession.Duration',
                                 'Veeam.Entity.Property.EndpointJobSession.Result',
                                 'Veeam.Entity.Property.EndpointJobSession.FailureMessage',
                                 'Veeam.Entity.Property.EndpointJobSession.BackedUpSize'
                             )
                     ),
                     Pivoted AS (
                         SELECT 
                             EntityId,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.StartTimeUtc' 
                                     THEN TRY_CAST(REPLACE(LEFT(Value, 19), 'T', ' ') AS DATETIME) 
                                 END
                             ) AS BackupDateUtc,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.EndTimeUtc' 
                                     THEN TRY_CAST(REPLACE(LEFT(Value, 19), 'T', ' ') AS DATETIME) 
                                 END
                             ) AS CompletionTimeUtc,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.Duration' 
                                     THEN DATEDIFF(
                                             SECOND, 
                                             '00:00:00', 
                                             TRY_CAST(LEFT(Value, 8) AS TIME)
                                             ) 
                                 END
                             ) AS Duration,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.FailureMessage' 
                                     THEN Value 
                                 END
                             ) AS SessionNote,		                   
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.Result' 
                                     THEN Value 
                                 END
                             ) AS Result,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.BackedUpSize' 
                                     THEN TRY_CAST(Value AS BIGINT)
                                 END
                             ) AS BackedUpSize                           
                         FROM 
                             PivotedProperties WITH (NOLOCK) 
                         GROUP BY 
                             EntityId
                     )
                     SELECT DISTINCT
                         CONCAT(cpj.InstanceUid, '_', cpj.SourceEndpointUid, '_', sessions.EntityId) AS id,
                         pc.EndpointUid AS AgentID,
                         pc.EndpointName AS [object_name],
                         COALESCE(sv.Name, vbra.Name) AS [host_name],
                         sv.[type],
                         cpj.BackupSource AS BackupedItems,
                         CASE WHEN Result = 'Success' THEN 0 ELSE 2 END AS [status],
                         p.SessionNote AS SessionNote,
                         cpj.BackupPolicyId AS retention_policy,
                         p.BackupDateUtc,
                         p.CompletionTimeUtc,
                         p.Duration,
                         ISNULL(vrp.BackupSize, 0) AS BackupSize,
                         ISNULL(p.BackedUpSize, 0) AS BackedUpSize,
                         ISNULL(vrp.CompressionRatio, 0) AS CompressionRatio,
                         ISNULL(vrp.DeduplicationRatio, 0) AS DeduplicationRatio,
                         cpj.BackupMode AS backup_mode,
                         cpj.EndpointSourceType AS SourceType,
                         COALESCE(b.[name], cpj.JobName) AS name,
                         COALESCE(b.JobType, 4000) AS job_type,
                         COALESCE(b.[name], cpj.JobName) AS policyName,
                         COALESCE(b.[name], cpj.JobName) AS scheduleName,
                         o.[Name] AS CompanyName,
                         pc.[Local],
                         pc.Cloud,
                         vrp.IsIncremental AS IsIncremental
                     FROM 
                         VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                     INNER JOIN 
                         VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) 
                         ON (pc.VacManagedAgentId = cpj.AgentId 
                         OR pc.SourceVacAgentId = cpj.AgentId) 
                         AND pc.SourceEndpointUid = cpj.SourceEndpointUid
                     LEFT JOIN 
                         VeeamBR.VbrBackup b WITH (NOLOCK) 
                         ON b.name = cpj.JobName
                     LEFT JOIN 
                         VeeamBR.VbrServer sv WITH (NOLOCK) 
                         ON b.ServerId = sv.Id
                     INNER JOIN 
                         VeeamBR.Organization o WITH (NOLOCK) 
                         ON o.ID = cpj.OrganizationID
                     INNER JOIN 
                         VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
                         ON cpj.AgentId = sessions.AgentId
                      LEFT JOIN
	                    VeeamBR.Agent vbra WITH (NOLOCK) 
		                    ON vbra.AgentID = sessions.AgentId
                     INNER JOIN 
                         Pivoted p WITH (NOLOCK) 
                         ON p.EntityId = sessions.EntityId
                     LEFT JOIN 
                         VeeamBR.VbrRestorePoint vrp WITH (NOLOCK)
                         ON vrp.BackupUid = b.InstanceUid
                         AND vrp.BackupDateUtc >= p.BackupDateUtc 
                         AND vrp.BackupDateUtc <= p.CompletionTimeUtc
                     WHERE
                         p.BackupDateUtc IS NOT NULL
                         AND p.BackupDateUtc >= '{0}'
                         AND p.BackupDateUtc <= '{1}'
                         {2}
                     ORDER BY 
                        p.BackupDateUtc;
                ";
    }
}
