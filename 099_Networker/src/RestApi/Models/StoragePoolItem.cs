/*
 * Pairs a pool with its volumes and reports the pool's name, media type and total written bytes,
 * with fixed "Pool" type strings and no capacity.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Adapters;

namespace Networker.RestApi.Models
{
  class StoragePoolItem
  {
    internal string GetPoolName()
    {
      return Pool?.Name ?? "Unknown";
    }

    internal long? GetByteCount()
    {
			 // aggregate volumes 
			long bytes = 0;
      if (Volumes?.Length > 0) {

        foreach (var volume in Volumes){

          // Unparseable Written text adds 0; sizes 100 and unparseable give 100.
          var writtenSize = DataSizeAdapter.Parse(volume.Written).GetValueOrDefault();
          bytes += (long)writtenSize;
        }
      }
      // A zero total, from no volumes or nothing parsable, becomes null.
      return bytes > 0? (long?) bytes : (long?)null;
    }

    internal long? GetCapacity()
    {
      return null;
    }

    internal string GetCanonicalType()
    {
      // Returns the raw media type text and requires Pool to be set.
      return Pool.MediaTypeRequired ?? "Unknown";
    }

    internal string GetTypeName()
    {
      return "Pool";
    }

    internal string GetProprietaryType()
    {
      return "Pool";
    }
    public Pool Pool { get; set; }
    public Volume[] Volumes { get; set; }
  }
}
