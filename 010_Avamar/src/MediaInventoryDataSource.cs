/*
 * Builds and runs the two SQL queries behind media inventory, through the base class's GetResult:
 * one for per-client backup bytes and one for storage capacity. Each result row becomes a plain
 * record. Instances come only from GetInstance, since the constructor is private. The collector
 * calls GetCapacityInfo and GetMediaInventoryClients, and both return an empty list rather than
 * null when the first result table has no rows.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Data;

namespace Avamar
{
    class MediaInventoryDataSource : AvamarDataSource
    {
        private MediaInventoryDataSource(AvamarProperties properties) : base(properties) { }
        
        /// <summary>
        /// Returns null when properties is null, when server, port, database or user name is empty,
        /// or when the base constructor throws, which is logged. A null password is replaced with
        /// an empty string on the caller's own properties object before construction.
        /// </summary>
        public static MediaInventoryDataSource GetInstance(AvamarProperties properties)
        {
            MediaInventoryDataSource dataSource = null;
            if (properties != null &&
                !string.IsNullOrEmpty(properties.Server) &&
                !string.IsNullOrEmpty(properties.Port) &&
                !string.IsNullOrEmpty(properties.Database) &&
                !string.IsNullOrEmpty(properties.UserName))
            {
                if (properties.Password == null)
                {
                    properties.Password = string.Empty;
                }

                try
                {
                    dataSource = new MediaInventoryDataSource(properties);
                }
                catch (Exception ex)
                {
                    dataSource = null;
                    Logger.LogDomError("Error while connecting to Avamar data base:'{0}'", ex.Message);
                }
            }
            return dataSource;
        }
        
        /// <summary>
        /// Only clients with at least one backup that sent data appear, because x1 drives the
        /// result and x2 is left-joined to it. Destination is 'Avamar' when server is 'Avamar' and
        /// ddr_hostname otherwise. IS NOT DISTINCT FROM lets rows with null OS, version or cid
        /// still match.
        /// </summary>
        private string GetMediaInventoryClientsSql(DateTime expirationDate)
        {
            // The base class formats the date, and it is written into the SQL text as a quoted
            // literal compared with Expiration.
            string expirationDateString = DateTimeToUTCString(expirationDate);

            // x1 sums bytes sent per client and destination from backups that sent data. x2 sums
            // bytes scanned from backups that have not yet expired, joined by client, destination,
            // client OS, client version and cid. COALESCE turns clients with no match into 0 bytes or the 'Unknown'
            // type.
            return "SELECT x1.client_name, x1.destination, COALESCE(x1.bytes_modified_sent, 0) bytes_modified_sent, COALESCE(x2.bytes_scanned, 0) bytes_scanned, x1.client_os, x1.client_ver, COALESCE(vc.client_type, 'Unknown') client_type " +
                "FROM( --query for byte count (per client, destination)\n" +
                $"SELECT {GetClientColumnName()} client_name, CASE WHEN server = 'Avamar' THEN server ELSE ddr_hostname END destination, SUM(bytes_modified_sent) bytes_modified_sent, client_os, client_ver, cid FROM v_activities_2 " +
                "WHERE type IN('On-Demand Backup', 'Scheduled Backup') " +
                "AND bytes_modified_sent > 0 " +
                $"GROUP BY {GetClientColumnName()}, destination, client_os, client_ver, cid " +
                ") x1 " +
                "LEFT JOIN ( --query for bytes retained (per client, destination)\n" +
                $"SELECT {GetClientColumnName()} client_name, CASE WHEN server = 'Avamar' THEN server ELSE ddr_hostname END destination, SUM(bytes_scanned) bytes_scanned, client_os, client_ver, cid FROM v_activities_2 " +
                $"WHERE Expiration >= '{expirationDateString}' " +
                "AND  type IN('On-Demand Backup', 'Scheduled Backup') " +
                $"GROUP BY {GetClientColumnName()}, destination, client_os, client_ver, cid " +
                ") x2 on x2.client_name = x1.client_name and x2.destination = x1.destination " +
                "and x2.client_os IS NOT DISTINCT FROM x1.client_os and x2.client_ver IS NOT DISTINCT FROM x1.client_ver and x2.cid IS NOT DISTINCT FROM x1.cid " +
                "LEFT JOIN v_clients_2 vc ON x1.cid = vc.cid";
        }

        /// <summary>
        /// Combines the latest snapshot of each space view. Host rows use the host name as both
        /// pool and volume, scale GiB to MB and treat utilization as a percentage: 10 GiB at 25
        /// gives 10240 MB capacity and 10240 / 100 * 25 = 2560 MB used. Node rows name pools NODE_n
        /// and volumes DISKn, and each disk gets its node's highest utilization at that time. UNION
        /// drops duplicate rows, and results are sorted by pool, then volume.
        /// </summary>
        private string GetCapacitySql()
        {
            return "SELECT DISTINCT ddr_hostname AS pool_name, ddr_hostname AS volume_name, capacity_gib * 1024 / 100 * utilization AS used_mb, capacity_gib * 1024 AS capacity_mb FROM public.v_ddr_node_space WHERE date_time = (SELECT MAX(date_time) FROM public.v_ddr_node_space) " +
                "UNION " +
                "SELECT('NODE_' || CAST(node AS VARCHAR(4))) AS pool_name, ('DISK' || CAST(disk AS VARCHAR(4))) AS volume_name, capacity_mb / 100 * (SELECT MAX(utilization) FROM v_node_space vns1 WHERE vns1.date_time=vns.date_time AND vns1.node = vns.node) AS used_mb, capacity_mb FROM public.v_node_space vns WHERE date_time = (SELECT MAX(date_time) FROM public.v_node_space) " +
                "ORDER BY pool_name, volume_name ";
        }

        /// <summary>
        /// Each non-null row of the first table becomes one client record; null rows are dropped.
        /// </summary>
        public List<AvamarMediaInventoryClient> GetMediaInventoryClients(DateTime expirationDate)
        {
            Logger.LogInfo("Getting Media Inventory Clients");

            var resultList = new List<AvamarMediaInventoryClient>();
            var result = GetResult(
                    GetMediaInventoryClientsSql(expirationDate),
                    "MediaInventoryClientsTag",
                    "MediaInventoryCapture");
            var numRows = 0;

            if (result.Tables != null && result.Tables.Count > 0 && result.Tables[0].Rows != null && result.Tables[0].Rows.Count > 0)
            {
                numRows = result.Tables[0].Rows.Count;

                foreach (DataRow row in result.Tables[0].Rows)
                {
                    var ci = GetMediaInventoryClient(row);
                    if (ci != null)
                    {
                        resultList.Add(ci);
                    }
                }
            }

            // The logged count is the table's row count, so it still includes any rows dropped as
            // null.
            Logger.LogInfo("Number of Media Inventory Clients returned is: {0}", numRows);
            return resultList;
        }

        /// <summary>
        /// Same shape as GetMediaInventoryClients, over the capacity query; null rows are dropped.
        /// </summary>
        public List<AvamarCapacityInfo> GetCapacityInfo()
        {
            Logger.LogInfo("Getting Capacity Data");

            var resultList = new List<AvamarCapacityInfo>();
            var result = GetResult(
                    GetCapacitySql(),
                    "CapacityInfoTag",
                    "MediaInventoryCapture");
            var numRows = 0;

            if (result.Tables != null && result.Tables.Count > 0 && result.Tables[0].Rows != null && result.Tables[0].Rows.Count > 0)
            {
                numRows = result.Tables[0].Rows.Count;

                foreach (DataRow row in result.Tables[0].Rows)
                {
                    var ci = GetCapacityRecord(row);
                    if (ci != null)
                    {
                        resultList.Add(ci);
                    }
                }
            }

            Logger.LogInfo("Number of capacity records returned is: {0}", numRows);
            return resultList;
        }

        private AvamarMediaInventoryClient GetMediaInventoryClient(DataRow row)
        {
            if (row == null)
            {
                Logger.LogWarn("Unexpected null data row");
                return null;
            }

            var result = new AvamarMediaInventoryClient();
           
            result.ClientName = GetDBStringValue(row, "client_name");
            result.MediaPoolName = GetDBStringValue(row, "destination");
            // Byte columns are read as double and cast to long, which drops any fraction.
            result.ByteCount = (long)this.GetDBValue<double>(row, "bytes_modified_sent");
            result.BytesRetained = (long)this.GetDBValue<double>(row, "bytes_scanned");
            result.ClientOs = GetDBStringValue(row, "client_os");
            result.ClientVersion = GetDBStringValue(row, "client_ver");
            result.ClientType = GetDBStringValue(row, "client_type");

            // A null version, or one equal to "Unknown" in any letter case, is replaced by the
            // client type: version "UNKNOWN" with type T becomes T.
            if (result.ClientVersion?.Equals(AvamarConstants.UNKNOWN, StringComparison.InvariantCultureIgnoreCase) ?? true)
                result.ClientVersion = result.ClientType;

            return result;
        }

        /// <summary>
        /// The cast applies before the multiplications, so megabytes are cut to a whole number
        /// first: 1.5 MB becomes 1 MB, giving 1,048,576 bytes. A null row yields null, which
        /// callers skip.
        /// </summary>
        private AvamarCapacityInfo GetCapacityRecord(DataRow row)
        {
            if (row == null)
            {
                Logger.LogWarn("Unexpected null data row");
                return null;
            }

            return new AvamarCapacityInfo()
            {
                PoolName = GetDBStringValue(row, "pool_name"),
                VolumeName = GetDBStringValue(row, "volume_name"),
                UsedBytes = (long)this.GetDBValue<double>(row, "used_mb") * 1024 * 1024,
                CapacityBytes = (long)this.GetDBValue<double>(row, "capacity_mb") * 1024 * 1024
            };
        }
    }
}
