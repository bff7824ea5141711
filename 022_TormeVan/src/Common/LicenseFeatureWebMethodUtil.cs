/*
 * Gates commands and event parameters by command type against the loaded module license flags. A
 * missing status, or one whose load failed, denies everything: IsCommandAllowed returns false and
 * FilterByLicense returns an empty list. Command types not in Rules are allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TormeVan.CommonUI;

namespace TormeVan.Common
{
    public static class LicenseFeatureWebMethodUtil   {
        /// <summary>
        /// Storage requires the storage module, and the other three require the audit module. The
        /// lookup ignores case, so "storage" matches.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, Func<ModuleLicenseStatus, bool>> Rules =
            new Dictionary<string, Func<ModuleLicenseStatus, bool>>( StringComparer.OrdinalIgnoreCase )
            {
                ["Storage"] = lic => lic.IsStorageModuleEnabled,
                ["DisasterRecovery"] = lic => lic.IsAuditModuleEnabled,
                ["PolicyUpdate"] = lic => lic.IsAuditModuleEnabled,
                ["SystemEvents"] = lic => lic.IsAuditModuleEnabled,
            };

        public static bool IsCommandAllowed( string commandType, ModuleLicenseStatus licenseStatus )
        {
            if ( licenseStatus == null || licenseStatus.LicenseStatusLoadFailed )
            {
                return false;
            }

            if ( string.IsNullOrWhiteSpace( commandType ) ||
                !Rules.TryGetValue( commandType,  out var rule ) )
            {
                // Once a status has loaded, a blank or unlisted command type is always allowed.
                return true;
            }

            return rule( licenseStatus );
        }

        public static List<SelrifenEventParam> FilterByLicense( IEnumerable<SelrifenEventParam> parameters, ModuleLicenseStatus licenseStatus )
        {
            if ( licenseStatus == null || licenseStatus.LicenseStatusLoadFailed )
            {
                return new List<SelrifenEventParam>(  );
            }

            // Null entries, entries without a parameter dictionary and entries without a
            // CommandType are all kept. A null input sequence ends up as an empty list.
            var filteredParameters = parameters?.Where( p => p?.Parameters == null 
                || !p.Parameters.TryGetValue( "CommandType", out var ct ) 
                || IsCommandAllowed( ct, licenseStatus ) )
                .ToList();
           
            return filteredParameters ?? new List<SelrifenEventParam>();
        }
    }
}
