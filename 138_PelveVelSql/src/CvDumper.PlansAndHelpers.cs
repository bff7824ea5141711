/*
 * Reads plan data from the database as lazily enumerated row objects, and builds media-related SQL
 * fragments for other queries. DumpPlans, DumpPlanClients and DumpPlanSchedules share one shape:
 * each creates a command from the shared Sql member, traces the query and runs it. Each then
 * yields one CvPlan, CvPlanClients or CvPlanSchedules per row, built from the reader, and traces a
 * count at the end. Because they are iterators, nothing runs until a caller enumerates them, and
 * the reader stays open while the caller consumes rows. TraceLog sends every message through the
 * shared PelveVelSqlTrace source, and ApplyPelvevelMediaPlaceholders expands tokens in a caller's
 * SQL template.
 */
using PelveVel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Selrifen.ManagedAPI;

namespace PelveVelSql {
	public partial class CvDumper {
		
		/// <summary>
		/// Produces one row per plan with its storage policy. The LEFT JOINs keep plans that lack a
		/// 'Storage policy' property, giving them a NULL policy id, name and description, and a
		/// plan with several such property rows appears once per row. As this is an iterator, the
		/// command is created and executed on the first MoveNext call, not when the method is
		/// called.
		/// </summary>
		private IEnumerable<CvPlan> DumpPlans() {
			int count = 0;
			TraceLog("PelveVel: Dumping Plans...");
			using (SqlCommand cmd = Sql.CreateCommand()) {
				#region SQL
				// WITH(NOLOCK) reads without shared locks, so rows from uncommitted transactions
				// can appear; OPTION(RECOMPILE) makes SQL Server compile a fresh plan on every
				// run.
				cmd.CommandText = @"SELECT  
              P.id AS planid,
              P.name AS planname,
              CAST(PSP.attrVal AS INT) AS storagepolicyid,
              AG.name AS storagepolicyname,
              AG.description AS storagepolicydescription
              FROM  dbo.App_Plan P WITH(NOLOCK)
              LEFT JOIN APP_PlanProp PSP WITH (NOLOCK) ON PSP.componentNameId = P.id AND PSP.attrName = 'Storage policy'
              LEFT JOIN  archGroup AG WITH(NOLOCK) ON AG.id=PSP.attrVal
             OPTION(RECOMPILE) ";

				#endregion SQL
				// The whole query text is traced, so each run's log shows the exact SQL sent.
				TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
				// The reader is closed explicitly after the loop. If the caller stops early or
				// CvPlan throws, disposal of the reader and the command is left to the using
				// blocks and the iterator's own dispose.
				using (SqlDataReader reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						// count is incremented only when the caller asks for the next row, yet
						// after a full enumeration it equals the number of rows read; e.g. three
						// rows give count 3.
						yield return new CvPlan(reader);
						count++;
					}
					reader.Close();
				}
			}
			// Reached only when the caller enumerates to the end; a caller that stops early never
			// logs this line.
			TraceLog("PelveVel: {0} plans dumped.", count);
		}

		/// <summary>
		/// Lists every plan with each entity associated to it at subclient, backup-set or instance
		/// level. The outer LEFT JOIN keeps plans with no associations, and the ISNULL wrappers
		/// turn their missing columns into empty strings, so such a plan yields one row with blank
		/// association fields.
		/// </summary>
		private IEnumerable<CvPlanClients> DumpPlanClients() {
			int count = 0;
			TraceLog("PelveVel: Dumping PlanClients...");
			using (SqlCommand cmd = Sql.CreateCommand()) {
                #region SQL
                // In the inner UNION the column names come from the first branch, so in backup-set
                // and instance rows the subclientname column carries the backup-set or instance
                // name, and UNION rather than UNION ALL removes rows repeated across branches. A
                // subclient-level name reads like "backupset (display > subclient)"; under default
                // null concatenation a NULL backup-set name makes it NULL, shown as ''. Rows group
                // by plan name, then level text: 'BackupSet', 'Instance', 'SubClient'.
                cmd.CommandText = @"
            SELECT
            P.id AS planid,
            P.name AS planname,
            ISNULL(X.AssociationName,'') AS associationname,
            ISNULL(X.AssociationLevel,'') AS associationlevel,
            ISNULL(X.ClientName,'') AS clientname,
            ISNULL(X.DisplayName, '') as displayName,
            ISNULL(X.SubclientName, '') AS subclientname
            FROM APP_PLAN P  WITH(NOLOCK)

            LEFT JOIN (

            SELECT  
            P.id AS PlanId,
            P.name AS PlanName,
            C.ClientName,
            C.DisplayName,
            I.name AS InstanceName,
            A.subclientName AS SubClientName,
            BSN.name + ' (' + C.DisplayName + ' > ' + A.subclientName + ')' AS AssociationName,
            'SubClient' AS AssociationLevel,
            C.IsVirtualClient
            FROM APP_Application A WITH(NOLOCK)
            JOIN CNSubclientView SB ON A.id = SB.ID and SB.LogDeleted = 0
            LEFT JOIN APP_InstanceName I WITH(NOLOCK) ON I.id = A.instance
            JOIN CNClientInfoView C WITH(NOLOCK) ON C.id = A.clientId
            JOIN APP_SubClientProp SCP WITH(NOLOCK) ON SCP.componentNameId = A.id
            AND SCP.attrName IN ('Associated Plan','Default % Plan')
            AND SCP.modified = 0
            LEFT JOIN APP_BackupSetName BSN WITH(NOLOCK) ON BSN.id = A.backupSet
            JOIN dbo.App_Plan P WITH(NOLOCK) ON SCP.attrVal = CAST(p.id AS NVARCHAR(32))

            UNION

            SELECT
            P.id AS PlanId,
            P.name AS PlanName,
            C.ClientName,
            C.displayName,
            C.displayName AS ClientDisplayName,
            BSN.name AS SubClientName,
            BSN.name + '(' + C.DisplayName + ')'  AS AssociationName,
            'BackupSet' AS AssociationLevel,
            C.IsVirtualClient

            FROM APP_Application A WITH(NOLOCK)
            JOIN CNSubclientView SB ON A.id = SB.ID and SB.LogDeleted = 0
            JOIN APP_BackupSetName BSN WITH(NOLOCK) ON BSN.id = A.backupSet
            JOIN CNClientInfoView C WITH(NOLOCK) ON  C.ID = A.clientId
            JOIN APP_BackupSetProp BKSETProp WITH(NOLOCK) ON BKSETProp.componentNameId = BSN.id
            JOIN App_Plan P WITH(NOLOCK) ON P.id = BKSETProp.attrVal
            WHERE
             BKSETProp.attrName IN ('Associated Plan','Default % Plan')
            AND BKSETProp.modified = 0

            UNION

            SELECT
            P.id AS PlanId,
            P.name AS PlanName,
            C.ClientName,
            C.DisplayName,
            C.displayName AS ClientDisplayName,
            I.name AS SubClientName,
            I.name + '(' + C.DisplayName + ')'  AS AssociationName,
            'Instance' AS AssociationLevel,
            C.IsVirtualClient
            FROM APP_Application A WITH(NOLOCK)
            JOIN APP_InstanceName I WITH(NOLOCK) ON I.id = A.instance
            JOIN APP_InstanceProp IPROP WITH(NOLOCK) ON IPROP.componentNameId = I.id
            AND IPROP.attrName IN ('Associated Plan','Default % Plan')
            AND IPROP.modified = 0
            JOIN App_Plan P WITH(NOLOCK) ON P.id = IPROP.attrVal
            JOIN CNClientInfoView C WITH(NOLOCK) ON  C.ID = A.clientId

            UNION

            SELECT
            P.id AS PlanId,
            P.name AS PlanName,
            C.ClientName,
            C.DisplayName,
            C.displayName AS ClientDisplayName,
            I.name AS SubClientName,
            I.name + '(' + C.DisplayName + ')'  AS AssociationName,
            'Instance' AS AssociationLevel,
            C.IsVirtualClient
            FROM APP_Application A WITH(NOLOCK)
            JOIN APP_InstanceName I WITH(NOLOCK) ON I.id = A.instance
            JOIN APP_InstanceProp IPROP WITH(NOLOCK) ON IPROP.componentNameId = I.id
            AND IPROP.attrName IN ('Associated Plan','Default % Plan')
            AND IPROP.modified = 0
            JOIN App_Plan P WITH(NOLOCK) ON P.id = IPROP.attrVal
            JOIN CNClientInfoView C WITH(NOLOCK) ON  C.ID = A.clientId
            ) AS X

            ON x.PlanId = P.id
            ORDER BY P.name, X.AssociationLevel
            OPTION(RECOMPILE) ";

                #endregion SQL
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
				using (SqlDataReader reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						// Same lazy one-object-per-row pattern as DumpPlans, with the count traced
						// only after a full enumeration.
						yield return new CvPlanClients(reader);
						count++;
					}
					reader.Close();
				}
			}
			TraceLog("PelveVel: {0} plan clients dumped.", count);
		}

		/// <summary>
		/// Returns one row per schedule subtask of each plan's 'Schedule policy' or 'Log schedule
		/// policy' property. The inner joins drop plans without such properties or whose property
		/// value matches no TM_SubTask taskId. The LEFT JOIN keeps subtasks that lack a summary
		/// row, with NULL schedule columns.
		/// </summary>
		private IEnumerable<CvPlanSchedules> DumpPlanSchedules() {
			int count = 0;
			TraceLog("PelveVel: Dumping PlanSchedules...");
			using (SqlCommand cmd = Sql.CreateCommand()) {
                #region SQL
                // taskId is cast to text so it can be compared with the attrVal string column;
                // DISTINCT collapses identical rows that the joins can repeat.
                cmd.CommandText = @"
            SELECT DISTINCT
            p.id AS planid,
            p.name AS planname,
            pp.attrName,
            pp.attrVal,
            st.taskId,
            st.subTaskId,
            st.subTaskName,
            sc.schedulePolicy,
            sc.scheduleName,
            sc.scheduleTask,
            sc.schedbackuptype,
            sc.schedpattern,
            sc.schedinterval,
            sc.schedbackupday,
            sc.schedbackupTime
            FROM App_Plan p WITH (NOLOCK)
            JOIN App_PlanProp pp WITH (NOLOCK) ON pp.componentNameId = p.id
            JOIN TM_SubTask ST WITH (NOLOCK) ON CAST(ST.taskId AS VARCHAR) = pp.attrVal
            LEFT JOIN CommCellBkScheduleSummary sc WITH (NOLOCK) ON sc.scheduleId = st.subTaskId
            WHERE pp.attrName IN ( 'Schedule policy', 'Log schedule policy')
            OPTION(RECOMPILE) ";
                #endregion SQL
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
				using (SqlDataReader reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						yield return new CvPlanSchedules(reader);
						count++;
					}
					reader.Close();
				}
			}
			TraceLog("PelveVel: {0} plan schedules dumped.", count);
		}


        #region Helpers
        /// <summary>
		/// Writes the formatted text to the trace listeners in the System.Diagnostics.Trace.Listeners collection.
		/// </summary>
		/// <param name="message">A message to write.</param>
		static void TraceLog(string message) {
            // Each entry is the local time in the current culture's default format, then ": ", the
            // message and Environment.NewLine. It is passed to TraceInformation, so it reaches
            // every listener on the shared source, and the trailing newline comes on top of
            // whatever line ending the listener writes.
            PelveVelSqlTrace.TraceSource.TraceInformation(String.Format("{1}: {2}{0}", Environment.NewLine, DateTime.Now, message));
		}

		/// <summary>
		/// Writes the formatted text to the trace listeners in the System.Diagnostics.Trace.Listeners collection.
		/// </summary>
		/// <param name="message">A message to format and write.</param>
		/// <param name="values">An System.Object array containing zero or more objects to format.</param>
		static void TraceLog(string message, params object[] values) {
			// message is the format string and values fill its placeholders, so literal braces in
			// a message must be doubled or String.Format throws FormatException. Text such as SQL
			// should be passed as a value, as the dump methods do. The formatted result then goes
			// to the single-argument overload, which uses it as an argument, not as a format.
			TraceLog(String.Format(message, values));
		}

	/// <summary>
	/// Expands [CV_DEVICENAMES_EXPR], [CV_VOLUMENAMES_EXPR] and [CV_LIBRARYNAMES_EXPR] in a
	/// caller's SQL into correlated subqueries listing a job's drives, volumes and libraries, then
	/// resolves the job-id and archive-group tokens those subqueries contain. useHistoryDb picks
	/// the variants that read JMJobResourceHistory first, and isCopyUnionContext picks the job-id
	/// expression. The template must expose alias j wherever a job-id token lands, dsCopy too in
	/// copy-union context, and ag and a wherever a library list is placed.
	/// </summary>
	private static string ApplyPelvevelMediaPlaceholders(
    string sql,
    bool useHistoryDb,
    bool isCopyUnionContext) {

    // Prefers the drives recorded in JMJobResourceHistory and falls back to MMMountHistory: NULLIF
    // turns an empty list into NULL, so ISNULL takes the second list. Each list comes from FOR XML
    // PATH(''), which joins ", name" per distinct row and XML-escapes characters such as &, and
    // STUFF(...,1,2,'') drops the leading separator; e.g. drives D1 and D2 give ", D1, D2", then
    // "D1, D2". A resource row with no matching drive adds an empty name through ISNULL.
    const string driveNamesHistory =
      "ISNULL(\r\n" +
      "                  NULLIF(\r\n" +
      "                    STUFF((\r\n" +
      "                      SELECT DISTINCT ', ' + ISNULL(d.DriveName,'')\r\n" +
      "                      FROM JMJobResourceHistory r WITH(NOLOCK)\r\n" +
      "                      LEFT JOIN MMDrive d WITH(NOLOCK) ON d.DriveId = r.DriveId\r\n" +
      "                      WHERE r.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                      FOR XML PATH('')), 1, 2, ''), \r\n" +
      "                  ''), \r\n" +
      "                  STUFF((\r\n" +
      "                    SELECT DISTINCT ', ' + ISNULL(d.DriveName,'')\r\n" +
      "                    FROM MMMountHistory mh WITH(NOLOCK)\r\n" +
      "                    LEFT JOIN MMDrive d WITH(NOLOCK) ON d.DriveId = mh.DriveId\r\n" +
      "                    WHERE mh.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                    FOR XML PATH('')), 1, 2, '')\r\n" +
      "                )";

    // Reads MMMountHistory only. With no ISNULL on the name, a NULL drive name makes its ", " +
    // name NULL and FOR XML PATH emits nothing for it, while no matching rows at all give NULL.
    const string driveNamesHistoryMmOnly =
      "STUFF((\r\n" +
      "                  SELECT DISTINCT ', ' + d.DriveName\r\n" +
      "                  FROM MMMountHistory mh WITH(NOLOCK)\r\n" +
      "                  LEFT JOIN MMDrive d WITH(NOLOCK)\r\n" +
      "                    ON d.DriveId = mh.DriveId\r\n" +
      "                  WHERE mh.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                  FOR XML PATH('')\r\n" +
      "                ), 1, 2, '') ";

    // Same resource-then-mount fallback as the drive list, but each entry is the trimmed barcode,
    // an underscore and the media id; e.g. barcode " A001 " with MediaId 42 gives "A001_42". Under
    // default null concatenation, an entry with NULL BarCode or MediaId is left out.
    const string volumeNamesHistory =
      "ISNULL(\r\n" +
      "                  NULLIF(\r\n" +
      "                    STUFF((\r\n" +
      "                      SELECT DISTINCT ', ' + LTRIM(RTRIM(m.BarCode)) + '_' + CAST(m.MediaId AS VARCHAR(20))\r\n" +
      "                      FROM JMJobResourceHistory r WITH(NOLOCK)\r\n" +
      "                      LEFT JOIN MMMedia m WITH(NOLOCK) ON m.MediaId = r.MediaId\r\n" +
      "                      WHERE r.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                      FOR XML PATH('')), 1, 2, ''), \r\n" +
      "                  ''), \r\n" +
      "                  STUFF((\r\n" +
      "                    SELECT DISTINCT ', ' + LTRIM(RTRIM(m.BarCode)) + '_' + CAST(m.MediaId AS VARCHAR(20))\r\n" +
      "                    FROM MMMountHistory mh WITH(NOLOCK)\r\n" +
      "                    LEFT JOIN MMMedia m WITH(NOLOCK) ON m.MediaId = mh.MediaID\r\n" +
      "                    WHERE mh.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                    FOR XML PATH('')), 1, 2, '')\r\n" +
      "                ) ";

    // Mount-history-only form of the volume list, with no fallback.
    const string volumeNamesHistoryMmOnly =
      "STUFF((\r\n" +
      "                  SELECT DISTINCT ', ' + LTRIM(RTRIM(m.BarCode)) + '_' + CAST(m.MediaId AS VARCHAR(20))\r\n" +
      "                  FROM MMMountHistory mh WITH(NOLOCK)\r\n" +
      "                  LEFT JOIN MMMedia m WITH(NOLOCK)\r\n" +
      "                    ON m.MediaId = mh.MediaID\r\n" +
      "                  WHERE mh.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                  FOR XML PATH('')\r\n" +
      "                ), 1, 2, '') ";

    // A chain of ISNULL(NULLIF(list,''), next): each step is used only when the previous one
    // yields NULL or an empty string. The last step can still yield NULL when no primary copy of
    // the archive group leads to a library. That step is keyed on [CV_ARCHGROUP_ID] rather than
    // the job id, and it takes a copy whose sourceCopyId is NULL or 0 as the primary copy.
    const string libraryNamesHistory =
      "ISNULL(\r\n" +
      "                      NULLIF(\r\n" +
      "                        STUFF((\r\n" +
      "                          -- (1) Execution: JMJobResourceHistory -> MasterPool -> Library\r\n" +
      "                          SELECT DISTINCT ', ' + l_exec.AliasName\r\n" +
      "                          FROM dbo.JMJobResourceHistory r WITH(NOLOCK)\r\n" +
      "                          LEFT JOIN dbo.MMMasterPool mp_exec WITH(NOLOCK)\r\n" +
      "                            ON mp_exec.MasterPoolId = r.MasterPoolId\r\n" +
      "                          LEFT JOIN dbo.MMLibrary l_exec WITH(NOLOCK)\r\n" +
      "                            ON l_exec.LibraryId = mp_exec.LibraryId\r\n" +
      "                          WHERE r.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                          FOR XML PATH('')\r\n" +
      "                        ), 1, 2, ''),\r\n" +
      "                      ''),\r\n" +
      "                      ISNULL(\r\n" +
      "                        NULLIF(\r\n" +
      "                          STUFF((\r\n" +
      "                            -- (2) Execution fallback: MountHistory -> Library\r\n" +
      "                            SELECT DISTINCT ', ' + l_mh.AliasName\r\n" +
      "                            FROM dbo.MMMountHistory mh WITH(NOLOCK)\r\n" +
      "                            LEFT JOIN dbo.MMLibrary l_mh WITH(NOLOCK)\r\n" +
      "                              ON l_mh.LibraryId = mh.LibraryId\r\n" +
      "                            WHERE mh.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                            FOR XML PATH('')\r\n" +
      "                          ), 1, 2, ''),\r\n" +
      "                        ''),\r\n" +
      "                        NULLIF(\r\n" +
      "                          STUFF((\r\n" +
      "                            -- (3) Config fallback: Storage Policy Primary Copy -> DataPath -> DrivePool -> MasterPool -> Library\r\n" +
      "                            -- When no execution-level media/library information is available, library is resolved from the Storage \r\n" +
      "                            -- Policy default configuration to match Pelvevel UI behavior for primary copies.\r\n" +
      "                            SELECT DISTINCT ', ' + l_cfg.AliasName\r\n" +
      "                            FROM dbo.archGroupCopy agc WITH(NOLOCK)\r\n" +
      "                            JOIN dbo.MMDataPath dp WITH(NOLOCK)\r\n" +
      "                              ON dp.CopyId = agc.id\r\n" +
      "                            JOIN dbo.MMDrivePool dpl WITH(NOLOCK)\r\n" +
      "                              ON dpl.DrivePoolId = dp.DrivePoolId\r\n" +
      "                            JOIN dbo.MMMasterPool mp_cfg WITH(NOLOCK)\r\n" +
      "                              ON mp_cfg.MasterPoolId = dpl.MasterPoolId\r\n" +
      "                            JOIN dbo.MMLibrary l_cfg WITH(NOLOCK)\r\n" +
      "                              ON l_cfg.LibraryId = mp_cfg.LibraryId\r\n" +
      "                            WHERE agc.archGroupId = [CV_ARCHGROUP_ID]\r\n" +
      "                              AND (agc.sourceCopyId IS NULL OR agc.sourceCopyId = 0) \r\n" +
      "                            FOR XML PATH('')\r\n" +
      "                          ), 1, 2, ''),\r\n" +
      "                        '')\r\n" +
      "                      )\r\n" +
      "                    ) ";

    // Used when useHistoryDb is false: skips JMJobResourceHistory and goes straight from mount
    // history to the storage-policy configuration, trimming alias names in both steps.
    const string libraryNamesHistoryMmOnly =
      "ISNULL(\r\n" +
      "                  NULLIF(\r\n" +
      "                    STUFF((\r\n" +
      "                      SELECT DISTINCT ', ' + LTRIM(RTRIM(l_mh.AliasName))\r\n" +
      "                      FROM dbo.MMMountHistory mh WITH(NOLOCK)\r\n" +
      "                      LEFT JOIN dbo.MMLibrary l_mh WITH(NOLOCK)\r\n" +
      "                        ON l_mh.LibraryId = mh.LibraryId\r\n" +
      "                      WHERE mh.JobId = [CV_EFFECTIVE_JOBID]\r\n" +
      "                      FOR XML PATH('')\r\n" +
      "                    ), 1, 2, ''),\r\n" +
      "                  ''),\r\n" +
      "                  NULLIF(\r\n" +
      "                    STUFF((\r\n" +
      "                      SELECT DISTINCT ', ' + LTRIM(RTRIM(l_cfg.AliasName))\r\n" +
      "                      FROM dbo.archGroupCopy agc WITH(NOLOCK)\r\n" +
      "                      JOIN dbo.MMDataPath dp WITH(NOLOCK)\r\n" +
      "                        ON dp.CopyId = agc.id\r\n" +
      "                      JOIN dbo.MMDrivePool dpl WITH(NOLOCK)\r\n" +
      "                        ON dpl.DrivePoolId = dp.DrivePoolId\r\n" +
      "                      JOIN dbo.MMMasterPool mp_cfg WITH(NOLOCK)\r\n" +
      "                        ON mp_cfg.MasterPoolId = dpl.MasterPoolId\r\n" +
      "                      JOIN dbo.MMLibrary l_cfg WITH(NOLOCK)\r\n" +
      "                        ON l_cfg.LibraryId = mp_cfg.LibraryId\r\n" +
      "                      WHERE agc.archGroupId = [CV_ARCHGROUP_ID]\r\n" +
      "                        AND (agc.sourceCopyId IS NULL OR agc.sourceCopyId = 0)\r\n" +
      "                      FOR XML PATH('')\r\n" +
      "                    ), 1, 2, ''),\r\n" +
      "                  '')\r\n" +
      "                ) ";

    // In copy-union context the auxiliary copy job wins when it is set. An auxCopyJobId of 0
    // becomes NULL through NULLIF, as does a NULL one, so COALESCE falls back to j.jobId, while a
    // value of 57 is used as is.
    const string effectiveJobIdCopyUnion = "COALESCE(NULLIF(dsCopy.auxCopyJobId, 0), j.jobId)";
    const string effectiveJobIdDefault   = "j.jobId";
    // ag.id is used when it is not NULL, otherwise a.dataArchGrpId.
    const string archgroupIdSql          = "COALESCE(ag.id, a.dataArchGrpId)";

    string effectiveJobIdExpr = isCopyUnionContext ? effectiveJobIdCopyUnion : effectiveJobIdDefault;

    // One flag switches all three lists together, so the drive, volume and library columns always
    // come from the same variant.
    string driveNamesExpr =
      useHistoryDb ?
          driveNamesHistory
      :
          driveNamesHistoryMmOnly;

    string volumeNamesExpr =
      useHistoryDb ?
          volumeNamesHistory
      :
          volumeNamesHistoryMmOnly;

    string libraryNamesExpr =
      useHistoryDb ?
          libraryNamesHistory
      :
          libraryNamesHistoryMmOnly;

    // The three list tokens are replaced first because their bodies contain [CV_EFFECTIVE_JOBID]
    // and [CV_ARCHGROUP_ID], which the last two calls then resolve. Moving those two calls earlier
    // would leave the tokens inside the inserted SQL. String.Replace is ordinal and
    // case-sensitive, and a token absent from the template causes no change.
    return sql
      .Replace("[CV_DEVICENAMES_EXPR]", driveNamesExpr)
      .Replace("[CV_VOLUMENAMES_EXPR]",  volumeNamesExpr)
      .Replace("[CV_LIBRARYNAMES_EXPR]", libraryNamesExpr)
      .Replace("[CV_EFFECTIVE_JOBID]", effectiveJobIdExpr)
      .Replace("[CV_ARCHGROUP_ID]", archgroupIdSql);
    }

        #endregion Helpers
    }
}
