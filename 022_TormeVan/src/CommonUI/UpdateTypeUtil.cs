/*
 * Starts manual server data updates from a list of selected rows and reports which ones could not
 * start. GetServersToUpdate groups server IDs by command type. RunManualServerUpdates optionally
 * converts a user date range to UTC, asks the client once per type to run the updates, and gathers
 * failing results by code into a message. IsDateRangeNeededForUpdate tells whether any selected
 * command type uses the date range.
 */
namespace TormeVan.CommonUI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using TormeVan.PelroRix;
    using global::Common;
    using SharedCommon.Constants;
    using Resources;

    public static class UpdateTypeUtil
    {
        public const string ServerManualUpdatesCommand = "RunUpdates";

        public static readonly String ServerManualUpdatesName = "RunManualServerUpdates";
        private static readonly String serverIdParameterName = "ServerId";
        private static readonly String commandTypeParamaterName = "CommandType";
        /// <summary>
        /// Stored in lower case because commands are lowered before they are compared with these.
        /// </summary>
        private static String[] DateRangeNotNeededForUpdateType = new string[] {
            "MediaInventory".ToLower(),
            "PolicyUpdate".ToLower(),
            "InProgressJobs".ToLower(),
            "Storage".ToLower()};

        /// <summary>
        /// Returns true as soon as one row has a command outside this list: commands Storage and
        /// Jobs give true because jobs is not listed, while rows with only listed or empty commands
        /// give false.
        /// </summary>
        public static bool IsDateRangeNeededForUpdate(List<SelrifenEventParam> cmdParams)
        {
            List<String> lOrderedDateRangeForUpdateType = new List<string>();
            lOrderedDateRangeForUpdateType.AddRange(DateRangeNotNeededForUpdateType);

            foreach (SelrifenEventParam cmdParam in cmdParams)
            {
                // Each raw parameter is wrapped so its Command value can be read.
                SelrifenEventParamEditServers param = new SelrifenEventParamEditServers(cmdParam);
                if (param != null && !String.IsNullOrEmpty(param.Command))
                {
                    if (!lOrderedDateRangeForUpdateType.Contains(param.Command.ToLower()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An empty return means every update started or was already queued. A non-empty string is
        /// a message for the user: either a date format error, returned before any update runs, or
        /// the failure summary.
        /// </summary>
        public static String RunManualServerUpdates(List<SelrifenEventParam> parameters, Boolean isExpanded, Int32? collectionTimeoutInMinutes,
            String fromDateStr, String toDateStr, String fromTimeStr, String toTimeStr, String selectedTimeZoneId)
        {
            IDictionary<String, List<Int32>> serversToUpdate = GetServersToUpdate(parameters);
            DateTime? startDate = null;
            DateTime? endDate = null;
            // Dates are read only when isExpanded is true; otherwise both ends stay null.
            if (isExpanded)
            {
                // An unknown time zone ID throws here.
                TimeZoneInfo currTimeZone = TimeZoneInfo.FindSystemTimeZoneById(selectedTimeZoneId);
                if (!String.IsNullOrEmpty(fromDateStr))
                {
                    DateTime startDateTime;
                    // Date and time text are joined with a space and parsed with the current
                    // culture; the result is then treated as wall-clock time in the chosen zone
                    // when converted to UTC.
                    if (!DateTime.TryParse(String.Format("{0} {1}", fromDateStr, fromTimeStr), out startDateTime))
                    {
                        return String.Format("From Date: \"{0}\" is not in correct format.",
                            fromDateStr);
                    }
                    startDate = TimeZoneInfo.ConvertTimeToUtc(startDateTime, currTimeZone);
                }
                if (!String.IsNullOrEmpty(toDateStr))
                {
                    DateTime endDateTime;
                    if (!DateTime.TryParse(String.Format("{0} {1}", toDateStr, toTimeStr), out endDateTime))
                    {
                        return String.Format("To Date: \"{0}\" is not in correct format.",
                            toDateStr);
                    }
                    endDate = TimeZoneInfo.ConvertTimeToUtc(endDateTime, currTimeZone);
                }
            }
            // An end in the future is dropped so the range stays open-ended; a null end compares
            // false and is left as is.
            if (endDate > DateTime.UtcNow)
            {
                endDate = null;
            }

            if (collectionTimeoutInMinutes == null)
            {
                // A missing timeout is sent as "0", since the client takes the value as a string.
                collectionTimeoutInMinutes = 0;
            }

            Dictionary<String, Dictionary<Int32, EDBResult>> runResult =
                new Dictionary<String, Dictionary<Int32, EDBResult>>();
            foreach (String updateType in serversToUpdate.Keys)
            {
                // One client call per update type that has at least one server ID. Types with no
                // IDs get no result entry, and the loop below avoids reading one by applying the
                // same test.
                if (serversToUpdate[updateType] != null && serversToUpdate[updateType].Count > 0)
                {
                    Dictionary<Int32, EDBResult> result = ClientExecutorHolder.Holder.Client.RunMultipleServerUpdates(updateType, serversToUpdate[updateType].ToArray(),
                        startDate, endDate, collectionTimeoutInMinutes.ToString());
                    runResult[updateType] = result;
                }
            }

            // Turns the results around into failure code to server IDs. OK and
            // ServerAlreadyInQueue are not failures, and an ID failing with the same code under
            // two update types is listed once: server 5 with InsertFailed under two types yields
            // InsertFailed: [5].
            Dictionary<EDBResult, List<Int32>> failedRunServerById = new Dictionary<EDBResult, List<int>>();
            foreach (String updateType in serversToUpdate.Keys)
            {
                if (serversToUpdate[updateType] != null && serversToUpdate[updateType].Count > 0)
                {
                    foreach (Int32 serverId in runResult[updateType].Keys)
                    {
                        EDBResult value = runResult[updateType][serverId];
                        switch (value)
                        {
                            case EDBResult.OK: break;
                            case EDBResult.ServerAlreadyInQueue: break;
                            default:
                                {
                                    if (failedRunServerById.ContainsKey(value))
                                    {
                                        if (!failedRunServerById[value].Contains(serverId))
                                        {
                                            failedRunServerById[value].Add(serverId);
                                        }
                                    }
                                    else
                                    {
                                        List<Int32> serverIds = new List<Int32>();
                                        failedRunServerById[value] = serverIds;
                                        serverIds.Add(serverId);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            // Each failure code becomes one paragraph ending in a blank line, with its server IDs
            // joined by comma and space, such as "Server IDs: 3, 7".
            StringBuilder errMsg = new StringBuilder();
            if (failedRunServerById.Count > 0)
            {
                // DUSNotEnabled and InsertFailed have their own text; any other failure code
                // yields a general message naming the code.
                foreach (EDBResult result in failedRunServerById.Keys)
                {
                    if (result == EDBResult.DUSNotEnabled)
                    {
                        errMsg.Append(String.Format("Updates could not be started.  Data Collection Server is either not running or not assigned for server IDs: {0}\n\n",
                            String.Join(", ", failedRunServerById[result])));
                    }
                    else if (result == EDBResult.InsertFailed)
                    {
                        errMsg.Append(String.Format("Failed to insert requests in database for the following Server IDs: {0}\n\n",
                            String.Join(", ", failedRunServerById[result])));
                    }
                    else
                    {
                        errMsg.Append(String.Format("Updates could not be started ({0}) for the following Server IDs: {1}\n\n",
                            result, String.Join(", ", failedRunServerById[result])));
                    }
                }

            }
            return errMsg.ToString();
        }

        /// <summary>
        /// Reads CommandType and ServerId from each row. A row with an empty type or a non-numeric
        /// ID is logged and skipped, and a repeated ID under one type is kept twice. For example
        /// rows (Storage, 12), (Storage, x) and (Storage, 12) give Storage: [12, 12] plus one error
        /// log. A null list is logged and gives null.
        /// </summary>
        private static IDictionary<String, List<Int32>> GetServersToUpdate(List<SelrifenEventParam> parameters)
        {
            IDictionary<String, List<Int32>> lServersToUpdateGroupByType = null;
            int nId = -1;
            if (parameters != null)
            {
                lServersToUpdateGroupByType = new Dictionary<String, List<Int32>>();
                for (int i = 0; i < parameters.Count; i++)
                {
                    String updateType = parameters[i].Parameters[commandTypeParamaterName];
                    if (!String.IsNullOrEmpty(updateType))
                    {
                        if (int.TryParse(parameters[i].Parameters[serverIdParameterName], out nId))
                        {
                            if (!lServersToUpdateGroupByType.ContainsKey(updateType))
                            {
                                lServersToUpdateGroupByType.Add(updateType, new List<Int32>());
                            }
                            if (lServersToUpdateGroupByType[updateType] != null)
                            {
                                lServersToUpdateGroupByType[updateType].Add(nId);
                            }
                            else
                            {
                                Log.Error(String.Format("Manual Server Update: failed to create entry for server id:{0} on update type:{1}",
                                    nId.ToString(), updateType));
                            }
                        }
                        else
                        {
                            Log.Error(String.Format("Manual Server Update: invalid server id:{0} on update type:{1}",
                                parameters[i].Parameters[serverIdParameterName], updateType));
                        }
                    }
                    else
                    {
                        Log.Error(String.Format("Manual Server Update: invalid update type:{0}", updateType));
                    }
                }
            }
            else
            {
                Log.Error("Manual Server Update: No server selection found");
            }
            return lServersToUpdateGroupByType;
        }
    }
}
