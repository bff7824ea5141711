/*
 * Reads backup catalog tables from a SQL Server database with NOLOCK queries and writes the rows
 * into a repository file built from a blank template. Three public entry points
 * (DumpMediaInventory, DumpMediaActivity, DumpPolicy) each copy cvdb.db3 over the output file,
 * open a CvRepository on it, and fill its tables first with version rows and then with one Dump
 * method per table. Apart from DumpVersion and DumpVersionWithCustomSql, the Dump methods are
 * iterators: each opens a command, turns each reader row into a record object, and logs a count,
 * and all of this happens only while the caller enumerates the sequence. DumpClientsAndTargets
 * must run two commands in order, first filling a session temp table and then querying against it.
 */
using System.Collections.Generic;
using System;
using System.Data.SqlClient;
using Selrifen.ManagedAPI;
using System.IO;
using Selrifen;
using System.Collections;
using System.Data.Common;

namespace PelveVelSql
{
    public partial class CvDumper
    {
        /// <summary>
        /// Yields one record per distinct combination of job id, client, subsystem, message number
        /// and cached message text, with the highest job ids first. Because it is an iterator, the
        /// query is not sent until the first item is requested.
        /// </summary>
        IEnumerable<PelveVel.CvOrphanedJobInfo> DumpOrphanedJobInfo()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping orphaned job info...");

            // The command is disposed when enumeration finishes or the enumerator is disposed, so
            // the caller controls how long it stays alive.
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The WHERE test on emc.LocaleId keeps only events that have a locale-0 row in
                // evMsgCache, so the LEFT JOIN to evMsgCache acts like an inner join here. The
                // join to evLocaleMsgs stays optional, so SubsystemID and MessageNum can be NULL.
                // One message id is excluded as a literal string.
                cmd.CommandText =
                    @"SELECT DISTINCT e.jobId_l as jobId, e.client, en.SubsystemID, en.MessageNum, emc.Message
                    FROM evMsg e WITH(NOLOCK)
                    LEFT JOIN evMsgCache emc WITH(NOLOCK) ON emc.EvMsgId = e.id
                    LEFT JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = e.messageId) AND (en.LocaleID = 0)
                    WHERE emc.LocaleId = 0
                    AND e.messageId != '1526726684'
                    ORDER BY  jobId_l DESC
                    OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                // The reader stays open across every yield, so the consumer processes each row
                // while this query is still streaming.
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    PelveVel.CvOrphanedJobInfo currentRecord = new PelveVel.CvOrphanedJobInfo(reader);
                    // Control returns to the consumer here, and count goes up only when the next
                    // item is requested. The total therefore counts rows actually handed out.
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            // This line runs only if the sequence is read to its end. A consumer that stops early
            // never logs a count.
            TraceLog("PelveVel: {0} orphaned job info dumped.", count);
        }


        //Collecting only server messages for JOBs
        IEnumerable<PelveVel.CvServerMessage> DumpServerMessage(long startDate, long endDate)
        {
            int count = 0;
            TraceLog("PelveVel: Dumping server messages...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // Returns rows whose timesource falls within startDate and endDate, with both ends
                // included. The two long values are written straight into the SQL text as numbers.
                // The inner joins to EvMsgCache and JMFailureReasonMsg drop any message with no
                // cache row or no failure reason entry. Eleven message ids are excluded, and rows
                // with a NULL Message are skipped.
                cmd.CommandText = string.Format(
                    @"SELECT DISTINCT timesource, 
jobId_l as jobId, 
e.messageId, 
e.client, 
Message, 
fm.errorType 
FROM evMsg e WITH(NOLOCK) 
JOIN EvMsgCache emc WITH(NOLOCK) ON emc.evMsgId = e.id 
JOIN JMFailureReasonMsg fm WITH(NOLOCK) ON e.messageId = fm.messageId 
WHERE e.messageId NOT IN  
    ('318768157', 
    '318767604', 
    '1342177299', 
    '318768197', 
    '1526726707', 
    '318767435', 
    '318768173', 
    '318768166', 
    '1526726711', 
    '318767687', 
    '318768180') 
AND Message IS NOT NULL AND 
timesource >= {0} AND
timesource <= {1}
 OPTION(RECOMPILE) ", startDate, endDate);

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    PelveVel.CvServerMessage currentRecord = new PelveVel.CvServerMessage(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} server messages dumped.", count);
        }

        /// <summary>
        /// Builds an inventory repository: version, media pools, volumes, devices and images,
        /// filled in that order. The copy overwrites any existing file at outputFileName. It looks
        /// for cvdb.db3 by a relative path, so that file is resolved against the current working
        /// directory.
        /// </summary>
        public PelveVel.CvRepository DumpMediaInventory(string outputFileName, string server)
        {
            // We simply copy an existing blank db file
            File.Copy("cvdb.db3", outputFileName, true);

            // The repository is opened only after the copy completes, so it always starts from the
            // template contents rather than from an earlier run.
            PelveVel.CvRepository cvRepo = new PelveVel.CvRepository(outputFileName);

            // Each iterator's query runs while its sequence is enumerated, so the five queries
            // execute one after another in the order listed here.
            cvRepo.CvVersionData.BulkInsert(DumpVersion(server));
            cvRepo.CvMediaPoolData.BulkInsert(DumpMediaPools());
            cvRepo.CvVolumeData.BulkInsert(DumpVolumes());
            cvRepo.CvDeviceData.BulkInsert(DumpDevices());
            cvRepo.CvImageData.BulkInsert(DumpImages());


            return cvRepo;
        }


        /// <summary>
        /// Yields one row per master pool and desired media type, with capacity and used space
        /// summed over the media sides of that type.
        /// </summary>
        IEnumerable<PelveVel.CvMediaPoolData> DumpMediaPools()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping media pools...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // A pool "P1" with type "LTO" becomes "P1 (LTO)"; with no type it stays "P1" and
                // type reads 'N\A'. Each side's MB value is cast to BIGINT before SUM, so the
                // totals use 64-bit arithmetic. For sides of 1000 MB (400 free) and 2000 MB (500
                // free), CapacityMB is 3000 and ByteCountMB is 600 + 1500 = 2100. A pool with no
                // media sides still appears because of the LEFT JOINs, but its sums are NULL.
                // LibraryId is always the constant 1, and only pools with an id above 0 are
                // included.
                cmd.CommandText =
                    @"SELECT
CASE WHEN mt.MediaTypeName IS NULL THEN mp.MasterPoolName
     ELSE mp.MasterPoolName + ' (' + mt.MediaTypeName + ')' END AS MasterPoolName
,SUM(CAST(ms.TotalSpaceMB AS BIGINT)) as 'CapacityMB' 
,SUM(CAST(ms.TotalSpaceMB - ms.FreeBytesMB AS BIGINT)) as 'ByteCountMB'
,1 AS LibraryId
,CASE WHEN mt.MediaTypeName IS NULL THEN 'N\A' ELSE mt.MediaTypeName END AS type
,ISNULL(CAST(mt.TypeOfMedia AS VARCHAR), 'Unknown') AS MediaType
FROM MMMasterPool mp WITH(NOLOCK)
JOIN MMDrivePool dp WITH(NOLOCK) ON mp.MasterPoolId = dp.MasterPoolId
LEFT JOIN MMMediaGroup mg WITH(NOLOCK) ON mg.DrivePoolId = dp.DrivePoolId
LEFT JOIN MMMediaType mt WITH(NOLOCK) ON mt.MediaTypeId = mg.DesiredMediaTypeId
LEFT JOIN MMMedia m WITH(NOLOCK) ON m.MediaTypeID = mt.MediaTypeId
LEFT JOIN MMMediaSide ms WITH(NOLOCK) ON ms.MediaID = m.MediaID
WHERE mp.masterpoolid > 0
GROUP BY MasterPoolName, mt.MediaTypeName, mt.TypeOfMedia
 OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    PelveVel.CvMediaPoolData currentRecord = new PelveVel.CvMediaPoolData(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} media pools dumped.", count);
        }


        /// <summary>
        /// Runs eagerly rather than as an iterator and returns a fully built list. The first query
        /// looks up 'SP Version Info' for the client whose 'Client Hostnames' property equals
        /// server. A null server is treated as an empty string, and single quotes are doubled so
        /// the name stays inside the SQL string literal.
        /// </summary>
        IEnumerable<PelveVel.CvVersionData> DumpVersion(string server)
        {
            TraceLog("PelveVel: Dumping version...");
            IList<PelveVel.CvVersionData> versionInfo = DumpVersionWithCustomSql
            (
                string.Format(@"SELECT scp.attrVal AS SwVersion
                FROM APP_ClientProp scp WITH (NOLOCK)
                JOIN APP_ClientProp ccp WITH (NOLOCK)
                    ON ccp.componentNameId = scp.componentNameId
                    AND ccp.attrName = 'Client Hostnames'
                    AND ccp.attrVal = '{0}'
                WHERE scp.attrName = 'SP Version Info'
                OPTION(RECOMPILE) ", (server ?? string.Empty).Replace("'", "''"))
            );
            // DumpVersionWithCustomSql always returns a list, so the fallback runs whenever the
            // host lookup finds no rows.
            if (versionInfo == null || versionInfo.Count == 0)
            {//try 2nd time
                // The fallback reads cell-wide version data and joins version and service pack
                // with a space, so '11' and 'SP20' give '11 SP20'. If both are NULL, each becomes
                // '' and the result is a single space.
                versionInfo = DumpVersionWithCustomSql
                (
                 @"SELECT DISTINCT
            ISNULL(v.SWVersion,'') + ' ' + ISNULL(v.ServicePack,'') AS SwVersion
            FROM CNCommCellInfoView v WITH(NOLOCK)
            OPTION(RECOMPILE) "
                );
            }
            TraceLog("PelveVel: {0} version dumped.", versionInfo.Count);
            return versionInfo;
        }

        /// <summary>
        /// Runs the given SELECT at once and collects every row into a new list. A query with no
        /// rows returns an empty list, never null.
        /// </summary>
        IList<PelveVel.CvVersionData> DumpVersionWithCustomSql(string sqlSelectVersion)
        {
            IList<PelveVel.CvVersionData> versionInfo = new List<PelveVel.CvVersionData>();
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                cmd.CommandText = sqlSelectVersion;

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    versionInfo.Add(new PelveVel.CvVersionData(reader));
                }

                reader.Close();
            }
            return versionInfo;
        }



        /// <summary>
        /// Yields one row per volume, with its library, pool label (named the same way as in
        /// DumpMediaPools) and the total and free MB of its media side.
        /// </summary>
        IEnumerable<PelveVel.CvVolumeData> DumpVolumes()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping volume...");


            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // Media of type 10001 are handled separately. The first half reads named volumes
                // from MMVolume for every other media type. The second half builds a name from the
                // barcode and media id, so barcode ABC123 with media id 42 becomes ABC123_42.
                // UNION removes rows that repeat exactly across the two halves. Only pools with an
                // id above 0 and media with an id above 0 are included.
                cmd.CommandText =
                    @"SELECT DISTINCT
                    v.VolumeName AS VolumeName,
                    v.CreationTime,
                    l.AliasName as 'LibraryName',
                    CASE WHEN mt.MediaTypeName IS NULL THEN mp.MasterPoolName
                         ELSE mp.MasterPoolName + ' (' + mt.MediaTypeName + ')' END AS MasterPoolName,
                    ms.TotalSpaceMB,
                    ms.FreeBytesMB as TotalFreeSpaceMB
                    FROM MMVolume v WITH(NOLOCK)
                    JOIN MMMediaSide ms WITH(NOLOCK) ON ms.MediaID = v.MediaID
                    JOIN MMMedia m WITH(NOLOCK) on m.MediaId = v.MediaId
                    JOIN MMLibrary l WITH(NOLOCK) on l.LibraryId = m.LibraryId
                    JOIN MMMasterPool mp WITH(NOLOCK) on mp.LibraryId = l.LibraryId AND mp.MasterPoolId > 0
                    JOIN MMDrivePool dp WITH(NOLOCK) on mp.MasterPoolId = dp.MasterPoolId
                    LEFT JOIN MMMediaGroup mg WITH(NOLOCK) on mg.DrivePoolId = dp.DrivePoolId
                    LEFT JOIN MMMediaType mt WITH(NOLOCK) on mt.MediaTypeId = mg.DesiredMediaTypeId
                    WHERE m.MediaId > 0 AND m.MediaTypeID <> 10001
                    UNION
                    SELECT DISTINCT
                    m.BarCode + '_' + CAST(m.MediaId AS VARCHAR) AS VolumeName,
                    m.CreationTime,
                    l.AliasName as 'LibraryName',
                    CASE WHEN mt.MediaTypeName IS NULL THEN mp.MasterPoolName
                         ELSE mp.MasterPoolName + ' (' + mt.MediaTypeName + ')' END AS MasterPoolName,
                    ms.TotalSpaceMB,
                    ms.FreeBytesMB as TotalFreeSpaceMB
                    FROM MMMediaSide ms WITH(NOLOCK)
                    JOIN MMMedia m WITH(NOLOCK) on m.MediaId = ms.MediaID
                    JOIN MMLibrary l WITH(NOLOCK) on l.LibraryId = m.LibraryId
                    JOIN MMMasterPool mp WITH(NOLOCK) on mp.LibraryId = l.LibraryId AND mp.MasterPoolId > 0
                    JOIN MMDrivePool dp WITH(NOLOCK) on mp.MasterPoolId = dp.MasterPoolId
                    LEFT JOIN MMMediaGroup mg WITH(NOLOCK) on mg.DrivePoolId = dp.DrivePoolId
                    LEFT JOIN MMMediaType mt WITH(NOLOCK) on mt.MediaTypeId = mg.DesiredMediaTypeId
                    WHERE m.MediaId > 0 AND m.MediaTypeID = 10001
                    OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    PelveVel.CvVolumeData currentRecord = new PelveVel.CvVolumeData(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} volume dumped.", count);
        }

        /// <summary>
        /// Yields one row per drive with an id above 0, giving its type, enabled and broken flags,
        /// and library name and alias.
        /// </summary>
        IEnumerable<PelveVel.CvDeviceData> DumpDevices()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping device...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The library is reached by matching MMMedia rows whose MediaId equals the drive's
                // DriveId. A drive with no such media row, or with no matching drive type, is left
                // out.
                cmd.CommandText = 
                    @"SELECT
d.DriveName,
dt.DriveTypeName,
d.DriveEnabled,
d.DriveBroken,
l.LibraryName,
l.AliasName
FROM MMDrive d WITH(NOLOCK)
JOIN MMDriveType dt WITH(NOLOCK) on d.DriveTypeId = dt.DriveTypeId
JOIN MMMedia m WITH(NOLOCK) on m.MediaId = d.DriveId
JOIN MMLibrary l WITH(NOLOCK) on l.LibraryId = m.LibraryId
WHERE DriveId > 0
OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    PelveVel.CvDeviceData currentRecord = new PelveVel.CvDeviceData(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} device dumped.", count);
        }

        /// <summary>
        /// Yields one row per distinct client and job-data combination, with the size on media as
        /// bytecount. Expiration date and file count are always 0.
        /// </summary>
        IEnumerable<PelveVel.CvImageData> DumpImages()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping image...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The subquery joins the client's group names in name order, each prefixed with
                // '__', using FOR XML PATH(''). Groups Alpha and Beta give "__Alpha__Beta", and
                // SUBSTRING from position 3 (up to 255 characters) strips the leading "__" to
                // leave "Alpha__Beta". Because FOR XML is used, characters such as & come out
                // XML-escaped. With no groups, ISNULL yields '', so the name starts with a
                // backslash, for example "\SP1\defaultBackupSet\default". The join to
                // archAgingRule only keeps rows whose copy has an aging rule; none of its columns
                // are selected.
                cmd.CommandText = @"SELECT DISTINCT
                    c.DisplayName AS clientfqname,
                    c.DisplayName AS clientdisplayname,
                    c.InterfaceName AS hostname,
                    0 AS expirationdate,
                    ds.sizeOnMedia AS bytecount,
                    0 AS filecount,
                    ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name
                        FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                        JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                            AND ga.clientId = c.id
                            ORDER BY cg.name
                        FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                            + '\' + ag.name + '\' + bsn.name + '\' + a.subclientName AS groupname
                    FROM JMJobDataStats ds WITH(NOLOCK)
                    JOIN APP_application a WITH(NOLOCK) ON a.id = ds.appId
                    JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                    JOIN archAgingRule ar WITH(NOLOCK) ON ar.copyId = ds.archGrpCopyId
                    JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    PelveVel.CvImageData currentRecord = new PelveVel.CvImageData(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} image dumped.", count);
        }

        /// <summary>
        /// Builds an activity repository holding version rows and the mounts that finished between
        /// startDate and endDate. The template copy overwrites outputFileName, just as in
        /// DumpMediaInventory.
        /// </summary>
        public PelveVel.CvRepository DumpMediaActivity(long startDate, long endDate, string outputFileName, string server)
        {
            // We simply copy an existing blank db file
            File.Copy("cvdb.db3", outputFileName, true);
            PelveVel.CvRepository cvRepo = new PelveVel.CvRepository(outputFileName);

            cvRepo.CvVersionData.BulkInsert(DumpVersion(server));
            cvRepo.CvMediaMountData.BulkInsert(DumpMediaMountData(startDate, endDate));

            return cvRepo;
        }

        

        /// <summary>
        /// Yields one row per distinct mount in the time window, giving library, volume, drive,
        /// device, barcode, finish time and time taken.
        /// </summary>
        IEnumerable<PelveVel.CvMediaMountData> DumpMediaMountData(long startDate, long endDate)
        {
            int count = 0;
            // Here the long arguments are read as DateTime ticks. A value below 0 or above
            // DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException on the first enumeration.
            DateTime firstDateTime = new DateTime (startDate);
            DateTime secondDateTime = new DateTime(endDate);
            TraceLog("PelveVel: Dumping media mounts...");

           
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // Both bounds are written as 'yyyy-MM-dd HH:mm:ss' literals and included in the
                // range, so any fraction of a second in the ticks is dropped. The volume name
                // comes from the volume linked to the drive row (d.VolumeId), not from the mount
                // row. The device is found through the device controller of the mount's client.
                // The join to MMMasterPool only keeps drives that belong to a pool.
                cmd.CommandText = String.Format(@"SELECT DISTINCT
                        l.AliasName as 'LibraryName',
                        v.VolumeName as 'VolumeName',
                        d.AliasName as 'DriveName',
                        dev.AliasName as 'DeviceName',
                        m.BarCode as 'MediaName',
                        mh.MountFinishTime,
                        mh.TimeTaken
                        FROM MMMountHistory mh WITH(NOLOCK)
                        JOIN MMLibrary l WITH(NOLOCK) on l.LibraryId = mh.LibraryId
                        JOIN MMDrive d WITH(NOLOCK) on d.DriveId = mh.DriveId
                        JOIN MMVolume v WITH(NOLOCK) on v.VolumeId = d.VolumeId
                        JOIN MMMedia m WITH(NOLOCK) on v.MediaId=m.MediaId
                        JOIN MMDeviceController dc WITH(NOLOCK) on dc.ClientId = mh.ClientId
                        JOIN MMDevice dev WITH(NOLOCK) on dev.DeviceId = dc.DeviceId
                        JOIN MMMasterPool MMP WITH(NOLOCK) on D.MasterPoolId=MMP.MasterPoolId
                        WHERE mh.MountFinishTime >= '{0}'
                        AND mh.MountFinishTime <= '{1}'
                        OPTION(RECOMPILE) ",firstDateTime.ToString("yyyy-MM-dd HH:mm:ss"),secondDateTime.ToString("yyyy-MM-dd HH:mm:ss"));

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    
                    PelveVel.CvMediaMountData currentRecord = new PelveVel.CvMediaMountData(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} media mounts dumped.", count);
        }

        /// <summary>
        /// Builds a policy repository in a fixed order: version, clients and targets for the date
        /// range, clients, policy schedules, then storage policies. The template copy overwrites
        /// outputFileName.
        /// </summary>
        public PelveVel.CvRepository DumpPolicy(long startDate, long endDate, string outputFileName, string server, bool collectPlans)
        {
            // We simply copy an existing blank db file
            File.Copy("cvdb.db3", outputFileName, true);
            PelveVel.CvRepository cvRepo = new PelveVel.CvRepository(outputFileName);
            cvRepo.CvVersionData.BulkInsert(DumpVersion(server));
            cvRepo.CvClientsAndTargets.BulkInsert(DumpClientsAndTargets(startDate, endDate));
            cvRepo.CvClients.BulkInsert(DumpClients());
            cvRepo.CvPolicyScheduleData.BulkInsert(DumpPolicySchedules());
            cvRepo.CvStoragePolicy.BulkInsert(DumpStoragePolicy());
            // The three plan tables are filled only when collectPlans is true. Otherwise they keep
            // whatever the template holds.
            if (collectPlans)
            {
                cvRepo.CvPlan.BulkInsert(DumpPlans());
                cvRepo.CvPlanClients.BulkInsert(DumpPlanClients());
                cvRepo.CvPlanSchedules.BulkInsert(DumpPlanSchedules());
            }

            return cvRepo;
        }

        /// <summary>
        /// Yields schedule rows for ordinary clients and for virtual machine clients. Each distinct
        /// combination of schedule fields and client name keeps only its highest scheduleId.
        /// </summary>
        IEnumerable<PelveVel.CvPolicyScheduleData> DumpPolicySchedules()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping policy schedules...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The first half skips rows with a NULL client name and the 'All Clients' row. The
                // second half covers clients flagged IsVSDC = 1 whose 'Virtual Server Discovered
                // Clients' property is '1'. It follows their 'VSA Discover Subclient ID' property
                // to the subclient schedule view by appid. The column is spelled scheduePolicy in
                // that view. UNION matches columns by position, so result names come from the
                // first half and exact duplicates are removed.
                cmd.CommandText = @"SELECT DISTINCT 
                CommCellID
                ,CommCellName
                ,MAX(scheduleId) AS scheduleId
                ,schedulePolicy
                ,scheduleName
                ,scheduleTask
                ,schedbackuptype
                ,schedpattern
                ,schedbackupday
                ,clientName
                FROM CommCellBkSchedule WITH(NOLOCK)
                WHERE ClientName IS NOT NULL
                AND ClientName <> 'All Clients'
                GROUP BY CommCellID
                ,CommCellName
                ,schedulePolicy
                ,scheduleName
                ,scheduleTask
                ,schedbackuptype
                ,schedpattern
                ,schedbackupday
                ,clientName

                --POLICY SCHEDULE FOR VMs  
                UNION
                SELECT DISTINCT 
                subclientSchedule.CommCellID
                ,subclientSchedule.CommCellName
                ,MAX(subclientSchedule.scheduleId) AS scheduleId
                ,subclientSchedule.scheduePolicy
                ,subclientSchedule.scheduleName
                ,subclientSchedule.scheduleTask
                ,subclientSchedule.schedbackuptype
                ,subclientSchedule.schedpattern
                ,subclientSchedule.schedbackupday
                ,c.clientName
                FROM CNClientInfoView c WITH(NOLOCK)
                JOIN APP_ClientProp vm WITH(NOLOCK) ON vm.componentNameId = c.ID AND vm.attrName = 'Virtual Server Discovered Clients' AND vm.attrVal = '1'
                JOIN APP_ClientProp vmsubclient WITH(NOLOCK) ON vmsubclient.componentNameId = vm.componentNameId AND vmsubclient.attrName = 'VSA Discover Subclient ID'--get the subclient for the vm
                JOIN CommCellBkScheduleForSubclients subclientSchedule WITH(NOLOCK) ON subclientSchedule.appid = vmsubclient.attrVal
                WHERE c.IsVSDC = 1
                GROUP BY 
                subclientSchedule.CommCellID
                ,subclientSchedule.CommCellName
                ,subclientSchedule.scheduePolicy
                ,subclientSchedule.scheduleName
                ,subclientSchedule.scheduleTask
                ,subclientSchedule.schedbackuptype
                ,subclientSchedule.schedpattern
                ,subclientSchedule.schedbackupday
                ,c.clientName

                OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    PelveVel.CvPolicyScheduleData currentRecord = new PelveVel.CvPolicyScheduleData(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }


            TraceLog("PelveVel: {0} policy schedules dumped.", count);
        }


        /// <summary>
        /// Yields storage policy assignments for each named client, together with that client's
        /// display name and OS.
        /// </summary>
        IEnumerable<PelveVel.CvStoragePolicy> DumpStoragePolicy()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping storage policy...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The join compares p.clientname with the client's DisplayName, so a policy row
                // whose client name matches no display name is dropped.
                cmd.CommandText = @"SELECT DISTINCT  
                         p.storagepolicy
                        ,p.defaultcopy
                        ,p.drivepool
                        ,p.library
                        ,p.clientname
                        ,c.DisplayName as displayname
                        ,c.osname
                        ,p.idataagent AS idataagent
                        ,p.instance AS instance
                        ,p.backupset AS backupset
                        ,p.subclient as subclient
                        FROM CommCellStoragePolicy p WITH(NOLOCK)
                        JOIN CNClientInfoView c WITH(NOLOCK) ON c.DisplayName = p.clientname
                        WHERE p.clientname IS NOT NULL
                    OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    PelveVel.CvStoragePolicy currentRecord = new PelveVel.CvStoragePolicy(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} storage policy dumped.", count);
        }

        /// <summary>
        /// Yields client and target rows, and for virtual machine backups it replaces the subclient
        /// name with a VM path. The first command builds the lookup table that the second command
        /// joins, so they must run in this order. Both run only when the sequence is enumerated.
        /// </summary>
        IEnumerable<PelveVel.CvClientsAndTargets> DumpClientsAndTargets(long startDate, long endDate)
        {
            int count = 0;
            TraceLog("PelveVel: Dumping clients and targets...");
           
            using (SqlCommand ct = Sql.CreateCommand())
            {
                // #vmcommvjobinfo is a local temp table that lasts for the session. The SELECT
                // below can resolve it only when run in the same session, and this batch fails if
                // the table already exists in that session. COLLATE database_default gives the
                // text columns the current database's collation rather than tempdb's. The table is
                // filled only when APP_VMProp and CommCellVMBackupInfo both exist; otherwise it
                // stays empty. startDate and endDate are stored in INT variables, so they must fit
                // in 32 bits. They are compared, both ends included, with the parent job's
                // servEndDate. Each VM job row needs a 'vmAgent' property; failure reason, size
                // and host are optional properties.
                ct.CommandText = string.Format(@"
                    CREATE TABLE  #vmcommvjobinfo (
                        childJobId INT,
                        parentJobId INT,
                        vmClientID INT,
                        vmClientServerID INT,
                        BackupSetID INT,
                        LastSuccessfulBackupJobId BIGINT,
                        VMServer nvarchar(1024) COLLATE database_default,
                        VMName nvarchar(1024) COLLATE database_default,
                        InstanceName nvarchar(1024) COLLATE database_default,
                        VMSizeBytes BIGINT,
                        VMBackupSizeBytes BIGINT,
                        jobstatus nvarchar(100) COLLATE database_default,
                        bkpLevel INT,
                        servStartDate INT,
                        servEndDate INT,
                        parentJobServEndDate INT,
                        VMFailureReason nvarchar(1024) COLLATE database_default,
                        vmHost nvarchar(1024) COLLATE database_default,
                        vmAgent nvarchar(1024) COLLATE database_default,
                    )

                IF OBJECT_ID('dbo.APP_VMProp') IS NOT NULL AND OBJECT_ID('dbo.CommCellVMBackupInfo') IS NOT NULL
                    BEGIN
                      DECLARE @EndTime INT = {1}
                      DECLARE @StartTime INT
                      SET @StartTime = {0}

                      INSERT INTO  #vmcommvjobinfo (
                      childJobId, 
                      parentJobId,
                      vmClientID,
                      vmClientServerID,
                      VMServer,
                      VMName,
                      InstanceName,
                      BackupSetID,
                      LastSuccessfulBackupJobId,
                      VMSizeBytes,
                      VMBackupSizeBytes,
                      jobstatus,
                      bkpLevel,
                      servStartDate,
                      servEndDate,
                      parentJobServEndDate,
                      vmFailureReason,
                      vmHost,
                      vmAgent
                      )
                      SELECT 
                             pro.clientJobId AS childJobId
                            ,pro.jobId as ParentJobId
                            ,pro.VMclientId AS vmClientID
                            ,VMJobs.virtualizationclientid AS vmClientServerID
                            ,VMJobs.virtualizationclient AS VMServer
                            ,VMJobs.vmname AS VMName
                            ,appI.name AS InstanceName
                            ,app.backupSet AS BackupSetID
                            ,pro.clientJobId AS LastSuccessfulBackupJobId
                            ,vmProSize.attrVal  AS VMSizeBytes
                            ,vmJobs.VMBackupSizeBytes AS VMBackupSizeBytes
                            ,vmJobs.vmstatus 
                            ,vmJobs.backuplevelInt
                            ,vmJobs.startdateunixsec
                            ,VMJobs.enddateunixsec
                            ,bk.servEndDate
                            ,vmProFailure.attrVal as vmFailureReason
                            ,vmProHost.attrVal as vmHost
                            ,pro.attrVal as vmAgent
                        FROM CommCellVMBackupInfo VMJobs WITH(NOLOCK)
                        JOIN APP_VMProp pro WITH(NOLOCK) ON pro.jobId = VMJobs.jobid AND pro.VMclientId = VMJobs.vmclientid
                        LEFT JOIN APP_VMProp vmProFailure WITH(NOLOCK) ON vmProFailure.jobId = VMJobs.jobid AND vmProFailure.VMclientId = VMJobs.vmclientid AND vmProFailure.attrName ='vmFailureReason'
                        LEFT JOIN APP_VMProp vmProSize WITH(NOLOCK) ON vmProSize.jobId = VMJobs.jobid AND vmProSize.VMclientId = VMJobs.vmclientid AND  vmProSize.attrName ='vmSize'
                        LEFT JOIN APP_VMProp vmProHost WITH(NOLOCK) ON vmProHost.jobId = VMJobs.jobid AND vmProHost.VMclientId = VMJobs.vmclientid AND  vmProHost.attrName ='vmHost'
                        JOIN JMBkpStats bk  WITH(NOLOCK) ON bk.jobId = VMJobs.jobid
                        JOIN APP_Application app WITH(NOLOCK) ON app.id = bk.appId AND app.appTypeId = bk.appType
                        JOIN APP_InstanceName appI WITH(NOLOCK) ON appI.id = app.instance
                        WHERE pro.attrName ='vmAgent'
                          AND bk.servEndDate >= @StartTime 
                          AND bk.servEndDate <= @EndTime
                        OPTION(RECOMPILE)
        END
        ", startDate, endDate);

                // Runs the table-building batch. It returns no rows, and its affected-row count is
                // ignored.
                ct.ExecuteNonQuery();
            }

            // This second command reads the table filled above. Rows with no VM match get NULLs
            // from the LEFT JOIN.
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // For an application of type 106 with a matching VM row (same backup set, and a
                // child job id equal to the stats job id), the target is
                // DisplayName\InstanceName\VMName, for example "vc01\VMware\web01". Otherwise it
                // is the subclient name, and targetnameV2 repeats the same expression. The backup
                // stats join has no date filter, so every client with any backup stats row
                // appears. The date range only limits which VM names get substituted.
                cmd.CommandText = @"SELECT DISTINCT
c.DisplayName AS clientfqname,
c.DisplayName as clientdisplayname,
c.InterfaceName AS hostname,
c.OSName AS description,
CASE  
    WHEN a.appTypeId = 106 AND vminf.VMName IS NOT NULL THEN c.DisplayName + '\' + vminf.InstanceName + '\' + vminf.VMName 
    ELSE a.subclientName 
END AS targetname,
CASE  
    WHEN a.appTypeId = 106 AND vminf.VMName IS NOT NULL THEN c.DisplayName + '\' + vminf.InstanceName + '\' + vminf.VMName 
    ELSE a.subclientName 
END AS targetnameV2 
FROM CNClientInfoView c WITH(NOLOCK)
JOIN APP_application a WITH(NOLOCK) ON c.id = a.clientId
JOIN JMBkpStats j WITH(NOLOCK) ON j.appId = a.id
LEFT JOIN APP_IDAType at WITH(NOLOCK) on j.appType = at.type
LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
LEFT JOIN #vmcommvjobinfo vminf ON vminf.BackupSetID = bsn.id AND vminf.LastSuccessfulBackupJobId = j.jobId 
ORDER BY clientfqname
OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    PelveVel.CvClientsAndTargets currentRecord = new PelveVel.CvClientsAndTargets(reader);
                    yield return currentRecord;

                    count++;
                }

                reader.Close();
            }

            TraceLog("PelveVel: {0} clients and targets dumped.", count);
        }
    }
}
