/*
 * Loads one media operation for each backup task row whose task ended in the window, joining the
 * task to its repository and savepoint. Returns them as a new list, which BackupDataCollector
 * matches against jobs by task id. Window times arrive as UTC and are compared in the database
 * zone, and savepoint times are read in that zone and converted to UTC before ToSelrifenDate.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Selrifen.ManagedAPI;

namespace vRanger.vRangerFetch
{
    class BackupMediaOperationDataCollector
    {
        /// <summary>
        /// Opens its own connection through SqlTransport and disposes it when the method exits. A
        /// task with several backup task rows yields several operations.
        /// </summary>
        public List<VRangerMediaOperation> CollectBackupMediaOperationDataSql(SqlTransportParameters parameters, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone)
        {
            var host = new SqlTransport(parameters).GetDatabaseConnection();
            using (host.Connection)
            {
            SqlCommand sqlcmdtask = host.CreateCommand();
            var fetchStartDateTime = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            var fetchEndDateTime = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);

            sqlcmdtask.CommandText = @"
                SELECT t.taskid, sp.vmpath, r.address, rt.repositoryType, 
                    r.displayName, sp.SizeInMbStored, t.StartTime AS taskStartTime, 
                    sp.StartTime, sp.EndTime
                    FROM task t 
                    JOIN backuptask bt ON t.TaskId = bt.TaskId
                    JOIN repository r ON r.repositoryid = bt.repositoryid 
                    JOIN savepoint sp ON sp.savepointid = bt.savepointid 
                    JOIN repositoryType rt ON rt.RepositoryTypeId = r.RepositoryTypeId
                WHERE t.endtime > @fetchStartDateTime AND t.endtime <= @fetchEndDateTime
                ";
            sqlcmdtask.Parameters.AddWithValue("@fetchStartDateTime", fetchStartDateTime);
            sqlcmdtask.Parameters.AddWithValue("@fetchEndDateTime", fetchEndDateTime);

            Logger.LogInfo("vRanger: Fetching media operations...\n");
            Logger.LogInfo(sqlcmdtask.CommandText);

            var result = new List<VRangerMediaOperation>();
            using (SqlDataReader queryResultReaderTask = sqlcmdtask.ExecuteReader())
            {
            Logger.LogInfo("Reading media operation result set...");
            while (queryResultReaderTask.Read())
            {
                string taskId = queryResultReaderTask[queryResultReaderTask.GetOrdinal("taskid")].ToString();
                string vmpath = queryResultReaderTask[queryResultReaderTask.GetOrdinal("vmpath")].ToString();
                string repositoryAddress = queryResultReaderTask[queryResultReaderTask.GetOrdinal("address")].ToString();
                string repositoryType = queryResultReaderTask[queryResultReaderTask.GetOrdinal("repositoryType")].ToString();
                string repositoryDisplayName = queryResultReaderTask[queryResultReaderTask.GetOrdinal("displayName")].ToString();
                string sizeInMbStored = queryResultReaderTask[queryResultReaderTask.GetOrdinal("sizeInMbStored")].ToString();
                // Column lookups fall back to case-insensitive names, so "starttime" and "endtime"
                // resolve to the savepoint's StartTime and EndTime, not to the taskStartTime
                // alias. A NULL becomes an empty string and makes DateTime.Parse throw.
                DateTime startTime = DateTime.Parse(queryResultReaderTask[queryResultReaderTask.GetOrdinal("starttime")].ToString());
                DateTime endTime = DateTime.Parse(queryResultReaderTask[queryResultReaderTask.GetOrdinal("endtime")].ToString());
                // The parsed values are treated as times in timeZone and converted to UTC before
                // ToSelrifenDate.
                startTime = TimeZoneInfo.ConvertTimeToUtc(startTime, timeZone);
                endTime = TimeZoneInfo.ConvertTimeToUtc(endTime, timeZone);
                VRangerMediaOperation mediaop;
                mediaop = new VRangerMediaOperation();
                mediaop.taskid = taskId;
                Logger.LogDebug("Creating a VRanger media operation object, taskid is: " + taskId);
                mediaop.starttime = SelrifenUtils.ToSelrifenDate(startTime);
                mediaop.endtime = SelrifenUtils.ToSelrifenDate(endTime);
                mediaop.mediaOperation.MediaServerName = parameters.BackupServerName;
                mediaop.mediaOperation.LibraryName = repositoryType;
                mediaop.mediaOperation.DeviceName = repositoryAddress;
                mediaop.mediaOperation.VolumeName = repositoryDisplayName;
                mediaop.mediaOperation.StartDate = mediaop.starttime;
                // Duration is the difference of the two converted values, in the units
                // ToSelrifenDate produces.
                mediaop.mediaOperation.Duration = mediaop.endtime - mediaop.starttime;
                // Converts megabytes to bytes: a stored 5 gives 5 * 1024 * 1024 = 5,242,880. A
                // NULL size becomes an empty string, and Int64.Parse then throws FormatException.
                mediaop.mediaOperation.ByteCount = Int64.Parse(sizeInMbStored) * 1024 * 1024;
                Logger.LogDebug("Adding a media operation record to media operations list");
                result.Add(mediaop);
            } // while
            Logger.LogInfo("Finished reading media operation result set.");
            queryResultReaderTask.Close();
            }

            return result;
            }
        }
    }
}
