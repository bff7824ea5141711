/*
 * Keeps report DataSets in memory so that a later request for the same report with matching
 * criteria can reuse them instead of querying again. Only reports whose GUID appears in the
 * constructor's list are stored or looked up. Every lookup first prunes the cache: entries older
 * than an hour are dropped, and at most every six minutes the backup log is checked so entries
 * tied to servers with new backups can be discarded.
 */
using Common;
using Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public sealed class MemCache
    {
        /// <summary>
        /// One cached result: the report it belongs to, the criteria it was produced with, the
        /// data, and when it was stored, which drives the one-hour expiry.
        /// </summary>
        private struct MemCachedReport
        {
            public Guid reportGUID;
            public Dictionary<string, QueryCriteriaItem> reportCriteria;
            public DataSet dataSet;
            public DateTime cachedTime;
        }

        private List<MemCachedReport> memCachedReports;
        private List<string> guidsOfCacheableReports;

        /// <summary>
        /// Start of the window checked against the backup log; moved forward each time that check
        /// runs.
        /// </summary>
        private DateTime lastDatabaseFetchTime;

        public MemCache(List<string> guids)
        {
            memCachedReports = new List<MemCachedReport>();
            guidsOfCacheableReports = guids;
            lastDatabaseFetchTime = DateTime.Now;
        }

        #region Memory Cached Reports

        /// <summary>
        /// Compares the GUID text case-insensitively, so upper- or lower-case entries in the
        /// constructor list both match.
        /// </summary>
        private bool IsCacheableReport(Guid reportGuid)
        {
            string guid = reportGuid.ToString();

            foreach (string temp in guidsOfCacheableReports)
            {
                if (string.Equals(temp, guid, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Non-cacheable reports are ignored without notice. No check is made for an existing entry
        /// with equal criteria, so repeated adds pile up, and FindDataSet returns whichever
        /// matching entry comes first in the list.
        /// </summary>
        public void AddReport(Guid reportGUID, Dictionary<string, QueryCriteriaItem> reportCriteria, DataSet dataSet)
        {
            // Check if the report is a memory cacheable report.
            if (IsCacheableReport(reportGUID))
            {
                MemCachedReport memc = new MemCachedReport();
                memc.reportGUID = reportGUID; // Guid of the report.
                memc.reportCriteria = reportCriteria; // Report criteria.
                // The DataSet is copied, so later changes to the caller's DataSet do not alter the
                // cached one; the criteria dictionary, by contrast, is kept as the same object the
                // caller passed.
                memc.dataSet = dataSet.Copy();
                memc.cachedTime = DateTime.Now; // Record when we cache the dataset.
                memCachedReports.Add(memc);
            }
        }

        /// <summary>
        /// Returns null for non-cacheable reports or when nothing matches. On a hit it returns the
        /// cached DataSet object itself, not a copy, so a caller that modifies it changes the cache
        /// too.
        /// </summary>
        public DataSet FindDataSet(Guid reportGUID, Dictionary<string, QueryCriteriaItem> reportCriteria)
        {
            if (!IsCacheableReport(reportGUID))
            {
                return null;
            }

            DoTimeRelatedMaintenance();
            DoDatabaseRelatedMaintanence();

            // Tell them if we can find the re-usable dataset or not.
            foreach (MemCachedReport memCachedReport in memCachedReports)
            {
                if (memCachedReport.reportGUID == reportGUID
                    && EqualCriteria(memCachedReport.reportCriteria, reportCriteria))
                {
                    Log.Info("Using mem cached report, report GUID = " + memCachedReport.reportGUID);
                    return memCachedReport.dataSet;
                }
            }
            return null;
        }

        //Each entry is removed from list when

        #region Maintenance
        //modified time > 1 hr
        private void DoTimeRelatedMaintenance()
        {
            // A first pass only looks for any entry past 3600 seconds, so the list is rebuilt only
            // when something has actually expired.
            bool maintanenceNeeded = false;

            foreach (MemCachedReport memCachedReport in memCachedReports)
            {
                if ((DateTime.Now - memCachedReport.cachedTime).TotalSeconds > 3600)
                {
                    maintanenceNeeded = true;
                    break;
                }
            }

            if (maintanenceNeeded)
            {
                List<MemCachedReport> oldMemCachedReports = new List<MemCachedReport>();

                foreach (MemCachedReport memCachedReport in memCachedReports)
                {
                    if ((DateTime.Now - memCachedReport.cachedTime).TotalSeconds > 3600)
                    {
                        continue;
                    }
                    oldMemCachedReports.Add(memCachedReport);
                }
                memCachedReports = oldMemCachedReports;
            }

        }

        // another backup job pending on a backup server in the criteria set

        private void DoDatabaseRelatedMaintanence()
        {
            // Skipped when the cache is empty, so an idle cache never queries the database.
            if (memCachedReports.Count == 0)
            {
                return;
            }

            int seconds = (int)(DateTime.Now - lastDatabaseFetchTime).TotalSeconds;
            // Runs at most once per 360 seconds. The elapsed seconds also size the look-back
            // window: with 400 seconds since the last check, the query asks for backups inserted
            // in the last 400 seconds, so consecutive checks cover adjacent periods.
            if (seconds < 360)
            {
                return;
            }

            lastDatabaseFetchTime = DateTime.Now;

            List<int> backupServers = new List<int>();
            SqlConnection cnn = DbHelper.GetConnection(null, "DoDatabaseRelatedMaintanence");
            using (cnn)
            {
                string query = "SELECT DISTINCT server_id "
                             + "FROM backuplog WITH (NOLOCK) "
                             + "WHERE insertiontime > DATEADD(second, -" + seconds.ToString() + ", GETDATE())";

                using (SqlDataReader reader = DbHelper.ExecuteReader(cnn, query))
                {
                    while (reader.Read())
                    {
                        int serverId = (int)reader[0];
                        backupServers.Add(serverId);
                    }
                }
            }

            // No recent backups means no entry is affected, so the cache is left as it is.
            if (backupServers.Count == 0)
            {
                return;
            }


            List<MemCachedReport> oldMemCachedReports = new List<MemCachedReport>();

            foreach (MemCachedReport memCachedReport in memCachedReports)
            {
                bool foundServer = false;
                int backupServerCount = 0;

                foreach (KeyValuePair<string, QueryCriteriaItem> keyValuePair in memCachedReport.reportCriteria)
                {
                    if (keyValuePair.Value.Name.Equals("BackupServers"))
                    {
                        foreach (int backupServerId in keyValuePair.Value.Values)
                        {
                            backupServerCount++;
                            if (backupServers.Contains(backupServerId))
                            {
                                foundServer = true;
                            }
                        }
                    }

                }
                // An entry survives only if its criteria name at least one backup server and none
                // of those servers logged a new backup. Entries with no BackupServers criterion,
                // or an empty one, are dropped whenever any server logged a backup.
                if ((backupServerCount != 0) && (!foundServer))
                {
                    oldMemCachedReports.Add(memCachedReport);
                }

            }
            memCachedReports = oldMemCachedReports;
        }
        #endregion Maintenance

        /// <summary>
        /// Criteria match when both dictionaries hold the same keys and every item agrees. Date
        /// bounds compare only their first value and match within an hour, e.g. 10:00 and 10:45
        /// match but 10:00 and 11:30 do not; their IsNegated and value count are not compared.
        /// Other items need equal counts, equal IsNegated and equal values by ToString in the same
        /// order, so [1, 2] and [2, 1] differ.
        /// </summary>
        private static bool EqualCriteria(Dictionary<string, QueryCriteriaItem> criteria1, Dictionary<string, QueryCriteriaItem> criteria2)
        {
            if (criteria1.Count != criteria2.Count)
            {
                return false;
            }

            foreach (KeyValuePair<string, QueryCriteriaItem> keyValuePair in criteria1)
            {
                if (!criteria2.ContainsKey(keyValuePair.Key))
                {
                    return false;
                }


                // Get the corresponding criteria.
                QueryCriteriaItem itemCriteria = criteria2[keyValuePair.Key];

                // Compare
                if (keyValuePair.Value.Name == "FromDatetime" || keyValuePair.Value.Name == "ToDatetime"
                    ||
                    keyValuePair.Value.Name == "FromBackupDay" || keyValuePair.Value.Name == "ToBackupDay"
                    )
                {
                    if (Math.Abs(((DateTime)itemCriteria.Values[0]
                        - (DateTime)keyValuePair.Value.Values[0]).TotalSeconds) > 3600)
                    {
                        return false;
                    }
                }
                else
                {

                    if (keyValuePair.Value.Values.Count != itemCriteria.Values.Count)
                    {
                        return false;
                    }

                    if (keyValuePair.Value.IsNegated != itemCriteria.IsNegated)
                    {
                        return false;
                    }
                    for (int i = 0; i < keyValuePair.Value.Values.Count; i++)
                    {
                        if (keyValuePair.Value.Values[i].ToString() != itemCriteria.Values[i].ToString())
                        {
                            return false;
                        }

                    }
                }
            }
            return true;
        }
        #endregion Memory Cached Reports

    }
}
