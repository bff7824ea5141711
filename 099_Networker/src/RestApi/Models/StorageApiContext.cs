/*
 * Holds groups, devices, clients, pools and volumes fetched together, with lookups linking a
 * protection group to its client and pool, and a pool to its volumes.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Networker.RestApi.Models {

  internal class StorageApiContext {

    public DateTime SnapshotDate {
      get; set;
    }

    public List<ProtectionGroup> ProtectionGroups {
      get; set;
    }
    public List<Device> Devices {
      get; set;
    }
    public List<ClientResponse> Clients {
      get; set;
    }
    public List<Pool> Pools {
      get; set;
    }
    public List<Volume> Volumes {
      get; set;
    }

    internal ClientResponse GetClientFromGroup(ProtectionGroup protectionGroup) {
      // First client whose group list has the group's name, else null; clients without a list
      // never match.
      return Clients.FirstOrDefault(t => t.ProtectionGroups?.Contains(protectionGroup.Name) ?? false);
    }

    internal Pool GetPoolFromGroup(ProtectionGroup protectionGroup) {
      var suffixId = protectionGroup.SuffixId();
      // Links by equal SuffixId text; the first matching pool wins, else null.
      return Pools.FirstOrDefault(t => t.SuffixId()?.CompareTo(suffixId) == 0);
    }
    internal Volume[] GetVolumesFromPool(Pool pool) {
      // Matches on pool name, not id; a null Volumes list gives an empty array.
      return Volumes?.FindAll(t => t.Pool?.CompareTo(pool.Name) == 0).ToArray() ?? new Volume[0];
    }

   

  }
  


}
