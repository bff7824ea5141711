/*
 * Loads time zone records from the database and turns them into TimeZoneInfo objects. Lookups by
 * id, name, server, server list and client format their values into SQL text and map rows through
 * Execute_Get or Execute_GetList. The full list and the criteria-based lookups run stored
 * procedures instead. GetTimeZoneInfoById chains GetTimeZoneById into GetTimeZoneInfoByTimeZone.
 * Instance creates the object on first access and keeps it in the inherited _instance field.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Entities;
using TimeZone = Entities.TimeZone;

namespace DAL
{
    public class TimeZoneDAL : ItemDAO<TimeZone, TimeZoneMaterializor>
    {
        #region Singleton

        protected TimeZoneDAL()
        {
        }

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

        #endregion

        public List<TimeZone> GetTimeZoneList()
        {
            // The cast to a null parameter list selects the stored-procedure overload of
            // Execute_GetList.
            return Execute_GetList("GetTimeZonesList", (List<SqlParameter>)null);
        }

        public TimeZoneInfo GetTimeZoneInfoById(int timezoneId)
        {
            var tz = GetTimeZoneById(timezoneId);
            return GetTimeZoneInfoByTimeZone(tz);
        }

        public TimeZoneInfo GetTimeZoneInfoByTimeZone(TimeZone tz)
        {
            TimeZoneInfo tzi;
            // These two DotNetName values are not looked up as system zones. Instead, a
            // fixed-offset zone is built from StandardBias. A null tz throws
            // NullReferenceException here.
            if ((tz.DotNetName == "Custom") || (tz.DotNetName == "Backup Server Time"))
            {
                var daylight_name = tz.FullName;
                var standard_name = tz.FullName;
                // The bias is negated to get the UTC offset. A StandardBias of 300 gives -05:00,
                // and -60 gives +01:00. The zone has no daylight rules, and FullName serves as its
                // id and both display names.
                var utc_offset_time_span = new TimeSpan(0, -(tz.StandardBias), 0);
                tzi = TimeZoneInfo.CreateCustomTimeZone(standard_name, utc_offset_time_span, daylight_name, standard_name);
            }
            else
            {
                // An unknown name throws TimeZoneNotFoundException, and it is not caught here.
                tzi = TimeZoneInfo.FindSystemTimeZoneById(tz.DotNetName);
            }
            return tzi;
        }

        public TimeZone GetTimeZoneById(int timezoneId)
        {
            // The id is an int, so it is formatted directly into the query text.
            const string query = @"SELECT timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias FROM ztimezone WITH (NOLOCK) WHERE timezone_id = {0}";
            return Execute_Get(string.Format(query, timezoneId));
        }

        public TimeZone GetTimeZoneByName(string timezoneName)
        {
            const string query = @"SELECT timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias FROM ztimezone WITH (NOLOCK) WHERE timezonename = '{0}'";
            // Quotes in the name are escaped before the name is placed inside the quoted literal.
            return Execute_Get(string.Format(query, Utils.EscapeSqlQuotes(timezoneName)));
        }

        public TimeZone GetTimeZoneByServerId(int serverId)
        {
            const string query = @"SELECT zt.timezone_id, zt.timezonename, zt.zoneinfoname, zt.timezonedotnetname, zt.standardbias, zt.daylightbias FROM ztimezone zt WITH (NOLOCK) JOIN servers s WITH (NOLOCK) ON s.timezone_id = zt.timezone_id WHERE s.server_id = {0}";
            return Execute_Get(string.Format(query, serverId));
        }

        /// <summary>
        /// With null or empty serverIds, no WHERE clause is added and isNegated has no effect, so
        /// zones for all servers are returned. With ids {1,2} and isNegated true, the clause
        /// becomes s.server_id NOT IN (...). DISTINCT lists a zone shared by several servers only
        /// once.
        /// </summary>
        public List<TimeZone> GetTimeZoneByServerIds(bool isNegated = false, params int[] serverIds)
        {
            string query = @"SELECT DISTINCT zt.* FROM ztimezone zt WITH (NOLOCK) JOIN servers s WITH (NOLOCK) ON s.timezone_id = zt.timezone_id "; 
            if (serverIds != null && serverIds.Length != 0)
            {
                query += @"WHERE s.server_id {0} IN ({1})";
            }
            var negated = isNegated ? "NOT" : "";
            return Execute_GetList(string.Format(query, negated, Extensions.ArrayOfIntegersToString(serverIds)));
        }

        public TimeZone GetTimeZoneByClientId(int client_id)
        {
            // The client's row is matched in the join condition, and the zone comes from that
            // client's server.
            const string query = @"SELECT zt.timezone_id, zt.timezonename, zt.zoneinfoname, zt.timezonedotnetname, zt.standardbias, zt.daylightbias FROM ztimezone zt WITH (NOLOCK) JOIN clients c WITH (NOLOCK) ON c.client_id = {0} JOIN servers s WITH (NOLOCK) ON c.server_id = s.server_id AND s.timezone_id = zt.timezone_id ";
            return Execute_Get(string.Format(query, client_id));
        }

        public Dictionary<int, TimeZone> GetServerTimezonesByAssetIds(Dictionary<string, QueryCriteriaItem> criteria)
        {
            var dbConnection = DbHelper.GetConnection(calledFrom: nameof(GetServerTimezonesByAssetIds));
            var ret = new Dictionary<int, TimeZone>();
            try
            {
                using (var dataReaderAdapter = DAL.ReportDAL.CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(dbConnection,
                    "UmpGetServerTimezonesByAssetIds",
                    "", criteria))
                {
                    while (dataReaderAdapter.Read())
                    {
                        // Plain casts mean a NULL in any of these columns throws
                        // InvalidCastException. ret.Add throws if the same asset_id comes back
                        // twice.
                        var assetId = (int) dataReaderAdapter["asset_id"];

                        var tz = new TimeZone()
                        {
                            Id = (int) dataReaderAdapter["timezone_id"],
                            FullName = (string) dataReaderAdapter["timezonename"],
                            ShortName = (string) dataReaderAdapter["zoneinfoname"],
                            DotNetName = (string) dataReaderAdapter["timezonedotnetname"],
                            StandardBias = (int) dataReaderAdapter["standardbias"],
                            DaylightBias = (int) dataReaderAdapter["daylightbias"]
                        };
                        ret.Add(assetId, tz);
                    }
                }
            }
            finally
            {
                dbConnection.Close();
            }

            return ret;
        }

        public List<TimeZone> GetReportServerTimezones(Dictionary<string, QueryCriteriaItem> criteria)
        {
            List<TimeZone>  res = new List<TimeZone>();

            var conn = DbHelper.GetConnection(calledFrom: nameof(GetReportServerTimezones));

            try
            {
                using (var dr = DAL.ReportDAL.CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(conn, "UmpGetReportServerTimezones", "", criteria))
                {
                    // MaxBiasDAL.GetMaxTimezoneBias uses this list to compute its lowest and
                    // highest base UTC offsets.
                    res = Execute_GetList(dr);
                }
            }
            finally
            {
                conn.Close();
            }

            return res;
        }
    }
}
