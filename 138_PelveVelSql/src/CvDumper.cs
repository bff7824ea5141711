/*
 * Exports data from a SQL Server database into a copy of a local cvdb.db3 template file. The
 * constructor opens the connection once and keeps it in Sql, so every later dump runs on that
 * connection. DumpBackupLog copies the template to the output path, opens it as a CvRepository,
 * and fills one table after another by passing each Dump* result to BulkInsert. DumpInProgressLog
 * does the same with a single table. DumpBackupJobMediaInfoHistory is a lazy iterator, so its
 * query runs only while BulkInsert enumerates it.
 */
using PelveVel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Selrifen.ManagedAPI;

namespace PelveVelSql
{
  public partial class CvDumper
  {
    #region  "Private Properties"

    /// <summary>
    /// Connection from SqlTransport, set in the constructor and shared by every dump query.
    /// </summary>
    private SQLUtils Sql;
    private string User;
    private string Pwd;

    private string SQLServerName { get; set; }
    private string SQLInstance { get; set; }
    private string Server { get; set; }        
    /// <summary>
    /// Stored from the constructor.
    /// </summary>
    private TimeZoneInfo TimeZone { get; set; }

    /// <summary>
    /// Passed to GetDatabaseConnection, so a connection attempt waits at most a minute.
    /// </summary>
    private const int DefaultConnectionTimeoutInSeconds = 60;

    #endregion

    #region "Public Properties"
    public string PelveVelInstance
    {
        get
        {
            if (!String.IsNullOrEmpty(SQLInstance))
            {
                // An instance starting with a comma is treated as a port suffix and appended
                // directly, so "srv" and ",1433" give "srv,1433". Any other instance gets a
                // backslash, so "srv" and "INST" give "srv\INST".
                return SQLInstance.StartsWith(",") ? (SQLServerName + @"" + SQLInstance) : (SQLServerName + @"" + @"\" + SQLInstance);
            }
            else
            {
                // With a null or empty instance, only the server name is returned.
                return SQLServerName;                
            }
        }
    }

    #endregion

    #region "Public Methods"

    public CvDumper(string server, string sqlServer, string sqlInstance, string sqlDatabase, string user, string pwd, Authentication databaseAuthentication, TimeZoneInfo timeZone)
    {
      TimeZone = timeZone;
      Server = server;
      SQLInstance = sqlInstance;
      SQLServerName = sqlServer;
      User = user;
      Pwd = pwd;

      // The connection is opened here, in the constructor, so a failed connection throws before
      // any dump can start.
      SqlTransport sqlTransport = new SqlTransport(new SqlTransportParameters(server, sqlServer, sqlInstance, sqlDatabase, user, pwd, databaseAuthentication));
      Sql = sqlTransport.GetDatabaseConnection(connectionTimeoutInSeconds: DefaultConnectionTimeoutInSeconds);
    }

    /// <summary>
    /// startDate and endDate are numeric values that the queries compare against end-date columns.
    /// The date range and the flags are passed on to the individual Dump* calls.
    /// </summary>
    public CvRepository DumpBackupLog(long startDate, long endDate, string outputFileName, string server, bool collectCopyDetails, 
      bool usePelvevelHistoryDB, bool olderPelvevelVersion, bool collectPlans, bool collectMediaType, bool collectOperationType)
    {
      // Copies the template from the current working directory and overwrites any existing output
      // file, so each run starts from the template's contents.
      File.Copy(@"cvdb.db3", outputFileName, true);
      CvRepository cvRepository = new CvRepository(outputFileName);
      // Each BulkInsert receives its Dump* result directly. When a result is a lazy iterator, its
      // query runs during that insert, one table after another in the order written.
      cvRepository.CvVersionData.BulkInsert(DumpVersion(server));
      cvRepository.CvBackupData.BulkInsert(DumpBackupData(startDate, endDate, collectCopyDetails, olderPelvevelVersion, server, collectMediaType, collectOperationType, usePelvevelHistoryDB));
      cvRepository.CvBackupJobMediaInfoHistory.BulkInsert(DumpBackupJobMediaInfoHistory(startDate, endDate, usePelvevelHistoryDB));
      cvRepository.CvRestoreData.BulkInsert(DumpRestoreOrReplicationData(startDate, endDate, server));
      cvRepository.CvErrorCacheMessagesNoParams.BulkInsert(DumpErrorCacheMessagesNoParams(startDate, endDate));
      cvRepository.CvErrorCacheMessagesWithParams.BulkInsert(DumpErrorCacheMessagesWithParams(startDate, endDate));
      cvRepository.CvErrorCacheMessagesFailure.BulkInsert(DumpErrorCacheMessagesFailure(startDate, endDate));
      cvRepository.CvMessagesMetadata.BulkInsert(DumpMessagesMetadata(startDate, endDate));
      cvRepository.CvFailureMessages.BulkInsert(DumpFailureMessages(startDate, endDate));
      cvRepository.CvClients.BulkInsert(DumpClients());
      cvRepository.CvClientTags.BulkInsert(DumpClientTags(olderPelvevelVersion));
      cvRepository.CvOrphanedJobInfo.BulkInsert(DumpOrphanedJobInfo());

      cvRepository.CvServerMessage.BulkInsert(DumpServerMessage(startDate, endDate));

      // The three plan tables stay as they are in the template unless collectPlans is true.
      if (collectPlans)
      {
        cvRepository.CvPlan.BulkInsert(DumpPlans());
        cvRepository.CvPlanClients.BulkInsert(DumpPlanClients());
        cvRepository.CvPlanSchedules.BulkInsert(DumpPlanSchedules());
      }

      return cvRepository;
    }

        public CvRepository DumpInProgressLog(string outputFileName)
        {
            // Same template copy as DumpBackupLog, but only restore data is written.
            File.Copy(@"cvdb.db3", outputFileName, true);
            CvRepository cvRepository = new CvRepository(outputFileName);
            cvRepository.CvRestoreData.BulkInsert(DumpInProgressData());

            return cvRepository;
        }

    #endregion

    private string DateTimeToUTCString(DateTime dateTime)
    {
      // ToUniversalTime treats a DateTime of Unspecified kind as local time. The format is 24-hour
      // with whole seconds.
      return dateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
    }

    private string DateTimeToSqlString(DateTime dateTime)
    {
      // Same format as DateTimeToUTCString but without converting the time zone.
      return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Lazy iterator: nothing is queried until BulkInsert enumerates it, so the connection must
    /// still be open then. When usePelvevelHistoryDb is false it yields no rows and logs a count
    /// of 0.
    /// </summary>
    IEnumerable<CvBackupJobMediaInfoHistory> DumpBackupJobMediaInfoHistory(long startDate, long endDate, bool usePelvevelHistoryDb)
    {
      // Increased only after the consumer takes a row, so the final log line counts the rows
      // actually enumerated.
      int count = 0;

      TraceLog("PelveVel: Dumping CvBackupJobMediaInfoHistory...");

      if (usePelvevelHistoryDb)
      {
        using (var cmd = Sql.CreateCommand())
        {
          // The bounds are inclusive. The LEFT JOINs keep jobs that have no library, pool, drive
          // or media row, and ISNULL turns those gaps into empty strings. If BarCode is NULL, the
          // whole concatenation is NULL and Volumenname becomes empty.
          cmd.CommandText = String.Format(@"
            SELECT DISTINCT 
                   j.jobId
                  ,ISNULL(MMLibrary.AliasName,'') AS LibraryName
                  ,ISNULL(MMMasterPool.MasterPoolName,'') AS PoolName
                  ,ISNULL(MMDrivePool.DrivePoolName,'') AS DrivePoolName
                  ,ISNULL(MMDrive.DriveName, '') AS Devicename
                  ,ISNULL(MMMedia.BarCode + '_' + CAST(MMMedia.MediaId AS VARCHAR), '') AS Volumenname
            FROM JMBkpStats j WITH(NOLOCK)
            JOIN JMJobResourceHistory jobHistory WITH (NOLOCK, READUNCOMMITTED) ON jobHistory.jobId = j.jobId AND jobHistory.commCellId = j.commCellId
            LEFT OUTER JOIN MMDrivePool WITH(NOLOCK) ON jobHistory.DrivePoolId = MMDrivePool.DrivePoolId
            LEFT OUTER JOIN MMMasterPool WITH(NOLOCK) ON jobHistory.MasterPoolId = MMMasterPool.MasterPoolId
            LEFT OUTER JOIN MMLibrary WITH(NOLOCK) ON MMLibrary.LibraryId = MMMasterPool.LibraryId
            LEFT OUTER JOIN MMMedia WITH(NOLOCK) ON MMMedia.MediaId = jobHistory.MediaId
            LEFT OUTER JOIN MMDrive WITH(NOLOCK) ON MMDrive.DriveId = jobHistory.DriveId
            WHERE  j.servEndDate >= {0} 
               AND j.servEndDate <= {1} 
               AND j.servEndDate IS NOT NULL
            ", startDate, endDate);

          cmd.ExecuteNonQuery();
          TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

          SqlDataReader reader = cmd.ExecuteReader();

          while (reader.Read())
          {
            // Each row is built from the reader's current record and handed out before the next
            // Read.
            var cvBackupJobMediaInfoHistory = new CvBackupJobMediaInfoHistory(reader);
            yield return cvBackupJobMediaInfoHistory;
            ++count;
          }

          reader.Close();
        }
      }

      // Not reached if the consumer stops enumerating early.
      TraceLog(string.Format("PelveVel: {0} CvBackupJobMediaInfoHistory dumped.", count));
    }
  }
}
