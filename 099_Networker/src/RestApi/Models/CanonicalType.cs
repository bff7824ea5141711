/*
 * Classifies a media type description into a canonical storage type by case-insensitive substring
 * match, checking "data domain", then "tape", then "cloud". The first hit wins, and null, empty or
 * unmatched text gives Undefined.
 */
using Selrifen.ManagedAPI;
using System;

namespace Networker.RestApi.Models {
  class CanonicalType {
    public static BackupJob.CanonicalTypes Parse(string mediaType) {
      var nt = mediaType?.ToLower();
      if ( nt == null || nt.Length == 0) {
        return BackupJob.CanonicalTypes.Undefined;
      }
      if ( nt.Contains("data domain")) {
        return BackupJob.CanonicalTypes.DataDomain;
      }
      if ( nt.Contains("tape")) {
        return BackupJob.CanonicalTypes.Tape;
      }
      if ( nt.Contains("cloud")) {
        return BackupJob.CanonicalTypes.Cloud;
      }
      return BackupJob.CanonicalTypes.Undefined;
    }
		
	}
}
