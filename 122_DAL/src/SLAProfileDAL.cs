/*
 * Reads and writes SLA profiles through stored procedures, and also queues SLA calculation runs,
 * submits prune requests for SLA detail data, and reads and writes the backup-day offset hour. Add
 * and Update send each profile field as a typed parameter. They also pass the profile's rules as
 * one XML string built by GetSlaProfileRulesXml. GetBackupDayOffsetHour builds and runs its own
 * command rather than using the inherited Execute_ helpers. The single instance is held by the
 * nested Nested class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Entities;
using System.Data.SqlClient;
using System.Data;
using CommandType = System.Data.CommandType;
using Common;

namespace DAL
{
    public sealed class SLAProfileDAL : ItemDAO<SLAProfileEntity, SLAProfileMaterializator>
    {
        private SLAProfileDAL() { }
        public static SLAProfileDAL Instance
        {
            // Touching Nested here is what creates the one instance, on the first read of
            // Instance.
            get { return Nested.instance; }
        }
        /// <summary>
        /// rules must not be null, because GetSlaProfileRulesXml enumerates it; an empty list sends
        /// &lt;Rules&gt;&lt;/Rules&gt;.
        /// </summary>
        public void Add(SLAProfileEntity item, List<SlaProfileRuleEntity> rules)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddOutputParameter("@slaprofile_id", SqlDbType.Int, 0);
            parameters.AddInputParameter("@slaprofilename", SqlDbType.VarChar, item.slaprofilename);
            parameters.AddInputParameter("@slaprofiledesc", SqlDbType.VarChar, item.slaprofiledesc)
                .AddInputParameter("@timezone_id", SqlDbType.Int, item.timezone_id)
                .AddInputParameter("@frequencyenabled", SqlDbType.Bit, item.frequencyenabled)
                .AddInputParameter("@minoperationalretentiondays", SqlDbType.Int, item.minoperationalretentiondays)
                .AddInputParameter("@maxoperationalretentiondays", SqlDbType.Int, item.maxoperationalretentiondays)
                .AddInputParameter("@windowstarthour", SqlDbType.SmallInt, item.windowstarthour)
                .AddInputParameter("@windowendhour", SqlDbType.SmallInt, item.windowendhour)
                .AddInputParameter("@windowincludesweekends", SqlDbType.TinyInt, item.windowincludesweekends)
                .AddInputParameter("@maxbytesperjob", SqlDbType.Float, item.maxbytesperjob)
                .AddInputParameter("@maxdayssincefull", SqlDbType.SmallInt, item.maxdayssincefull)
                .AddInputParameter("@maxdayssincebackup", SqlDbType.SmallInt, item.maxdayssincebackup)
                .AddInputParameter("@minarchiveretentiondays", SqlDbType.Int, item.minarchiveretentiondays)
                .AddInputParameter("@archivefrequency", SqlDbType.Int, item.archivefrequency)
                .AddInputParameter("@archivecycle", SqlDbType.Int, item.archivecycle)
                .AddInputParameter("@maxarchivespercycle", SqlDbType.SmallInt, item.maxarchivespercycle)
                .AddInputParameter("@errormask", SqlDbType.Int, item.errormask)
                .AddInputParameter("@onlyconsiderlastattempt", SqlDbType.TinyInt, item.onlyconsiderlastattempt)
                .AddInputParameter("@frequencyincludesweekends", SqlDbType.TinyInt, item.frequencyincludesweekends)
                .AddInputParameter("@zerobytefullissuccess", SqlDbType.TinyInt, item.zerobytefullissuccess)
                .AddInputParameter("@oneoccurrencewrt", SqlDbType.TinyInt, item.oneoccurrencewrt)
                .AddInputParameter("@fulloneoccurrencewrt", SqlDbType.TinyInt, item.fulloneoccurrencewrt)
                .AddInputParameter("@onceamonth", SqlDbType.TinyInt, item.onceamonth)
                .AddInputParameter("@fullonceamonth", SqlDbType.TinyInt, item.fullonceamonth)
                .AddInputParameter("@rules", SqlDbType.Xml, GetSlaProfileRulesXml(rules));
            // After the procedure runs, parameters[0].Value holds the id it assigned.
            Execute_StoredProcedure("UmpAddSLAProfile", parameters);
            // The id is written back into the caller's item; the (int) cast throws
            // InvalidCastException if the procedure leaves the output as DBNull.
            item.slaprofile_id = (int)parameters[0].Value;
        }
        public SLAProfileEntity GetSLAProfileById(int id)
        {
            var parameters = new List<SqlParameter>();
            
            parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, id);
            return Execute_Get("UmpGetSLAProfileById", parameters);
        }
        public SLAProfileEntity GetSLAProfileByName(string strName)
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
            filter = Common.Utils.FormatForSqlLike(filter);

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@filter", SqlDbType.VarChar, filter);
        
            return Execute_GetList("UmpGetNonArchivedSLAProfiles", parameters);
        }
        /// <summary>
        /// Unlike Add, the existing id and guid go in as inputs and nothing is read back; the rules
        /// are serialized the same way as in Add.
        /// </summary>
        public void Update(SLAProfileEntity item, List<SlaProfileRuleEntity> rules)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, item.slaprofile_id);
            parameters.AddInputParameter("@slaprofilename", SqlDbType.VarChar, item.slaprofilename)
                .AddInputParameter("@slaprofile_guid", SqlDbType.UniqueIdentifier, item.slaprofile_guid)
                .AddInputParameter("@slaprofiledesc", SqlDbType.VarChar, item.slaprofiledesc)
                .AddInputParameter("@timezone_id", SqlDbType.Int, item.timezone_id)
                .AddInputParameter("@frequencyenabled", SqlDbType.Bit, item.frequencyenabled)
                .AddInputParameter("@minoperationalretentiondays", SqlDbType.Int, item.minoperationalretentiondays)
                .AddInputParameter("@maxoperationalretentiondays", SqlDbType.Int, item.maxoperationalretentiondays)
                .AddInputParameter("@windowstarthour", SqlDbType.SmallInt, item.windowstarthour)
                .AddInputParameter("@windowendhour", SqlDbType.SmallInt, item.windowendhour)
                .AddInputParameter("@windowincludesweekends", SqlDbType.TinyInt, item.windowincludesweekends)
                .AddInputParameter("@maxbytesperjob", SqlDbType.Float, item.maxbytesperjob)
                .AddInputParameter("@maxdayssincefull", SqlDbType.SmallInt, item.maxdayssincefull)
                .AddInputParameter("@maxdayssincebackup", SqlDbType.SmallInt, item.maxdayssincebackup)
                .AddInputParameter("@minarchiveretentiondays", SqlDbType.Int, item.minarchiveretentiondays)
                .AddInputParameter("@archivefrequency", SqlDbType.Int, item.archivefrequency)
                .AddInputParameter("@archivecycle", SqlDbType.Int, item.archivecycle)
                .AddInputParameter("@maxarchivespercycle", SqlDbType.SmallInt, item.maxarchivespercycle)
                .AddInputParameter("@errormask", SqlDbType.Int, item.errormask)
                .AddInputParameter("@onlyconsiderlastattempt", SqlDbType.TinyInt, item.onlyconsiderlastattempt)
                .AddInputParameter("@frequencyincludesweekends", SqlDbType.TinyInt, item.frequencyincludesweekends)
                .AddInputParameter("@zerobytefullissuccess", SqlDbType.TinyInt, item.zerobytefullissuccess)
                .AddInputParameter("@oneoccurrencewrt", SqlDbType.TinyInt, item.oneoccurrencewrt)
                .AddInputParameter("@fulloneoccurrencewrt", SqlDbType.TinyInt, item.fulloneoccurrencewrt)
                .AddInputParameter("@onceamonth", SqlDbType.TinyInt, item.onceamonth)
                .AddInputParameter("@fullonceamonth", SqlDbType.TinyInt, item.fullonceamonth)
                .AddInputParameter("@rules", SqlDbType.Xml, GetSlaProfileRulesXml(rules));
            Execute_StoredProcedure("UmpUpdateSLAProfile", parameters);
        }

        /// <summary>
        /// Writes one &lt;Rule&gt; element per entry, in list order, with the child elements in a
        /// fixed order inside &lt;Rules&gt;. For example, one rule with Id null, CalcType 1,
        /// WeekStartDay 0, DaysMask 127, LevelsMask 3 and AttemptType 2 gives
        /// &lt;Rules&gt;&lt;Rule&gt;&lt;Id&gt;0&lt;/Id&gt;&lt;CalcType&gt;1&lt;/CalcType&gt;&lt;WeekStartDay&gt;0&lt;/WeekStartDay&gt;&lt;DaysMask&gt;127&lt;/DaysMask&gt;&lt;LevelsMask&gt;3&lt;/LevelsMask&gt;&lt;AttemptType&gt;2&lt;/AttemptType&gt;&lt;/Rule&gt;&lt;/Rules&gt;.
        /// </summary>
        private string GetSlaProfileRulesXml(List<SlaProfileRuleEntity> rules)
        {
            var builder = new StringBuilder("<Rules>");
            foreach (var rule in rules)
            {
                builder.Append("<Rule>");
                // A null Id is written as its type's default value, so it appears as 0 in the XML.
                builder.AppendFormat("<Id>{0}</Id>", rule.Id.GetValueOrDefault());
                builder.AppendFormat("<CalcType>{0}</CalcType>", rule.CalcType);
                builder.AppendFormat("<WeekStartDay>{0}</WeekStartDay>", rule.WeekStartDay);
                builder.AppendFormat("<DaysMask>{0}</DaysMask>", rule.DaysMask);
                builder.AppendFormat("<LevelsMask>{0}</LevelsMask>", rule.LevelsMask);
                builder.AppendFormat("<AttemptType>{0}</AttemptType>", rule.AttemptType);
                builder.Append("</Rule>");
            }

            builder.Append("</Rules>");

            return builder.ToString();
        }

        public void Archive(int id)
        {
            var parameters = new List<SqlParameter>();
            
            parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, id);
            Execute_StoredProcedure("UmpArchiveSLAProfile", parameters);
        }
        public void RunSLACalculation()
        {
            Execute_StoredProcedure("UmpQueueRequestToRunSLACalculation");
        }
        /// <summary>
        /// SmallDateTime keeps only minute precision and covers 1900-01-01 through 2079-06-06, so
        /// seconds are rounded and a date outside that range fails at the server.
        /// </summary>
        public void PruneSlaDetails(DateTime pruneDate)
        {
            var parameters = new List<SqlParameter>();

            Log.Info("PruneSlaDetails from backup day " + pruneDate.ToString());
            parameters.AddInputParameter("@delete_from_day", SqlDbType.SmallDateTime, pruneDate);
            base.Execute_StoredProcedure("SlaSubmitDeleteRequest", parameters);
        }

        /// <summary>
        /// Returns 0 when the procedure gives no row, or when the first column is NULL or empty
        /// text. Otherwise it parses the text and accepts only 0 through 23. For example, "5"
        /// returns 5, "24" throws the range exception, and "abc" makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        public int GetBackupDayOffsetHour()
        {
            var parameters = new List<SqlParameter>();

            Common.Log.Debug("GetBackupDayOffsetHour from backup day ");

            SqlConnection cn = DbHelper.GetConnection(null, "GetBackupDayOffsetHour");
            // The command timeout is set to the connection's ConnectionTimeout value, in seconds.
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "UmpGetBackupDayOffsetHour",
                Connection = cn,
                CommandType = CommandType.StoredProcedure,
                CommandTimeout = cn.ConnectionTimeout
            };

            // The connection is opened only if the helper did not hand it over already open.
            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }

            try
            {
                // CloseConnection closes the connection when the reader is disposed, and the
                // finally block closes it again on every path; calling Close a second time does
                // not throw.
                using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    if (!reader.Read())
                        return 0;

                    // The stored value is text; a DBNull here is read as null and reaches the
                    // empty check.
                    string sValue = reader.IsDBNull(0) ? null : (string)reader[0];
                    if (sValue == null || sValue.Length == 0)
                        return 0;

                    int nValue = Convert.ToInt32(sValue);
                    // The check is inclusive at both ends, so 0 and 23 are returned and -1 or 24
                    // throw.
                    if (nValue < 0 || nValue > 23)
                        throw new Exception("GetBackupDayOffsetHour() - DateBoundaryHour in zparams must be null, or 0-23");

                    return nValue;
                }
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// The hour is sent as given; only the reading side enforces the 0-23 range.
        /// </summary>
        public void SetBackupDayOffsetHour(int nBackupDayOffsetHour)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@dateBoundaryHour", SqlDbType.Int, nBackupDayOffsetHour);
            Execute_StoredProcedure("UmpSetBackupDayOffsetHour", parameters);
        }

        /// <summary>
        /// The empty static constructor keeps the runtime from creating instance early
        /// (beforefieldinit), so the object is created on the first access to Nested.
        /// </summary>
        private class Nested
        {
            internal static readonly SLAProfileDAL instance = new SLAProfileDAL();

            static Nested() { }
        }
    }
}
