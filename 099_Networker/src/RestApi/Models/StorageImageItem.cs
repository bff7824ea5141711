/*
 * Links a protection group to its client and pool; names fall back to "Unknown", while size,
 * capacity, expiration and file count are always null.
 */
using Selrifen.ManagedAPI;
namespace Networker.RestApi.Models
{
  class StorageImageItem
  {
    public ProtectionGroup ProtectionGroup { get; set; }
    public ClientResponse Client { get; set; }
    public Pool Pool { get; set; }

    internal string GetPoolName() {
      return Pool?.Name ?? "Unknown" ;
    }

    internal long? GetByteCount(){
      return null;
    }
    
    internal long? GetCapacity() {
      return null;
    }

    internal string GetClientName() {
      return Client?.Name() ?? "Unknown" ;
    }

    /// <summary>
    /// Requires ProtectionGroup to be set, with no fallback.
    /// </summary>
    internal string GetGroupName() {
      return ProtectionGroup.Name ;
    }

    internal long? GetExpiration() {
      return null;
    }
    internal long? GetFileCount() {
      return null;
    }
  }
}
