/*
 * Wraps one volume and converts its fields to inventory values: names with an "Unknown" fallback,
 * the written size through DataSizeAdapter, and two timestamps parsed from text.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Adapters;
using System;

namespace Networker.RestApi.Models
{
  class StorageVolumeItem
  {
    /// <summary>
    /// Parses the access time with DateTime.TryParse, converts it to UTC and passes it to
    /// SelrifenUtils.ToSelrifenDate. Text without an offset is treated as local time during
    /// conversion, and unparseable text gives null.
    /// </summary>
    internal long? GetAllocationDate()
    {
      if (Volume?.AccessTime != null) {
        var accessTime = Volume?.AccessTime ;

        if (DateTime.TryParse(accessTime, out var accTime)) {
          return SelrifenUtils.ToSelrifenDate(accTime.ToUniversalTime());
        }
      }
      return null;
    }

    internal string GetVolumeName()
    {
      return Volume?.Name ?? "Unknown";
    }


    /// <summary>
    /// Same conversion as GetAllocationDate, applied to the original label time.
    /// </summary>
    internal long? GetCreationDate()
    {
      if ( Volume?.OriginalLabelTime != null) {
        var labelTime = Volume?.OriginalLabelTime ;
        if (DateTime.TryParse(labelTime, out var dateTime)) {
          return SelrifenUtils.ToSelrifenDate(dateTime.ToUniversalTime());
        }
      }
      return null;
    }

    internal string GetPoolName()
    {
      return Volume?.Pool ?? "Unknown";
    }

    internal long? GetByteCount()
    {
      // A missing written size gives null without calling the parser.
      if(Volume?.Written == null)
        return null;
      return DataSizeAdapter.Parse(Volume?.Written);
    }
    
    internal long? GetCapacity()
    {
      return null;
    }

    internal string GetTypeName()
    {
      return Volume?.Type ?? "Unknown";
    }

    internal string GetLibraryName()
    {
      return Volume?.Location ?? "Unknown";
    }
    public Volume Volume { get; set; }
  }
}
