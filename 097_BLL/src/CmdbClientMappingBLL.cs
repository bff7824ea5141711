/*
 * Matches Selrifen clients to CMDB clients by name and stores the new pairs. MapClients picks the
 * servers whose latest committed CMDB snapshot is newer than the one last mapped. It builds one
 * case-insensitive index of Selrifen client ids, keyed by name, nickname and short name, and
 * reuses it for every server. For each server it builds the same kind of index from CMDB clients,
 * joins the two on equal keys, takes the cross product of ids, drops pairs already stored and
 * inserts the rest; the server's recorded snapshot advances only when this succeeds. The other
 * members pass manual mapping, ignore and cancel requests straight to the data layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

using DAL;
using Entities;
using BLL;
using System.Text.RegularExpressions;
using System.Data.SqlTypes;

namespace BLL
{
    public class CmdbClientMappingBLL
    {
        private const int CMDBMatchShortnameMinDefault = 4;
        /// <summary>
        /// Names and short names are indexed only when strictly longer than this value, which the
        /// static constructor sets once.
        /// </summary>
        static private int CMDBMatchShortnameMin; //length of shortname for matching

        /// <summary>
        /// Runs once before the class is first used. A missing, non-numeric or failing config value
        /// falls back to 4, so with the default "host1" (5 characters) is indexed and "host" is
        /// not.
        /// </summary>
        static CmdbClientMappingBLL() {
            try {
                CMDBMatchShortnameMin = Int32.Parse(ConfigParamBLL.GetConfigParam("CMDBMatchShortnameMin", false));                              
            } catch {
                CMDBMatchShortnameMin = CMDBMatchShortnameMinDefault;
            }       
        }

        /// <summary>
        /// Returns 0 when every queued server mapped successfully, including when none were queued,
        /// and -1 if any failed.
        /// </summary>
        public static int MapClients()
        {
            int successCount = 0;
            //get list of servers to map and latest snapshot to map
            List<ServerSnapshotPair> serversToMap = GetServersToMap();
            // With nothing queued, the Selrifen client index is not built at all.
            if (serversToMap.Count > 0) {
                //do mapping - get all client names and ids once to reduce trips to db and improve performance
                Dictionary<String, HashSet<int>> allClients = GetSelrifenClientNamesIds();

                foreach (ServerSnapshotPair serverSnapshotPair in serversToMap) {
                    // AddMappingPerServer only reads the shared index, so building it once serves
                    // all servers.
                    int ret = AddMappingPerServer(serverSnapshotPair.PairServerId, allClients);

                    if (ret == 0) {//success
                        // A failed server keeps its old recorded snapshot, so GetServersToMap
                        // queues it again on the next run.
                        UpdateLastRecordedSnapshot(serverSnapshotPair);
                        successCount++;
                    }
                }
            }

            if (successCount == serversToMap.Count) {
                return 0;
            }

            return -1;
        }

        // Creates new client mapping records for a CMDB server if needed.
        public static int AddMappingPerServer(int server_id, Dictionary<String, HashSet<int>> allClients)
        {
            //get list of cmdb Names/Ids to map
            Dictionary<string, HashSet<int>> cmdbClientNamesIds = GetCmdbClientNamesIds(server_id);

            HashSet<SelrifenCmdbClientMapping> newMappings = new HashSet<SelrifenCmdbClientMapping>();

            // All stored mappings are loaded on every call, not just this server's, so pairs
            // stored for any server are excluded.
            HashSet<SelrifenCmdbClientMapping> existingMappings = GetSelrifenCmdbClientMappings();
            // Only the join and insert are guarded. An exception while loading the CMDB index or
            // the stored mappings above propagates out of MapClients instead of yielding -1.
            try {
                //do mapping                    
                foreach (KeyValuePair<string, HashSet<int>> pair in allClients) {
                    // Both indexes compare keys case-insensitively. For example, Selrifen key
                    // "db01.corp" with ids {3} and CMDB key "DB01.CORP" with ids {7, 9} yield
                    // pairs (3,7) and (3,9).
                    if (cmdbClientNamesIds.ContainsKey(pair.Key)) {
                        // UnionWith merges the pairs from every matching key, so a pair reached
                        // through both a full name and a short name is kept once.
                        newMappings.UnionWith(ConstructSelrifenAndCmdbClientMappings(pair.Value, cmdbClientNamesIds[pair.Key]));
                    }
                }
                //remove existing mappings
                newMappings.ExceptWith(existingMappings);
                //create new mappings
                AddSelrifenCmdbClientMappings(newMappings);
            } catch (Exception e) {
                Log.Error("AddMappingPerServer with server_id: " + server_id.ToString() + " exception: " + e);
                return -1;//error
            }
            return 0;
        }

        // GetCmdbClientNamesIds takes a CMDB server id and returns all of the client ids and names for that server.
        public static Dictionary<String, HashSet<int>> GetCmdbClientNamesIds(int server_id)
        {
            List<CmdbPartialClient> cmdbClientGuidsNames = CmdbPartialClientDAL.Instance.GetCmdbPartialClients(server_id);

            // Case-insensitive keys let "Srv01" and "SRV01" share one id set, matching the
            // comparer of the Selrifen index.
            Dictionary<String, HashSet<int>> clientNamesDictionary = new Dictionary<string, HashSet<int>>(StringComparer.OrdinalIgnoreCase);

            //if we don't want to bind any IP addresses in CMDB to Selrifen, we will need regex check
            Regex IpAddressRegex = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b"); //very broad definition

            foreach (CmdbPartialClient pair in cmdbClientGuidsNames) {
                // Manually mapped CMDB clients never enter the index, so automatic mapping adds no
                // pairs for them.
                if (pair.ManuallyMapped) {//skip manually mapped ones. 
                    continue;
                }

                // A name no longer than CMDBMatchShortnameMin is skipped entirely, short name
                // included.
                if (!string.IsNullOrEmpty(pair.CmdbPartialClientName) && pair.CmdbPartialClientName.Length > CMDBMatchShortnameMin) {
                    if (clientNamesDictionary.ContainsKey(pair.CmdbPartialClientName)) {
                        clientNamesDictionary[pair.CmdbPartialClientName].Add(pair.CmdbPartialClientId);
                    } else {
                        clientNamesDictionary.Add(pair.CmdbPartialClientName, new HashSet<int>() { pair.CmdbPartialClientId });
                    }

                    if (!IpAddressRegex.IsMatch(pair.CmdbPartialClientName)) {//there is no IP Address
                        string partSrvName = GetShortName(pair.CmdbPartialClientName);                            
                        if (partSrvName.Length > CMDBMatchShortnameMin) {//add short name to list
                            if (clientNamesDictionary.ContainsKey(partSrvName)) {
                                clientNamesDictionary[partSrvName].Add(pair.CmdbPartialClientId);
                            } else {
                                clientNamesDictionary.Add(partSrvName, new HashSet<int>() { pair.CmdbPartialClientId });
                            }
                        }
                    }
                }

                // The nickname is indexed the same way under the same id. When name and nickname
                // coincide, the id set keeps one copy.
                if (!string.IsNullOrEmpty(pair.CmdbPartialClientNickName) && pair.CmdbPartialClientNickName.Length > CMDBMatchShortnameMin) {
                    if (clientNamesDictionary.ContainsKey(pair.CmdbPartialClientNickName)) {
                        clientNamesDictionary[pair.CmdbPartialClientNickName].Add(pair.CmdbPartialClientId);
                    } else {
                        clientNamesDictionary.Add(pair.CmdbPartialClientNickName, new HashSet<int>() { pair.CmdbPartialClientId });
                    }

                    if (!IpAddressRegex.IsMatch(pair.CmdbPartialClientNickName)) {//there is no IP Address
                        string partSrvName = GetShortName(pair.CmdbPartialClientNickName);                            
                        if (partSrvName.Length > CMDBMatchShortnameMin) {//add short name to list
                            if (clientNamesDictionary.ContainsKey(partSrvName)) {
                                clientNamesDictionary[partSrvName].Add(pair.CmdbPartialClientId);
                            } else {
                                clientNamesDictionary.Add(partSrvName, new HashSet<int>() { pair.CmdbPartialClientId });
                            }
                        }
                    }
                }
            }

            return clientNamesDictionary;

        }

        // GetSelrifenClientNamesIds returns the client ids keyed by client names, nicknames and their short names.
        public static Dictionary<String, HashSet<int>> GetSelrifenClientNamesIds() {
            List<SelrifenPartialClient> selrifenClientGuidsNames = SelrifenPartialClientDAL.Instance.GetSelrifenPartialClients();

            Dictionary<String, HashSet<int>> clientNamesDictionary = new Dictionary<string, HashSet<int>>(StringComparer.OrdinalIgnoreCase);

            //if we don't want to bind any IP addresses in CMDB to Selrifen, we will need regex check
            Regex IpAddressRegex = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b"); //very broad definition

            //first, add all client names to names list
            foreach (SelrifenPartialClient pair in selrifenClientGuidsNames) {
                // Clients whose LatestActivity is at or before SqlDateTime.MinValue, such as an
                // unset DateTime, are skipped along with manually mapped ones. Each pass below
                // repeats the same filter.
                if (pair.ManuallyMapped || pair.LatestActivity <= (DateTime)SqlDateTime.MinValue) { //skip manually mapped or bad records
                    continue;
                }

                if (!string.IsNullOrEmpty(pair.SelrifenPartialClientName)  && pair.SelrifenPartialClientName.Length > CMDBMatchShortnameMin) {//add client_name
                    if (clientNamesDictionary.ContainsKey(pair.SelrifenPartialClientName)) {
                        clientNamesDictionary[pair.SelrifenPartialClientName].Add(pair.SelrifenPartialClientId);
                    } else {
                        clientNamesDictionary.Add(pair.SelrifenPartialClientName, new HashSet<int>() { pair.SelrifenPartialClientId });
                    }
                }
            } 
            
            // The four passes add full names, nicknames, short names of names and short names of
            // nicknames. Since every key maps to a set, the result holds the same ids one combined
            // pass would.
            foreach (SelrifenPartialClient pair in selrifenClientGuidsNames) {
                if (pair.ManuallyMapped || pair.LatestActivity <= (DateTime)SqlDateTime.MinValue) { //skip manually mapped or bad records
                    continue;
                }

                if (!string.IsNullOrEmpty(pair.SelrifenPartialClientNickName) && pair.SelrifenPartialClientNickName.Length > CMDBMatchShortnameMin) {//add client nickname
                    if (clientNamesDictionary.ContainsKey(pair.SelrifenPartialClientNickName)) {
                        clientNamesDictionary[pair.SelrifenPartialClientNickName].Add(pair.SelrifenPartialClientId);
                    } else {
                        clientNamesDictionary.Add(pair.SelrifenPartialClientNickName, new HashSet<int>() { pair.SelrifenPartialClientId });
                    }
                }
            }

            //Then add shortnames into list
            foreach (SelrifenPartialClient pair in selrifenClientGuidsNames) {
                if (pair.ManuallyMapped || pair.LatestActivity <= (DateTime)SqlDateTime.MinValue) { //skip manually mapped or bad records
                    continue;
                }

                // Unlike the CMDB index, the full name gets no length check here, only the derived
                // short name does, and that can be no longer than the name.
                if (!string.IsNullOrEmpty(pair.SelrifenPartialClientName)  && !IpAddressRegex.IsMatch(pair.SelrifenPartialClientName)) {
                    string partName = GetShortName(pair.SelrifenPartialClientName);                    
                    if (partName.Length > CMDBMatchShortnameMin) {
                        if (clientNamesDictionary.ContainsKey(partName)) {
                            clientNamesDictionary[partName].Add(pair.SelrifenPartialClientId);
                        } else {
                            clientNamesDictionary.Add(partName, new HashSet<int>() { pair.SelrifenPartialClientId });
                        }
                    }
                }
            }

            foreach (SelrifenPartialClient pair in selrifenClientGuidsNames) {
                if (pair.ManuallyMapped || pair.LatestActivity <= (DateTime)SqlDateTime.MinValue) { //skip manually mapped or bad records
                    continue;
                }

                if (!string.IsNullOrEmpty(pair.SelrifenPartialClientNickName) && !IpAddressRegex.IsMatch(pair.SelrifenPartialClientNickName)) {
                    string partName = GetShortName(pair.SelrifenPartialClientNickName);                    
                    if (partName.Length > CMDBMatchShortnameMin) {
                        if (clientNamesDictionary.ContainsKey(partName)) {
                            clientNamesDictionary[partName].Add(pair.SelrifenPartialClientId);
                        } else {
                            clientNamesDictionary.Add(partName, new HashSet<int>() { pair.SelrifenPartialClientId });
                        }
                    }
                }
            }

            return clientNamesDictionary;

        }

        //takes a client name, skips leading '.'-separated segments no longer than CMDBMatchShortnameMin and returns the next segment.
        private static String GetShortName(String clientName)
        {
            // Example with the minimum at 4: "db.prod.server01.corp" has its first dot at 2,
            // giving "prod.server01.corp", and then a dot at 4, giving "server01.corp". The next
            // dot at 8 is past the minimum, so "server01" is returned.
            int location = clientName.IndexOf('.');

            string output = clientName;
            // A leading dot at index 0 is also stripped. A name like "ab." reduces to an empty
            // string, which fails the callers' length check.
            while (location >= 0 && location <= CMDBMatchShortnameMin) {
                output = output.Substring(location + 1, output.Length - location - 1);
                location = output.IndexOf('.');
            }

            // With no dot left, the remainder is returned whole, so a dotless name returns itself
            // and only re-adds its existing key.
            return (location == -1) ? output : output.Substring(0, location);
        }

        /// <summary>
        /// Returned as a set so AddMappingPerServer can subtract it with ExceptWith.
        /// </summary>
        public static HashSet<SelrifenCmdbClientMapping> GetSelrifenCmdbClientMappings()
        {
            return new HashSet<SelrifenCmdbClientMapping>(SelrifenCmdbClientMappingDAL.Instance.GetSelrifenCmdbClientMappings());
        }

        /// <summary>
        /// Inserts the given pairs; AddMappingPerServer passes only pairs not already stored.
        /// </summary>
        public static void AddSelrifenCmdbClientMappings(HashSet<SelrifenCmdbClientMapping> mappings)
        {
            SelrifenCmdbClientMappingDAL.Instance.AddSelrifenCmdbClientMappings(mappings);
        }

        #region Mapping Management

        public static CmdbPartialClient[] GetCurrentMappedCmdbClients(int client_id)
        {
            return CmdbPartialClientDAL.Instance.GetCurrentMappedCmdbClients(client_id);

        }

        public static SelrifenPartialClient[] GetCurrentMappedSelrifenClients(int cmdb_client_id)
        {
            return SelrifenPartialClientDAL.Instance.GetCurrentMappedSelrifenClients(cmdb_client_id);
        }

        public static CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int client_id)
        {
            return CmdbPartialClientDAL.Instance.GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(client_id);
        }

        public static SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int client_id)
        {
            return SelrifenPartialClientDAL.Instance.GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(client_id);
        }

        public static void SetCmdbToSelrifenClientMapping(int[] clientIds, int clientId)
        {
            SelrifenPartialClientDAL.Instance.SetCmdbToSelrifenClientMapping(clientIds, clientId);
        }

        public static void SetSelrifenToCmdbClientMapping(int[] clientIds, int clientId)
        {
            SelrifenPartialClientDAL.Instance.SetSelrifenToCmdbClientMapping(clientIds, clientId);
        }

        /// <summary>
        /// The two fixed GUID strings send the ignore to CMDB clients, and any other report GUID
        /// goes to Selrifen clients. Both sides are lowercased, so letter case in reportGuid does
        /// not matter, and a null reportGuid throws NullReferenceException.
        /// </summary>
        public static void IgnoreClientMappings(int[] clientIds, string reportGuid)
        {
            String[] CmdbIgnoreId = { "11DEE8D7-FE52-4AD9-BECB-1946B8072778", "894093D0-66C2-4ECC-B1EE-EA171A9AD780" };
            if (CmdbIgnoreId.Any(x => x.ToLower() == reportGuid.ToString().ToLower()))
            {
                CmdbPartialClientDAL.Instance.IgnoreClientMappings(clientIds);
            }
            else
            {
                SelrifenPartialClientDAL.Instance.IgnoreClientMappings(clientIds);
            }
        }

        public static void RestoreClientMappings(int[] clientIds, string reportGuid)
        {
            // The same two GUIDs as in IgnoreClientMappings restore CMDB clients. Every other GUID
            // restores backup clients.
            String[] CmdbIgnoreId = { "11DEE8D7-FE52-4AD9-BECB-1946B8072778", "894093D0-66C2-4ECC-B1EE-EA171A9AD780" };
            if (CmdbIgnoreId.Any(x => x.ToLower() == reportGuid.ToString().ToLower()))
            {
                CmdbPartialClientDAL.Instance.RestoreClientMappings(clientIds);
            }
            else
            {
                SelrifenPartialClientDAL.Instance.RestoreClientMappings(clientIds);
            }
        }

        /// <summary>
        /// Cancels the client mapping tasks that wait to run; with forceCancel the running one too.
        /// </summary>
        public static Common.Enums.EDBResult CancelClientMappingTask(bool forceCancel)
        {
            return SelrifenCmdbClientMappingDAL.Instance.CancelClientMappingTask(forceCancel);
        }

        #endregion

        /// <summary>
        /// A server is queued only when its latest committed snapshot id is greater than its last
        /// mapped one, for example 42 against 40. Equal ids mean the server is up to date.
        /// </summary>
        private static List<ServerSnapshotPair> GetServersToMap()
        {
            List<ServerSnapshotPair> serversToMap = new List<ServerSnapshotPair>();

            List<ServerSnapshotPair> latestCommittedPairs = ServerSnapshotPairDAL.Instance.GetLatestCmdbSnapshots();
            List<ServerSnapshotPair> lastMappedPairs = ServerSnapshotPairDAL.Instance.GetLastMappedCmdbSnapshots();
            foreach (ServerSnapshotPair latestCommitedPair in latestCommittedPairs) {
                ServerSnapshotPair mappedPair = lastMappedPairs.Find(delegate(ServerSnapshotPair x) { return x.PairServerId == latestCommitedPair.PairServerId; });
                // Servers with no last-mapped record are never queued here.
                if (mappedPair == null) {
                    continue;
                }

                if (latestCommitedPair.PairSnapshotID > mappedPair.PairSnapshotID) {
                    serversToMap.Add(latestCommitedPair);
                }
            }

            return serversToMap;
        }

        private static void UpdateLastRecordedSnapshot(ServerSnapshotPair pair)
        {
            ServerSnapshotPairDAL.Instance.UpdateLastRecordedSnapshot(pair);
        }

        // ConstructSelrifenAndCmdbClientMappings takes a pair of client / CMDB client ids and returns the cross-product.
        private static HashSet<SelrifenCmdbClientMapping> ConstructSelrifenAndCmdbClientMappings(HashSet<int> clientIds, HashSet<int> cmdbClientIds)
        {
            HashSet<SelrifenCmdbClientMapping> constructedMappings = new HashSet<SelrifenCmdbClientMapping>();

            foreach (int clientId in clientIds) {
                foreach (int cmdbClientId in cmdbClientIds) {
                    constructedMappings.Add(new SelrifenCmdbClientMapping(clientId, cmdbClientId));
                }
            }

            return constructedMappings;
        }
    }   
}
