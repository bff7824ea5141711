/*
 * Provides shared helpers for reading collector data. HasColumn is a reader extension that
 * GetColumnSafe uses to test whether a column exists before reading it. The two mapping methods
 * turn a numeric client type id into a label. The proprietary mapping keeps a separate label for
 * each id from 1 to 14. The canonical mapping folds several of those ids into broader groups. Both
 * mappings return "Virtual Machine" for ids they do not list, including zero and negative values.
 */
using System;
using System.Data.Common;

namespace VeeamSPC.Utils
{
    public static class CollectorUtility
    {
        /// <summary>
        /// A linear scan over the column names, ignoring case. A reader with no fields returns
        /// false.
        /// </summary>
        public static bool HasColumn(this DbDataReader reader, string columnName)
        {
            for (var i = 0; i < reader.FieldCount; i++)
                if (reader.GetName(i).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Example: id 13 returns its own label here, while GetCanonicalClientType returns "Virtual
        /// Machine" for it.
        /// </summary>
        public static string GetProprietaryClientType(int proprietaryClientTypeId)
        {
            switch (proprietaryClientTypeId)
            {
                case 1:
                    return "Virtual Machine";
                case 2:
                    return "VM Disk";
                case 3:
                    return "vApp";
                case 4:
                    return "Backup";
                case 5:
                    return "Replica";
                case 6:
                    return "Physical Machine";
                case 7:
                    return "File";
                case 8:
                    return "NAS/Fileshare";
                case 9:
                    return "External Repository";
                case 10:
                    return "Object Storage Repository";
                case 11:
                    return "Agent Backup Job";
                case 12:
                    return "Linux/Windows Managed Server";
                case 13:
                    return "Hyper-V VM";
                case 14:
                    return "Nutanix AHV VM";
                default:
                    return "Virtual Machine";
            }
        }

        /// <summary>
        /// Ids 9 and 10 both become "Storage Repository", 11 becomes "Endpoint" and 12 becomes
        /// "Managed Server". Id 13 has no case, so it falls to the default together with 14.
        /// </summary>
        public static string GetCanonicalClientType(int proprietaryClientTypeId)
        {
            switch (proprietaryClientTypeId)
            {
                case 1:
                    return "Virtual Machine";
                case 2:
                    return "VM Disk";
                case 3:
                    return "vApp";
                case 4:
                    return "Backup";
                case 5:
                    return "Replica";
                case 6:
                    return "Physical Machine";
                case 7:
                    return "File";
                case 8:
                    return "NAS/Fileshare";
                case 9:
                case 10:
                    return "Storage Repository";
                case 11:
                    return "Endpoint";
                case 12:
                    return "Managed Server";
                case 14:
                default:
                    return "Virtual Machine";
            }
        }
    }
}
