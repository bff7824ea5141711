/*
 * Data access for SLA profiles, exposed as a lazily built singleton over ItemDAO that maps
 * SLAProfileEntity fields onto stored procedure parameters and reads rows back through
 * SLAProfileMaterializator. Add and Update share one parameter layout, and GetSlaProfileRulesXml
 * packs the profile's rules into a single XML parameter for both. The other methods fetch and list
 * profiles, archive one, queue the SLA calculation, submit pruning requests, and read or write the
 * backup-day offset hour. GetBackupDayOffsetHour opens its own connection and reader; every other
 * method goes through the inherited Execute_ helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    /// <summary>
    /// Sealed with a private constructor, so callers can reach it only through Instance.
    /// </summary>
    public sealed class SLAProfileDAL : ItemDAO<SLAProfileEntity, SLAProfileMaterializator>
    {
        #region Constructor / Singleton Pattern

        private SLAProfileDAL()
        {
        }

        public static SLAProfileDAL Instance
        {
            get { return Nested.instance; }
        }

        /// <summary>
        /// This approach uses C# language capabilities to ensure lazy, thread-safe initialization.
        /// Once the class constructor is called, the member is initialized.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// The empty static constructor stops Nested being marked beforefieldinit, so the
            /// instance is built on the first read of Instance and not earlier.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly SLAProfileDAL instance = new SLAProfileDAL();
        }
        #endregion

        /// <summary>
        /// Inserts the profile and its rules, then writes the new key into item.slaprofile_id, so
        /// the caller's entity is changed in place.
        /// </summary>
        public void Add(SLAProfileEntity item, List<SlaProfileRuleEntity> rules)
        {
            var parameters = new List<SqlParameter>();
            // The id output parameter is added first, so parameters[0] holds it when the method
            // reads it back after execution; adding anything before it would make that read pick
            // up the wrong parameter.
            parameters.AddOutputParameter("@slaprofile_id", SqlDbType.Int, 0);
            parameters.AddInputParameter("@slaprofilename", SqlDbType.VarChar, item.slaprofilename);
            parameters.AddInputParameter("@slaprofiledesc", SqlDbType.VarChar, item.slaprofiledesc);
            parameters.AddInputParameter("@timezone_id", SqlDbType.Int, item.timezone_id);
            parameters.AddInputParameter("@frequencyenabled", SqlDbType.Bit, item.frequencyenabled);
            parameters.AddInputParameter("@minoperationalretentiondays", SqlDbType.Int, item.minoperationalretentiondays);
            parameters.AddInputParameter("@maxoperationalretentiondays", SqlDbType.Int, item.maxoperationalretentiondays);
            parameters.AddInputParameter("@windowstarthour", SqlDbType.SmallInt, item.windowstarthour);
            parameters.AddInputParameter("@windowendhour", SqlDbType.SmallInt, item.windowendhour);
            parameters.AddInputParameter("@windowincludesweekends", SqlDbType.TinyInt, item.windowincludesweekends);
            parameters.AddInputParameter("@maxbytesperjob", SqlDbType.Float, item.maxbytesperjob);
            parameters.AddInputParameter("@maxdayssincefull", SqlDbType.SmallInt, item.maxdayssincefull);
            parameters.AddInputParameter("@maxdayssincebackup", SqlDbType.SmallInt, item.maxdayssincebackup);
            parameters.AddInputParameter("@minarchiveretentiondays", SqlDbType.Int, item.minarchiveretentiondays);
            parameters.AddInputParameter("@archivefrequency", SqlDbType.Int, item.archivefrequency);
            parameters.AddInputParameter("@archivecycle", SqlDbType.Int, item.archivecycle);
            parameters.AddInputParameter("@maxarchivespercycle", SqlDbType.SmallInt, item.maxarchivespercycle);
            parameters.AddInputParameter("@errormask", SqlDbType.Int, item.errormask);
            parameters.AddInputParameter("@onlyconsiderlastattempt", SqlDbType.TinyInt, item.onlyconsiderlastattempt);
            parameters.AddInputParameter("@frequencyincludesweekends", SqlDbType.TinyInt, item.frequencyincludesweekends);
            parameters.AddInputParameter("@zerobytefullissuccess", SqlDbType.TinyInt, item.zerobytefullissuccess);
            parameters.AddInputParameter("@oneoccurrencewrt", SqlDbType.TinyInt, item.oneoccurrencewrt);
            parameters.AddInputParameter("@fulloneoccurrencewrt", SqlDbType.TinyInt, item.fulloneoccurrencewrt);
            parameters.AddInputParameter("@onceamonth", SqlDbType.TinyInt, item.onceamonth);
            parameters.AddInputParameter("@fullonceamonth", SqlDbType.TinyInt, item.fullonceamonth);
            // A null rules list throws NullReferenceException inside GetSlaProfileRulesXml before
            // the procedure runs; an empty list sends <Rules></Rules>.
            parameters.AddInputParameter("@rules", SqlDbType.Xml, GetSlaProfileRulesXml(rules));

            Execute_StoredProcedure("UmpAddSLAProfile", parameters);

            // This is a direct cast, so a DBNull left in the output parameter throws
            // InvalidCastException here.
            item.slaprofile_id = (int)((SqlParameter)parameters[0]).Value;
        }
               
        public SLAProfileEntity GetSLAProfileById(int id)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, id);

            return Execute_Get("UmpGetSLAProfileById", parameters);
        }

        public SLAProfileEntity GetSLAProfileByName(String strName)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@slaprofilename", SqlDbType.VarChar, strName);

            return Execute_Get("UmpGetSLAProfileByName", parameters);
        }

        public List<SLAProfileEntity> GetAllSLAProfiles()
        {
            return Execute_GetList("UmpGetAllSLAProfiles");
        }

        public List<SLAProfileEntity> GetNonArchivedSLAProfiles(string filter)
        {
            filter = Utils.FormatForSqlLike(filter);

            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@filter", SqlDbType.VarChar, filter);

            return Execute_GetList("UmpGetNonArchivedSLAProfiles", parameters);
        }

        public void Update(SLAProfileEntity item, List<SlaProfileRuleEntity> rules)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, item.slaprofile_id);
            parameters.AddInputParameter("@slaprofilename", SqlDbType.VarChar, item.slaprofilename);
            parameters.AddInputParameter("@slaprofile_guid", SqlDbType.UniqueIdentifier, item.slaprofile_guid);
            parameters.AddInputParameter("@slaprofiledesc", SqlDbType.VarChar, item.slaprofiledesc);
            parameters.AddInputParameter("@timezone_id", SqlDbType.Int, item.timezone_id);
            parameters.AddInputParameter("@frequencyenabled", SqlDbType.Bit, item.frequencyenabled);
            parameters.AddInputParameter("@minoperationalretentiondays", SqlDbType.Int, item.minoperationalretentiondays);
            parameters.AddInputParameter("@maxoperationalretentiondays", SqlDbType.Int, item.maxoperationalretentiondays);
            parameters.AddInputParameter("@windowstarthour", SqlDbType.SmallInt, item.windowstarthour);
            parameters.AddInputParameter("@windowendhour", SqlDbType.SmallInt, item.windowendhour);
            parameters.AddInputParameter("@windowincludesweekends", SqlDbType.TinyInt, item.windowincludesweekends);
            parameters.AddInputParameter("@maxbytesperjob", SqlDbType.Float, item.maxbytesperjob);
            parameters.AddInputParameter("@maxdayssincefull", SqlDbType.SmallInt, item.maxdayssincefull);
            parameters.AddInputParameter("@maxdayssincebackup", SqlDbType.SmallInt, item.maxdayssincebackup);
            parameters.AddInputParameter("@minarchiveretentiondays", SqlDbType.Int, item.minarchiveretentiondays);
            parameters.AddInputParameter("@archivefrequency", SqlDbType.Int, item.archivefrequency);
            parameters.AddInputParameter("@archivecycle", SqlDbType.Int, item.archivecycle);
            parameters.AddInputParameter("@maxarchivespercycle", SqlDbType.SmallInt, item.maxarchivespercycle);
            parameters.AddInputParameter("@errormask", SqlDbType.Int, item.errormask);
            parameters.AddInputParameter("@onlyconsiderlastattempt", SqlDbType.TinyInt, item.onlyconsiderlastattempt);
            parameters.AddInputParameter("@frequencyincludesweekends", SqlDbType.TinyInt, item.frequencyincludesweekends);
            parameters.AddInputParameter("@zerobytefullissuccess", SqlDbType.TinyInt, item.zerobytefullissuccess);
            parameters.AddInputParameter("@oneoccurrencewrt", SqlDbType.TinyInt, item.oneoccurrencewrt);
            parameters.AddInputParameter("@fulloneoccurrencewrt", SqlDbType.TinyInt, item.fulloneoccurrencewrt);
            parameters.AddInputParameter("@onceamonth", SqlDbType.TinyInt, item.onceamonth);
            parameters.AddInputParameter("@fullonceamonth", SqlDbType.TinyInt, item.fullonceamonth);
            parameters.AddInputParameter("@rules", SqlDbType.Xml, GetSlaProfileRulesXml(rules));

            Execute_StoredProcedure("UmpUpdateSLAProfile", parameters);
        }

        /// <summary>
        /// Writes one &lt;Rule&gt; element per rule inside a &lt;Rules&gt; root, in list order. A
        /// null Id is written as 0, so a single rule with no Id gives
        /// &lt;Rules&gt;&lt;Rule&gt;&lt;Id&gt;0&lt;/Id&gt;&lt;CalcType&gt;…&lt;/CalcType&gt;…&lt;/Rule&gt;&lt;/Rules&gt;.
        /// AppendFormat formats each value with the current culture.
        /// </summary>
        private String GetSlaProfileRulesXml(List<SlaProfileRuleEntity> rules)
        {
            var sb = new StringBuilder("<Rules>");
            foreach (var r in rules) {
                sb.Append("<Rule>");
                sb.AppendFormat("<Id>{0}</Id>", r.Id.GetValueOrDefault());
                sb.AppendFormat("<CalcType>{0}</CalcType>", r.CalcType);
                sb.AppendFormat("<WeekStartDay>{0}</WeekStartDay>", r.WeekStartDay);
                sb.AppendFormat("<DaysMask>{0}</DaysMask>", r.DaysMask);
                sb.AppendFormat("<LevelsMask>{0}</LevelsMask>", r.LevelsMask);
                sb.AppendFormat("<AttemptType>{0}</AttemptType>", r.AttemptType);
                sb.Append("</Rule>");
            }
            sb.Append("</Rules>");
            return sb.ToString();
        }

        /// <summary>
        /// Sends only the id; what archiving changes is decided by UmpArchiveSLAProfile.
        /// </summary>
        public void Archive(int id)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, id);
            Execute_StoredProcedure("UmpArchiveSLAProfile", parameters);
        }

        /// <summary>
        /// Takes no input and returns as soon as the stored procedure call returns.
        /// </summary>
        public void RunSLACalculation()
        {
            Execute_StoredProcedure("UmpQueueRequestToRunSLACalculation");
        }

        public void PruneSlaDetails(DateTime pruneDate)
        {
            var parameters = new List<SqlParameter>();
            Log.Info("PruneSlaDetails from backup day " + pruneDate.ToString());
            // SmallDateTime keeps minute precision, so any seconds in pruneDate are rounded away
            // when it is sent.
            parameters.AddInputParameter("@delete_from_day", SqlDbType.SmallDateTime, pruneDate);
            Execute_StoredProcedure("SlaSubmitDeleteRequest", parameters);
        }

        /// <summary>
        /// Returns 0 when no row comes back or when the first column is null or empty. It throws
        /// when the stored value parses to an hour outside 0-23.
        /// </summary>
        public int GetBackupDayOffsetHour()
        {
            Log.Debug("GetBackupDayOffsetHour from backup day ");
            const string procedureHelper = "GetBackupDayOffsetHour";
            SqlConnection connection = DbHelper.GetConnection(null, procedureHelper);
            var cmd = new SqlCommand
            {
                CommandText = "UmpGetBackupDayOffsetHour",
                Connection = connection,
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandTimeout = connection.ConnectionTimeout,
            };
            // The state check lets a connection that is already open be used as it is.
            if (connection.State != System.Data.ConnectionState.Open) connection.Open();

            try {
                // CloseConnection closes the connection when the reader is disposed. The finally
                // block also closes it, which covers a failure before the reader exists.
                using (var reader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection)) {
                    if (reader.Read() == false) {
                        return 0;
                    }
                    // The first column must hold a string; any other non-null type makes this cast
                    // throw InvalidCastException.
                    string dateBoundary = reader.IsDBNull(0) ? null : ((string)reader[0]);
                    if (String.IsNullOrEmpty(dateBoundary)) {
                        return 0;
                    }
                    // Convert.ToInt32 throws FormatException for text that is not a number: "5"
                    // gives 5, while "5a" throws.
                    int nHour = Convert.ToInt32(dateBoundary);
                    // For example, "24" parses to 24 and fails here, so only 0 through 23 reach
                    // the caller.
                    if (nHour < 0 || nHour > 23) {
                        throw new Exception(string.Concat("GetBackupDayOffsetHour() - DateBoundaryHour in zparams must be null, or 0-23"));
                    }
                    return nHour;
                }
            }
            finally {
                connection.Close();
            }
        }

        /// <summary>
        /// The hour is sent with no range check. If a value outside 0-23 is stored and read back,
        /// GetBackupDayOffsetHour throws.
        /// </summary>
        public void SetBackupDayOffsetHour(int nBackupDayOffsetHour)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@dateBoundaryHour", SqlDbType.Int, nBackupDayOffsetHour);
            Execute_StoredProcedure("UmpSetBackupDayOffsetHour", parameters);
        }
    }
}
