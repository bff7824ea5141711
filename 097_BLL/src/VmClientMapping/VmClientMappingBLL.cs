/*
 * Links clients to virtual machines by name. MapClientToVM loads the clients with their
 * matching-option flags and the available VMs, and lowercases all names. For each client it tries
 * four checks in order: an exact name match, a match on the part before the first dot, a VM name
 * that starts the client name, and a VM name that ends it. Each check runs only if its flag bit is
 * set. Matches are collected as client-VM pairs and saved in batches, and whatever remains is
 * saved at the end. UpdateClientMapping clears the shared batch list after each save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using DAL.VmClientMapping;
using Entities.VmClientMapping;

namespace  BLL.VmClientMapping
{
    public class VmClientMappingBLL
    {
        /// <summary>
        /// Number of pending pairs that triggers a save inside the loop. For example, 1,200 matches
        /// are saved as 500, then 500, then the last 200 after the loop.
        /// </summary>
        private static int UpdateBatchSize = 500;
        /// <summary>
        /// Returns 0 on every path, including when there are no clients or no VMs; in those cases
        /// nothing is saved.
        /// </summary>
        public static int MapClientToVM(int requestId)
        {
            Log.Debug(string.Format("VmClientMappingBLL MapClientToVM"));

            List<ClientVmMap> clientVmMapToSave = new List<ClientVmMap>();

            List<ClientVmMappingOption>   clientList =  VmClientMappingDAL.Instance.GetClientVmMappingOption();
            if (null == clientList || clientList.Count() == 0) 
                return 0;

            List<VM> vmList = VmDAL.Instance.GetAvailableVM();
            if (null == vmList || vmList.Count() == 0)
                return 0;
            // VM names are lowercased like the client names below, so the names match whatever their case.
            vmList.ForEach(vm => vm.VmName = vm.VmName?.ToLower());

            // Maps each non-empty lowercased VM name to its id. For duplicate names, the first VM
            // in the list wins.
            IDictionary<string, int> vmLookup = VmClientMappingBLL.GetVmLookup(vmList);

            string clientName = null;
            int vmId;
            bool mappedVM = false;
            int clientCount = clientList.Count();
            Log.Debug(string.Format("number of clients:{0}, number of VMs:{1}", clientCount.ToString(), vmList.Count().ToString()));
            // Walks from the last client to the first, so RemoveAt does not shift the clients
            // still to be visited.
            for (int iClient=clientCount-1; iClient>=0; iClient--)
            {
                mappedVM = false;
                vmId = -1;
                // Clients with a null or empty name are dropped without any matching.
                if (string.IsNullOrEmpty(clientList[iClient].ClientFqName))
                {
                    clientList.RemoveAt(iClient);
                    continue;
                }

                // The client name is lowercased, as the VM names are above.
                clientName = clientList[iClient].ClientFqName.ToLower();
                // Each check runs only if the ones before it failed, so the first success in this
                // order decides the VM.
                if (!mappedVM)
                {
                    mappedVM = ExactMatch(clientName, vmLookup, clientList[iClient].VmMappingOption, out vmId);
                }
                if (!mappedVM)
                {
                    mappedVM = MatchShortName(clientName, vmLookup, clientList[iClient].VmMappingOption, out vmId);
                } 
                if (!mappedVM)
                {
                    mappedVM = MatchLeftPrefix(clientName, vmList, clientList[iClient].VmMappingOption, out vmId);
                }
                if (!mappedVM)
                {
                    mappedVM = MatchRightSuffix(clientName, vmList, clientList[iClient].VmMappingOption, out vmId);
                } 
                if (mappedVM && vmId != -1)
                {
                    Log.Debug(string.Format("Found matching VM(id):{0} for client(id,name):({1},{2})", 
                        vmId.ToString(), 
                        clientList[iClient].ClientId.ToString(), 
                        clientList[iClient].ClientFqName));
                    clientVmMapToSave.Add(new ClientVmMap() 
                    { 
                        ClientId = clientList[iClient].ClientId, 
                        VmId = vmId 
                    });

                    clientList.RemoveAt(iClient);
                }
                // UpdateClientMapping clears the list after saving, so the count starts again from
                // zero for the next batch.
                if (clientVmMapToSave.Count() >= VmClientMappingBLL.UpdateBatchSize)
                {   
                    VmClientMappingBLL.UpdateClientMapping(clientVmMapToSave);
                }
            }
            if (clientVmMapToSave.Count() > 0)
            {
                VmClientMappingBLL.UpdateClientMapping(clientVmMapToSave);
            }
            Log.Debug(string.Format("exiting VmClientMappingBLL MapClientToVM"));
            return 0;
        }

        private static void UpdateClientMapping(List<ClientVmMap> clientVmMap)
        {
            Log.Debug(string.Format("VmClientMappingBLL UpdateClientMapping"));
            // A null or empty list is ignored, so no data-layer call is made when nothing is
            // pending.
            if (null == clientVmMap || clientVmMap.Count() == 0) return;

            VmClientMappingDAL.Instance.UpdateClientVmMapping(clientVmMap);
            // Clearing the caller's list here is what lets MapClientToVM reuse it for the next
            // batch.
            clientVmMap.Clear();
        }

        private static IDictionary<string, int> GetVmLookup(List<VM> vmList)
        {
            Log.Debug(string.Format("VmClientMappingBLL GetVmLookup"));
            IDictionary<string, int> vmLookup = new Dictionary<string, int>();
            if (null != vmList)
            {
                foreach (var item in vmList)
                {
                    if (!string.IsNullOrEmpty(item.VmName))
                     {
                        if (!vmLookup.ContainsKey(item.VmName))
                        {
                            vmLookup.Add(item.VmName, item.VmId);
                        }
                    }
                }
            }
            return vmLookup;
        }
        /// <summary>
        /// Looks up the whole name as a key. vmId stays -1 whenever this returns false.
        /// </summary>
        private static bool MatchByName(string clientName, IDictionary<string, int> vmLookup, out int vmId)
        {
            vmId = -1;
            if (null == vmLookup) return false;
            if (string.IsNullOrEmpty(clientName)) return false;

            if (vmLookup.ContainsKey(clientName))
            {
                vmId = vmLookup[clientName];
                return true;
            }
            return false;
        }
        private static bool ExactMatch(string clientName, IDictionary<string, int> vmLookup, int matchingOption, out int vmId)
        {
            bool matchingResult = false;
            vmId = -1;
            // Runs only when the ExactMatch bit is set in the client's option flags.
            if ((matchingOption & ((int)Entities.VmClientMapping.MappingOption.ExactMatch)) > 0)
            {
                matchingResult = VmClientMappingBLL.MatchByName(clientName, vmLookup, out vmId);
            }
            return matchingResult;
        }
        private static bool MatchShortName(string clientName, IDictionary<string, int> vmLookup, int matchingOption, out int vmId)
        {
            bool matchingResult = false;
            vmId = -1;

            if ((matchingOption & ((int)Entities.VmClientMapping.MappingOption.MatchShortName)) > 0)
            {
                // The short name is the text before the first dot; for example, "web01.corp.local"
                // is looked up as "web01". A name with no dot skips this check.
                int index = clientName.IndexOf('.');
                if (index >= 0)
                {
                    string shortName = clientName.Substring(0, index);
                    matchingResult = VmClientMappingBLL.MatchByName(shortName, vmLookup, out vmId);
                }
            }
            return matchingResult;

        }
        /// <summary>
        /// Scans VMs in list order for one whose name starts the client name; for example, VM "web"
        /// matches client "web01.corp". VM names longer than the client name are skipped.
        /// </summary>
        private static bool MatchLeftPrefix(string clientName, List<VM> vmList, int matchingOption, out int vmId)
        {
            bool matchingResult = false;
            vmId = -1;

            if ((matchingOption & ((int)Entities.VmClientMapping.MappingOption.MatchLeftPrefix)) > 0)
            {
                int indexof = -1;
                int count = vmList.Count();
                int index = 0;

                while (!matchingResult && index < count)
                {
                    VM currentVm = vmList[index];
                    if (!string.IsNullOrEmpty(currentVm.VmName) && clientName.Length >= currentVm.VmName.Length )
                    {
                        indexof = clientName.IndexOf(currentVm.VmName); 
                        if (0 == indexof)
                        {
                            vmId = currentVm.VmId; 
                            matchingResult = true;
                        }
                        else
                        { 
                         // Stops the scan once a VM name sorts after the client name. The result
                         // is correct only if vmList is sorted in the order String.Compare uses.
                         if (String.Compare(currentVm.VmName, clientName) > 0)
                            {
                                // Setting index to count ends the loop after the increment below.
                                index = count;//We lost the chance to find a match, since they are ordered alphabetically 
                            }
                        }
                    }
                    index++;
                }
            }
            return matchingResult;
        }
        /// <summary>
        /// Scans every VM with no early stop, and the first VM in list order whose name ends the
        /// client name wins.
        /// </summary>
        private static bool MatchRightSuffix(string clientName, List<VM> vmList, int matchingOption, out int vmId)
        {
            bool matchingResult = false;
            vmId = -1;

            if ((matchingOption & ((int)Entities.VmClientMapping.MappingOption.MatchRightSuffix)) > 0)
            {
                int indexof = -1;
                int count = vmList.Count();
                int index = 0;

                while (!matchingResult && index < count)
                {
                    VM currentVm = vmList[index];
                    if (!string.IsNullOrEmpty(currentVm.VmName) && clientName.Length >= currentVm.VmName.Length)
                    {
                        indexof = clientName.LastIndexOf(currentVm.VmName);
                        // The last occurrence must end exactly at the end of the client name. For
                        // example, VM "corp.local" is found in "web01.corp.local" at index 6, and
                        // 6 + 10 = 16, the client length.
                        if ( indexof >= 0 &&  clientName.Length == (indexof + currentVm.VmName.Length))
                        {
                            vmId = currentVm.VmId;
                            matchingResult = true;
                        }
                    }
                    index++;
                }
            }
            return matchingResult;
        }
    }
}
