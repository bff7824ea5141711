/*
 * Collects the client, schedule, retention and dataset IDs linked to one policy, in four separate
 * lists. Each Add method rejects null, empty or already present IDs and returns false in those
 * cases. Duplicate checks use List.Contains with default string equality, so "A1" and "a1" count
 * as different IDs. The getters return copies of the lists, in the order the IDs were added.
 */
namespace Avamar
{
    using Selrifen.ManagedAPI;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class AvamarPolicyInfo
    {
        public PolicyInfo PolicyInfo { get; set; }
        private List<string> clientIdList = new List<string>();
        private List<string> scheduleIdList = new List<string>();
        private List<string> retentionIdList = new List<string>();
        private List<string> datasetIdList = new List<string>();

        public List<string> GetClientIds()
        {
            return clientIdList.ToList();
        }

        public List<string> GetScheduleIds()
        {
            return scheduleIdList.ToList();
        }

        public List<string> GetRetentionIds()
        {
            return retentionIdList.ToList();
        }

        public List<string> GetDatasetIds()
        {
            return datasetIdList.ToList();
        }

        /// <summary>
        /// Returns false for a null or empty ID without searching. Otherwise it does a linear
        /// search of the client list.
        /// </summary>
        public bool ClientExisted(string clientId)
        {
            bool ret = false;
            if(!string.IsNullOrEmpty(clientId))
            {
                ret = clientIdList.Contains(clientId);
            }
            return ret;
        }

        public bool AddClient(string clientId)
        {
            bool ret = false;
            // Rejects a null or empty ID, or one already present. For example, calling
            // AddClient("c1") twice returns true and then false, and the list holds one entry.
            if (!string.IsNullOrEmpty(clientId) && !ClientExisted(clientId))
            {
                clientIdList.Add(clientId);
                ret = true;
            }
            return ret;
        }

        public bool AddSchedule(string schedueId)
        {
            bool ret = false;
            // Same rule as AddClient, applied to the schedule list. The lookup is a linear search,
            // so each add costs time in proportion to the list size.
            if (!string.IsNullOrEmpty(schedueId) && !scheduleIdList.Contains(schedueId))
            {
                scheduleIdList.Add(schedueId);
                ret = true;
            }
            return ret;
        }

        public bool AddRetention(string retentionId)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(retentionId) && !retentionIdList.Contains(retentionId))
            {
                retentionIdList.Add(retentionId);
                ret = true;
            }
            return ret;
        }

        public bool AddDataSet(string datasetId)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(datasetId) && !datasetIdList.Contains(datasetId))
            {
                datasetIdList.Add(datasetId);
                ret = true;
            }
            return ret;
        }
    }
}
