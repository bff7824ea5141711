/*
 * Looks up and compares string values in dynamic data: entry lists indexed by "key" and "value",
 * dictionaries, and an event indexed by field name.
 */
using System.Collections.Generic;
using System.Linq;

namespace AwsNative.TemporaryResources.Utils;

class DynamicUtil {
    public static string GetValue(IEnumerable<dynamic> items, string key)
    {
        // Only the first entry whose key matches is used; later duplicates are ignored.
        dynamic item = items.FirstOrDefault(t => t["key"].CompareTo(key) == 0);
        if (item == null) return null;
        return item["value"];
    }

    public static bool ContainsKey(dynamic obj, string key)
    {
        // Any other type, null included, gives false.
        if (obj is Dictionary<string, dynamic> dictionary)
        {
            return dictionary.ContainsKey(key);
        }

        return false;
    }

    public static bool CheckValue(IEnumerable<dynamic> items, string key, string value)
    {
        dynamic item = items.FirstOrDefault(t => t["key"].CompareTo(key) == 0);
        if (item == null) return false;
        if (item["value"].CompareTo(value) != 0) return false;
        return true;
    }

    public static bool CompareString(dynamic ctEvent, string key, string desiredValue)
    {
        // A null field returns false here, before CompareTo is called on it.
        if (ctEvent[key] == null) return false;

        if (ctEvent[key].CompareTo(desiredValue) != 0) return false;
        return true;
    }
}
