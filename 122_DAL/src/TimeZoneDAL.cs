/*
 * Loads time zone records from ztimezone by id, name, server, server list or client, or through
 * criteria-driven stored procedures. It also turns a record into a System.TimeZoneInfo. The fixed
 * lookups format ids or escaped names into inline SQL and run it through the inherited Execute_Get
 * and Execute_GetList. The criteria lookups run through CriteriaMetadataDAL on their own
 * connection. MaxBiasDAL uses GetReportServerTimezones.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Entities;
using DAL.ReportDAL;
using TimeZone = Entities.TimeZone;

namespace DAL
{
    public class TimeZoneDAL : ItemDAO<TimeZone, TimeZoneMaterializor>
    {
        protected TimeZoneDAL() {}

        public static TimeZoneDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TimeZoneDAL();
                }
                return (TimeZoneDAL)_instance;
            }
        }

        public List<TimeZone> GetTimeZoneList()
        {
            return Execute_GetList("GetTimeZonesList");
        }

        /// <summary>
        /// Chains the record lookup and the conversion; no record for the id means tz reaches the
        /// conversion as whatever Execute_Get returns.
        /// </summary>
        public System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId)
        {
            var timeZoneInfo = GetTimeZoneById(timezoneId);
            return GetTimeZoneInfoByTimeZone(timeZoneInfo);
        }

        /// <summary>
        /// For the two marker names, it builds a fixed-offset zone with no daylight rules, so
        /// DaylightBias is not used. StandardBias is in minutes with the sign reversed: 300 gives
        /// -5:00, and -60 gives +1:00. Any other name is looked up on the host, which throws
        /// TimeZoneNotFoundException for an unknown id. An offset beyond ±14 hours makes
        /// CreateCustomTimeZone throw ArgumentException.
        /// </summary>
        public System.TimeZoneInfo GetTimeZoneInfoByTimeZone(TimeZone tz)
        {
            System.TimeZoneInfo ret;
            if (tz.DotNetName == "Custom" || tz.DotNetName == "Backup Server Time")
            {
                var timeZoneCustomFullName = tz.FullName;
                // FullName serves as the id, the display name and the standard name of the custom
                // zone.
                var timeZoneCustomId = tz.FullName;
                var timeSpanForCustomTimeZone = new System.TimeSpan(0, -tz.StandardBias, 0);

                ret = System.TimeZoneInfo.CreateCustomTimeZone(timeZoneCustomId, timeSpanForCustomTimeZone, timeZoneCustomFullName, timeZoneCustomId);
            }
            else
            {
                ret = System.TimeZoneInfo.FindSystemTimeZoneById(tz.DotNetName);
            }

            return ret;
        }

        public TimeZone GetTimeZoneById(int timezoneId)
        {
            string sql = "SELECT timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias FROM ztimezone WITH (NOLOCK) WHERE timezone_id = {0}";
            return Execute_Get(string.Format(sql, timezoneId));
        }

        public TimeZone GetTimeZoneByName(string timezoneName)
        {
            string sql = "SELECT timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias FROM ztimezone WITH (NOLOCK) WHERE timezonename = '{0}'";
            // Quotes in the name are escaped by Utils.EscapeSqlQuotes before it is placed between
            // the single quotes.
            return Execute_Get(string.Format(sql, Utils.EscapeSqlQuotes(timezoneName)));
        }

        public TimeZone GetTimeZoneByServerId(int serverId)
        {
            string sql = "SELECT zt.timezone_id, zt.timezonename, zt.zoneinfoname, zt.timezonedotnetname, zt.standardbias, zt.daylightbias FROM ztimezone zt WITH (NOLOCK) " +
                         "JOIN servers s WITH (NOLOCK) ON s.timezone_id = zt.timezone_id WHERE s.server_id = {0}";
            return Execute_Get(string.Format(sql, serverId));
        }

        /// <summary>
        /// The WHERE clause is added only when ids are given; otherwise the SQL has no
        /// placeholders, isNegated has no effect, and every zone used by any server is returned.
        /// With ids, isNegated true produces NOT IN and false produces IN. DISTINCT returns one row
        /// per zone even when many servers share it.
        /// </summary>
        public List<TimeZone> GetTimeZoneByServerIds(bool isNegated = false, params int[] serverIds)
        {
            string sql = "SELECT DISTINCT zt.* FROM ztimezone zt WITH (NOLOCK) " +
                "JOIN servers s WITH (NOLOCK) ON s.timezone_id = zt.timezone_id ";

            if (serverIds != null && serverIds.Length != 0)
            {
                sql += "WHERE s.server_id {0} IN ({1})";
            }

            var op = (isNegated ? "NOT" : "");

            return Execute_GetList(string.Format(sql, op, serverIds.ArrayOfIntegersToString()));
        }

        public TimeZone GetTimeZoneByClientId(int client_id)
        {
            // The client row is joined to its server, and that server's timezone_id selects the
            // zone.
            string sql = "SELECT zt.timezone_id, zt.timezonename, zt.zoneinfoname, zt.timezonedotnetname, zt.standardbias, zt.daylightbias FROM ztimezone zt WITH (NOLOCK) " +
                         "JOIN clients c WITH (NOLOCK) ON c.client_id = {0} " +
                         "JOIN servers s WITH (NOLOCK) ON c.server_id = s.server_id AND s.timezone_id = zt.timezone_id ";
            return Execute_Get(string.Format(sql, client_id));
        }

        //Get server timezones per asset id

		public Dictionary<int, TimeZone> GetServerTimezonesByAssetIds(Dictionary<string, QueryCriteriaItem> criteria)
		{
			// Builds the asset-to-zone map by hand, column by column, instead of using the
			// materializer. map.Add throws ArgumentException if the procedure returns the same
			// asset_id twice.
			using (SqlConnection conn = DbHelper.GetConnection(null, "GetServerTimezonesByAssetIds"))
			{
				Dictionary<int, TimeZone> map = new Dictionary<int, TimeZone>();
				using (SqlDataReader reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(
							conn,
							"UmpGetServerTimezonesByAssetIds",
							"",
							criteria,
							null,
							null))
				{
					while (reader.Read())
					{
						// The direct casts throw InvalidCastException if any of these columns is
						// NULL.
						int assetId = (int)reader["asset_id"];
						TimeZone tz = new TimeZone();
						tz.Id = (int)reader["timezone_id"];
						tz.FullName = (string)reader["timezonename"];
						tz.ShortName = (string)reader["zoneinfoname"];
						tz.DotNetName = (string)reader["timezonedotnetname"];
						tz.StandardBias = (int)reader["standardbias"];
						tz.DaylightBias = (int)reader["daylightbias"];
						map.Add(assetId, tz);
					}
				}
				return map;
			}
		}

		/// <summary>
		/// The criteria go to CriteriaMetadataDAL, and rows are materialized before the reader and
		/// connection are disposed.
		/// </summary>
		public List<TimeZone> GetReportServerTimezones(Dictionary<string, QueryCriteriaItem> criteria)
		{
			List<TimeZone> res = new List<TimeZone>();
			using (SqlConnection conn = DbHelper.GetConnection(null, "GetReportServerTimezones"))
			{
				using (SqlDataReader reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(
							conn,
							"UmpGetReportServerTimezones",
                            "",
							criteria,
							null,
							null))
				{
					res = this.Execute_GetList(reader);
				}
			}
			return res;
		}


    }
}
