using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Common;
using Entities;

namespace DAL
{
    /// <summary>
    /// In-process report cache that is not thread-safe; entries are dropped after an hour, or when
    /// backuplog shows new rows for their servers.
    /// </summary>
    public sealed class MemCache
    {
        private struct MemCachedReport
        {
            public Guid reportGUID;
            public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> reportCriteria;
            public DataSet dataSet;
            public DateTime cachedTime;
        }

        private List<MemCachedReport> memCachedReports;
        private List<String> guidsOfCacheableReports;
        private DateTime lastDatabaseFetchTime; // time of last processing of backuplog

        public MemCache(List<String> guids)
        {
            memCachedReports = new List<MemCachedReport>();
            guidsOfCacheableReports = guids;
            lastDatabaseFetchTime = DateTime.Now;
        }

        private bool IsCacheableReport(Guid reportGuid)
        {
            string reportGuidText = reportGuid.ToString();

            foreach (string guid in guidsOfCacheableReports)
            {
                // The GUID list entries may use any casing; both "D" format text forms compare
                // equal.
                if (String.Equals(guid, reportGuidText, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public void AddReport(Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> reportCriteria, DataSet dataSet)
        {
            // Add report to mem cache, but only if it is a report that we have decided should be cached
            if (IsCacheableReport(reportGUID))
            {
                MemCachedReport memCachedReport = new MemCachedReport();
                memCachedReport.reportGUID = reportGUID;
                memCachedReport.reportCriteria = reportCriteria;
                // Stores a copy, so later changes the caller makes to dataSet do not reach the
                // cache.
                memCachedReport.dataSet = dataSet.Copy();
                memCachedReport.cachedTime = DateTime.Now;
                memCachedReports.Add(memCachedReport);
            }
        }

        public DataSet FindDataSet(Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> reportCriteria)
        {
            DataSet ret;

            // Is this a cacheable report?
            if (IsCacheableReport(reportGUID) == false)
            {
                return null;
            }

            // Do all time-related and database related cache maintenance
            DoTimeRelatedMaintenance();
            // Maintenance runs only on lookups of cacheable reports; nothing is evicted between
            // lookups.
            DoDatabaseRelatedMaintanence();

            // Find the right cached report
            foreach (MemCachedReport memCachedReport in memCachedReports)
            {
                if (memCachedReport.reportGUID == reportGUID && EqualCriteria(memCachedReport.reportCriteria, reportCriteria))
                {
                    // Found the report with matching guid and report criteria
                    Log.Info("Using mem cached report, report GUID = " + memCachedReport.reportGUID.ToString());
                    // Returns the cached instance itself, so a caller that modifies it changes
                    // what later hits receive.
                    return memCachedReport.dataSet;
                }
            }

            return null; // No matching cached report was found
        }

        private void DoTimeRelatedMaintenance()
        {
            // Find out if there are any cached reports that are older than one hour
            bool anyReportsToDelete = false;
            foreach (MemCachedReport memCachedReport in memCachedReports)
            {
                // Reports older than 3600 seconds are expired; the first pass only checks whether
                // rebuilding the list is needed.
                if ((DateTime.Now - memCachedReport.cachedTime).TotalSeconds > 3600)
                {
                    anyReportsToDelete = true;
                    break;
                }
            }

            if (anyReportsToDelete)
            {
                // We need to delete old cached reports. Make a new list with the ones we want to keep,
                // then replace old list with new list.
                List<MemCachedReport> tmp = new List<MemCachedReport>();

                foreach (MemCachedReport memCachedReport in memCachedReports)
                {
                    if ((DateTime.Now - memCachedReport.cachedTime).TotalSeconds <= 3600)
                    {
                        tmp.Add(memCachedReport);
                    }
                }

                memCachedReports = tmp;
            }
        }

        private void DoDatabaseRelatedMaintanence()
        {
            if (memCachedReports.Count == 0)
            {
                // No reports to maintain / keep, so just return
                return;
            }

            // Truncated to whole seconds; the same count is used as the backuplog window, so a 400
            // s gap queries rows inserted in the last 400 s.
            int secondsSinceLastMaintanence = (int)((DateTime.Now - lastDatabaseFetchTime).TotalSeconds);

            // The database is checked at most once every 360 seconds.
            if (secondsSinceLastMaintanence < 360)
            {
                // Not time yet to do database maintenance
                return;
            }

            // Updated before the query, so a failed query still postpones the next check by 6
            // minutes.
            lastDatabaseFetchTime = DateTime.Now;

            // Find out which backup servers have had their backuplog tables updated since the time of the last database maintanence
            List<int> backupServersWithNewData = new List<int>();

            SqlConnection connect = DbHelper.GetConnection(null, "DoDatabaseRelatedMaintanence");
            try
            {
                // The seconds value is an int computed here, so concatenating it into SQL injects
                // no outside text.
                using (SqlDataReader reader = DbHelper.ExecuteReader(connect, "SELECT DISTINCT server_id FROM backuplog WITH (NOLOCK) WHERE insertiontime > DATEADD(second, -" + secondsSinceLastMaintanence.ToString() + ", GETDATE())"))
                {
                    while (reader.Read())
                    {
                        // The cast assumes server_id is a non-null INT column; any other type
                        // throws InvalidCastException.
                        int serverId = (int)reader[0];
                        backupServersWithNewData.Add(serverId);
                    }
                }
            }
            finally
            {
                connect.Close();
            }

            if (backupServersWithNewData.Count == 0)
            {
                // No backup servers with new backuplog updates. If there are no new data for any
                // backup server, the cached reports are still valid and needs no maintenance
                return;
            }

            // Find out which cached reports to delete. 
            List<MemCachedReport> tmp = new List<MemCachedReport>();

            // Loop over all cached reports
            foreach (MemCachedReport memCachedReport in memCachedReports)
            {
                // Settings
                bool backupServerMatch = false;
                int numberOfBackupServersInReport = 0;

                //
                // Find out if report has server-specific settings, and in thet case, find out if they match the updated ones
                //
                foreach (KeyValuePair<string, QueryCriteriaItem> item in memCachedReport.reportCriteria)
                {
                    if (item.Value.Name.Equals("BackupServers"))
                    {
                        // Found item with name "BackupServers", so this report depends on Backup Server
                        // Go through all backup servers in this report
                        foreach (int backupserver in item.Value.Values)
                        {
                            numberOfBackupServersInReport++;
                            if (backupServersWithNewData.Contains(backupserver))
                            {
                                // Found a backup server in the report that also appears in the list of backup
                                //  servers that does have changes in the backuplog table => cached report is outdated
                                backupServerMatch = true;
                            }
                        }
                    }
                }

                // Reports with no BackupServers criterion depend on every server, so they are
                // dropped whenever any server has new data.
                if (numberOfBackupServersInReport != 0 && !backupServerMatch)
                {
                    //
                    // This report is still ok, since none of the backup servers specified in this report matched
                    // the ones in the list that do have changes. Reports without backup servers cover all of them.
                    // 
                    tmp.Add(memCachedReport);
                }
            }

            memCachedReports = tmp;
        }

        private static bool EqualCriteria(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria1, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria2)
        {
            if (criteria1.Count != criteria2.Count)
            {
                return false;
            }

            foreach (KeyValuePair<string, QueryCriteriaItem> item in criteria1)
            {
                if (!criteria2.ContainsKey(item.Key))
                {
                    return false;
                }

                QueryCriteriaItem item2 = criteria2[item.Key];

                if (item.Value.Name == "FromDatetime" || item.Value.Name == "ToDatetime" || item.Value.Name == "FromBackupDay" || item.Value.Name == "ToBackupDay")
                {
                    // Special case for a time. One hour difference is acceptable for cached reports
                    if (Math.Abs((item.Value.Values[0] - item2.Values[0]).TotalSeconds) > 3600)
                    {
                        return false;
                    }
                }
                else
                {
                    // All other fields must be exact

                    if (item.Value.Values.Count != item2.Values.Count)
                    {
                        return false;
                    }

                    if (item.Value.IsNegated != item2.IsNegated)
                    {
                        return false;
                    }

                    // Go through all values
                    for (int i = 0; i < item.Value.Values.Count; i++)
                    {
                        // Values are compared by their string form, in order, so the same set
                        // listed in a different order does not match.
                        if (item.Value.Values[i].ToString() != item2.Values[i].ToString())
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
