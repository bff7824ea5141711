using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DAL.AlertCalculationDAL;
using Entities;

namespace DAL.AlertCalculationDAL
{
    /// <summary>
    /// DAL class providing methods to support the Details window of UMP.
    /// </summary>
    public class BackupErrorMessageAndCodeDAL
    {
        public struct BackupJobErrorInfo
        {
            #pragma warning disable 1591
            public string ErrorMessage;
            public string ErrorCode;
            public bool isTriggered;
            public bool isIgnored;

            public BackupJobErrorInfo(string message, string code, bool isTriggered = false, bool isIgnored = false)
            {
                ErrorMessage = message;
                ErrorCode = code;
                this.isTriggered = isTriggered;
                this.isIgnored = isIgnored;
            }
        #pragma warning restore 1591
        }


        /// <summary>
        /// Method to get the Error Message and Error Codes for a specified alert state's backups
        /// </summary>
        /// <param name="criteria">dictionary FreeFormFilterCriteria, specifically to look for ErrorSet_AlwaysGreen and ErrorSet_AlwaysRed</param>
        /// <param name="firedAlertBackups">Dictionary of aasb_id aasb object, filtered down to just those that fired for the alert being shown</param>
        /// <returns>dictionary of aasb_ids to a list of BackupJobErrorInfo structs</returns>
        public static Dictionary<int, List<BackupJobErrorInfo>> GetErrorMessagesAndCodesForBackups(Dictionary<string, Entities.QueryCriteriaItem> criteria, Dictionary<int, AlertStateBackups> firedAlertBackups)
        {
            string[] errorSetCriteria =
                { "ErrorSet_AlwaysGreen", "ErrorSet_AlwaysRed" };
            Dictionary<string, int> toFilterBy = new Dictionary<string, int>();
            foreach (string criterion in errorSetCriteria)
            {
                int bitSum = 0;
                if (criteria.ContainsKey(criterion))
                {
                    List<object> values = criteria[criterion].Values?.ToList();
                    if (values != null && values.Count > 0)
                    {
                        int.TryParse(values.First().ToString(), out bitSum);
                    }
                }
                toFilterBy.Add(criterion, bitSum);
            }

            Dictionary<int, List<BackupJobErrorInfo>> errorInfoPerAasbId = new Dictionary<int, List<BackupJobErrorInfo>>();

            //HERE, it would be more accurate to use a set of backups (to eliminate duplicates), but a key idea with the AlertAssetStateBackups
            //object is preserving trigger information for backups that could be in multiple error sets.
            foreach (KeyValuePair<int,AlertStateBackups> kvp in firedAlertBackups)
            {
                //get backup_ids into query
                StringBuilder query = new StringBuilder("CREATE TABLE #tempbackups");
                query.AppendLine("(backup_id BIGINT)");
                foreach (long backup_id in kvp.Value.Backups.Keys)
                {
                    query.AppendLine("INSERT INTO #tempbackups (backup_id) VALUES (");
                    query.AppendLine(backup_id + ")");
                }

                query.AppendLine("EXEC UmpGetErrorMessagesAndCodesForBackups");
                query.AppendLine("DROP TABLE #tempbackups");

                var queryRead = DbHelper.ExecuteReaderEx(DbHelper.GetConnection(null, "GetErrorMessagesAndCodesForBackups"), query.ToString());
                while (queryRead.Read())
                {
                    string errorMessageText, errorCode;
                    errorMessageText = queryRead.GetString("messagetext");
                    errorCode = queryRead.GetString("proprietaryerrorcode");
                    int forBitwiseCompare = queryRead.GetInt32("errorset");
                    if (errorInfoPerAasbId.ContainsKey(kvp.Key))
                    {
                        errorInfoPerAasbId[kvp.Key].Add(new BackupJobErrorInfo(errorMessageText, errorCode, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysRed"]) != 0, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysGreen"]) != 0));
                    }
                    else
                    {
                        errorInfoPerAasbId.Add(kvp.Key, new List<BackupJobErrorInfo>{new BackupJobErrorInfo(errorMessageText, errorCode, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysRed"]) != 0, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysGreen"]) != 0)});
                    }
                }
            }

            return errorInfoPerAasbId;
        }

        /// <summary>
        /// Method to get the Backup_IDs for a given alert state's backups
        /// </summary>
        /// <param name="criteria">dictionary FreeFormFilterCriteria, specifically to get start and end datetime of the Backups criteria</param>
        /// <param name="alertAssetState">Dictionary, guid to alertAssetState objects. These are all alert states for one alert, filtered to the level that this alert is firing at.</param>
        public static void GetBackupIdsForBackups(Dictionary<string, Entities.QueryCriteriaItem> criteria, ref Dictionary<string, AlertAssetState> alertAssetState)
        {
            //get start & end datetimes from criteria
            string fromDatetime = getStringValueFromCriteria("FromDatetime", criteria)?.Replace("'", "''");
            string toDatetime = getStringValueFromCriteria("ToDatetime", criteria)?.Replace("'", "''");

            //Get the backup ids & details for each alert asset state
            foreach (KeyValuePair<string, AlertAssetState> kvp in alertAssetState)
            {
                if(kvp.Value.BackupJob != null)
                {
                    List<AlertAssetStateBackupDetail> results = new List<AlertAssetStateBackupDetail>();
                    foreach (var job in kvp.Value.BackupJob.Take(1))
                    {
                        StringBuilder query = new StringBuilder($"EXEC GetBackupIdsForBackups @server_id = {kvp.Value.ServerId}, @client_id = {kvp.Value.ClientId}, @target_id = {kvp.Value.AssetId}, @beginDatetime = '{fromDatetime}', @endDatetime = '{toDatetime}'");
                        var data = DbHelper.ExecuteReaderEx(DbHelper.GetConnection(null, "GetBackupIdsForBackups"), query.ToString());
                        while (data.Read())
                        {
                            long backupId = data.GetInt64("backup_id");
                            string serverName = data.GetString("serverfqname");
                            string clientName = data.GetString("clientfqname");
                            string preferredAssetName = data.GetString("preferredassetname");
                            string jobDateTime = data.GetDateTime("jobdatetimelocal").ToString();

                            results.Add(new AlertAssetStateBackupDetail
                            {
                                ServerName = serverName,
                                ClientName = clientName,
                                TargetName = preferredAssetName,
                                BackupId = backupId,
                                JobDateTime = jobDateTime
                            });
                        }
                    }
                    kvp.Value.BackupJob.RemoveAll(a => a.BackupId == 0);
                    kvp.Value.BackupJob.AddRange(results);
                }
            }
        }

        private static string getStringValueFromCriteria(string criteriaName, Dictionary<string, Entities.QueryCriteriaItem> criteria)
        {
            string output;
            if (criteria.ContainsKey(criteriaName))
            {
                List<object> values = criteria[criteriaName].Values?.ToList();
                if (values != null && values.Count > 0)
                {
                    output = values.First().ToString();
                }
                else
                {
                    output = null;
                }
            }
            else
            {
                output = null;
            }

            return output;
        }

        /// <summary>
        /// Method to get the Error Message and Error Codes for a specified alert state's backups
        /// </summary>
        /// <param name="criteria">dictionary FreeFormFilterCriteria, specifically to look for ErrorSet_AlwaysGreen and ErrorSet_AlwaysRed</param>
        /// <param name="alertAssetState">Dictionary, guid to alertAssetState objects. These are all alert states for one alert, filtered to the level that this alert is firing at.</param>
        /// <returns>Dictionary, success guid to a list of BackupJobErrorInfo structs</returns>
        public static Dictionary<string, List<BackupJobErrorInfo>> GetErrorMessagesAndCodesForBackups(Dictionary<string, Entities.QueryCriteriaItem> criteria, Dictionary<string, AlertAssetState> alertAssetState)
        {
            string[] errorSetCriteria =
                { "ErrorSet_AlwaysGreen", "ErrorSet_AlwaysRed" };
            Dictionary<string, int> toFilterBy = new Dictionary<string, int>();
            foreach (string criterion in errorSetCriteria)
            {
                int bitSum = 0;
                if (criteria.ContainsKey(criterion))
                {
                    List<object> values = criteria[criterion].Values?.ToList();
                    if (values != null && values.Count > 0)
                    {
                        int.TryParse(values.First().ToString(), out bitSum);
                    }
                }
                toFilterBy.Add(criterion, bitSum);
            }

            Dictionary<string, List<BackupJobErrorInfo>> errorInfoPerSuccessId = new Dictionary<string, List<BackupJobErrorInfo>>();

            //HERE, it would be more accurate to use a set of backups (to eliminate duplicates), but a key idea with the AlertAssetStateBackups
            //object is preserving trigger information for backups that could be in multiple error sets.
            foreach (KeyValuePair<string, AlertAssetState> kvp in alertAssetState)
            {
                //get backup_ids into query
                StringBuilder query = new StringBuilder("CREATE TABLE #tempbackups");
                query.AppendLine("(backup_id BIGINT)");
                List<AlertAssetStateBackupDetail> backupJob = kvp.Value.BackupJob;
                if (backupJob != null)
                {
                    foreach (AlertAssetStateBackupDetail detail in backupJob)
                    {
                        query.AppendLine("INSERT INTO #tempbackups (backup_id) VALUES (");
                        query.AppendLine(detail.BackupId + ")");
                    }

                    query.AppendLine("EXEC UmpGetErrorMessagesAndCodesForBackups");
                    query.AppendLine("DROP TABLE #tempbackups");

                    var queryRead = DbHelper.ExecuteReaderEx(DbHelper.GetConnection(null, "GetErrorMessagesAndCodesForBackups"), query.ToString());
                    while (queryRead.Read())
                    {
                        string errorMessageText, errorCode;
                        errorMessageText = queryRead.GetString("messagetext");
                        errorCode = queryRead.GetString("proprietaryerrorcode");
                        int forBitwiseCompare = queryRead.GetInt32("errorset");
                        if (errorInfoPerSuccessId.ContainsKey(kvp.Key))
                        {
                            errorInfoPerSuccessId[kvp.Key].Add(new BackupJobErrorInfo(errorMessageText, errorCode, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysRed"]) != 0, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysGreen"]) != 0));
                        }
                        else
                        {
                            errorInfoPerSuccessId.Add(kvp.Key, new List<BackupJobErrorInfo>{new BackupJobErrorInfo(errorMessageText, errorCode, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysRed"]) != 0, (forBitwiseCompare & toFilterBy["ErrorSet_AlwaysGreen"]) != 0)});
                        }
                    }
                }
            }

            return errorInfoPerSuccessId;
        }
    }
}
