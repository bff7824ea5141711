/*
 * Holds message texts and result column names for a details data object, plus a static helper that
 * tells whether the TimeZone criterion resolves to the backup server's time zone.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrDbo
  {
  public class TBrSfDetailDboHelper
    {
    /// <summary>
    /// Takes three format arguments; the third starts on a new line after CRLF.
    /// </summary>
    public const string uc_MsgSqlError = "{0}: SQL error {1}:\r\n{2}";
    public const string uc_strErrNoDateRange = "BrSfDetailsDbo: No date range specified.";
    public const string uc_strErrNoIds = "BrSfDetailsDbo: No backup or server id specified.";
    public const string uc_strProgressMessages = "Reading message records...";

    public const string uc_FieldErrorCount = "errorcount";
    public const string uc_FieldErrorSet = "errorset";
    public const string uc_FieldMsgDateTime = "messagedatetime";
    public const string uc_FieldMsgPrErrorCode = "proprietaryerrorcode";
    public const string uc_FieldMsgMessageText = "messagetext";

    /// <summary>
    /// Returns "local" if the TimeZone criteria equals the local time zone
    /// </summary>
    public static string GetLocalServerTimeString(IBrQueryCriteriaSet qc)
      {
      const string cLocal = "local";
      string result = String.Empty;
      IBcTimeZone reportTimeZone = BrGlobalVariables.TimeZones.GetTimeZoneByName(qc.GetValue(TBrQueryCriteriaCode.TimeZone));
      // Zones are matched by TimeZoneInfo.Id rather than by object identity, so a mismatch leaves
      // the result as String.Empty instead of "local".
      if (reportTimeZone.TimeZoneInfo.Id == TBcTimeZones.GetInstance().BackupServer.TimeZoneInfo.Id)
        {
        result = cLocal;
        }
      return result;
      }
    }
  }
