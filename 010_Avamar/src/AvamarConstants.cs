/*
 * Holds shared placeholder strings and a read-only reference to a map from pool type names to
 * display names, where the undefined value maps to itself.
 */
using System.Collections.Generic;

namespace Avamar
{
    static class AvamarConstants
    {
        public static string UNDEFINED = "Undefined";
        public static string UNKNOWN = "Unknown";

        public readonly static Dictionary<string, string> typeMappings = new Dictionary<string, string>() {
            { "Avamar", "Disk" },
            { "DD", "Data Domain" },
            { UNDEFINED, UNDEFINED }
        };
    }
}
