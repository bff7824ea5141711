/*
 * Saves one fired run of the storage utilization and growth alert. The incoming states are
 * narrowed to those pulled on the current UTC day and reduced to one per resource, where the
 * latest pull wins. They are then copied into a DataTable laid out as a table-valued parameter and
 * passed with the alert XML to the AlertsStorageUGDAL singleton, which reports back the new run id
 * and the number of rows inserted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Entities;

namespace BLL.Alerting
{
    public class AlertStorageUGImpl : IAlert
    {
        private readonly DAL.AlertsStorageUGDAL _dal;
        public List<AlertStorageUGState> States { get; } = new List<AlertStorageUGState>();

        public AlertStorageUGImpl()
        {
            _dal = DAL.AlertsStorageUGDAL.Instance;
        }

        public int AlertConfigId { get; set; }
        public int AlertStorageUGId { get; set; }
        public DateTime InsertionTimeUtc { get; set; }
        public string AlertName { get; set; }
        public int AlertId { get; set; }

        /// <summary>
        /// Returns -1 with rowsInserted left at 0 and no database call when no state qualifies;
        /// otherwise returns the id the DAL produced, also kept in AlertStorageUGId. The XML text
        /// is passed through unchanged, so it may describe states that this filtering drops.
        /// </summary>
        public int SaveFiredAlertRun(int alertConfigId, string xmlPresentation, IEnumerable<AlertStorageUGState> rawStates, out int rowsInserted)
        {
            rowsInserted = 0;

            // keep only today's rows (using UTC date from LastPulledDateUtc)
            var todayUtc = DateTime.UtcNow.Date;
            // Null input, null entries and states without a pull time are dropped; the stored date
            // is compared as is, so a row pulled at 23:59 UTC the previous day is excluded even
            // when it is a minute old.
            var todaysStates = rawStates == null
                ? new List<AlertStorageUGState>()
                : rawStates
                    .Where(s => s != null &&
                                s.LastPulledDateUtc.HasValue &&
                                s.LastPulledDateUtc.Value.Date == todayUtc)
                    .ToList();

            if (todaysStates.Count == 0)
                return -1;

            // de-dup: keep the most recent LastPulledDateUtc per resource
            var dedup = new Dictionary<string, AlertStorageUGState>(StringComparer.OrdinalIgnoreCase);
            // Keys compare case-insensitively, so the same server, product and tier with storage
            // type Disk and DISK count as one resource.
            foreach (var st in todaysStates)
            {
                var key = BuildStateKey(st.ServerId, st.ProductId, st.TierId, st.StorageType, st.StorageName);

                if (!dedup.TryGetValue(key, out var existing))
                {
                    dedup[key] = st;
                    continue;
                }

                // choose the newer LastPulledDateUtc
                var existingPull = existing.LastPulledDateUtc ?? DateTime.MinValue;
                var candidatePull = st.LastPulledDateUtc ?? DateTime.MinValue;

                // Only a strictly newer pull replaces the kept state. For example, pulls at 08:00
                // then 09:00 keep the 09:00 row, and a second 09:00 row is ignored.
                if (candidatePull > existingPull)
                {
                    dedup[key] = st;
                }
            }


            // Dictionary enumeration order is not guaranteed, so rows reach the DAL in no
            // particular order.
            var finalStates = dedup.Values.ToList();

            // build TVP
            var states = BuildStatesTvp(finalStates);

            // use UTC for insertion time
            var insertionTimeUtc = DateTime.UtcNow;

            // call DAL: fills in the AlertStorageUGId and rowsInserted
            var alertStorageUGId = 0;
            _dal.InsertFiredAlerts(alertConfigId, insertionTimeUtc, xmlPresentation, states, out alertStorageUGId, out rowsInserted);
            AlertStorageUGId = alertStorageUGId;

            return AlertStorageUGId;
        }


        /// <summary>
        /// Joins the five parts with '|' separators, e.g. server 5, product 2, tier 1, type Disk,
        /// name vol1 gives 5|2|1|Disk|vol1. A null type or name becomes empty, so null and empty
        /// map to the same key.
        /// </summary>
        private static string BuildStateKey(int serverId, int productId, int tierId, string storageType, string storageName)
        {
            var st = storageType ?? string.Empty;
            var sn = storageName ?? string.Empty;

            return serverId.ToString() + "|" + productId.ToString() + "|" + tierId.ToString() + "|" + st + "|" + sn;
        }


        private static DataTable BuildStatesTvp(IEnumerable<AlertStorageUGState> states)
        {
            var tvp = new DataTable();

            // For a SQL Server table-valued parameter, columns bind by position, so this column
            // order matters, not the order in which row values are assigned below.
            tvp.Columns.Add("alert_date_utc", typeof(DateTime));
            tvp.Columns.Add("server_id", typeof(int));
            tvp.Columns.Add("product_id", typeof(int));
            tvp.Columns.Add("tier_id", typeof(int));
            tvp.Columns.Add("storage_type", typeof(string));
            tvp.Columns.Add("storage_name", typeof(string));
            tvp.Columns.Add("last_pulled_date_utc", typeof(DateTime));
            tvp.Columns.Add("utilization_percent", typeof(decimal));
            tvp.Columns.Add("growth_percent", typeof(decimal));
            tvp.Columns.Add("growth_days", typeof(int));
            tvp.Columns.Add("used_bytes", typeof(long));
            tvp.Columns.Add("capacity_bytes", typeof(long));

            // A null sequence yields a table with all columns and no rows.
            if (states != null)
            {
                foreach (var s in states)
                {
                    var r = tvp.NewRow();

                    // alert_date_utc comes from the state's insertion time, falling back to now
                    r["alert_date_utc"] = (s.InsertionTimeUtc == default(DateTime)) ? DateTime.UtcNow : s.InsertionTimeUtc;

                    r["server_id"] = s.ServerId;
                    r["product_id"] = s.ProductId;
                    r["tier_id"] = s.TierId;
                    // Null strings and null numbers are stored as DBNull, so each column of each
                    // row holds either a value or an explicit null.
                    r["storage_type"] = (object)s.StorageType ?? DBNull.Value;
                    r["storage_name"] = (object)s.StorageName ?? DBNull.Value;
                    if (s.LastPulledDateUtc.HasValue) r["last_pulled_date_utc"] = s.LastPulledDateUtc.Value; else r["last_pulled_date_utc"] = DBNull.Value;
                    r["utilization_percent"] = s.UtilizationPercent.HasValue ? (object)s.UtilizationPercent.Value : DBNull.Value;
                    r["growth_percent"] = s.GrowthPercent.HasValue ? (object)s.GrowthPercent.Value : DBNull.Value;
                    r["growth_days"] = s.GrowthDays.HasValue ? (object)s.GrowthDays.Value : DBNull.Value;
                    r["capacity_bytes"] = s.CapacityBytes.HasValue ? (object)s.CapacityBytes.Value : DBNull.Value;
                    r["used_bytes"] = s.UsedBytes.HasValue ? (object)s.UsedBytes.Value : DBNull.Value;

                    tvp.Rows.Add(r);
                }
            }

            return tvp;
        }
    }
}
