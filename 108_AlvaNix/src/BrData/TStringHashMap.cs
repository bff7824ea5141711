/*
 * String map with a flat text form. ToCSVString writes comma-separated key:value pairs sorted by
 * key, and Hash builds a new map from that form.
 */
using System.Linq;
using System.Text;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public class TStringHashMap : TBcHashMap<string, string>, IStringHashMap
{
public string GetString(string strKey)  { return base.GetValue(strKey); }
public void PutString(string strKey, string value)  { base.Put(strKey, value); }

public string ToCSVString()
{
var csv = base._hashData.OrderBy(kvp => kvp.Key).
Aggregate(new StringBuilder(), (sb, kvp) => sb.Append(",").Append(kvp.Key).Append(":").Append(kvp.Value)).ToString();
// Drops the leading comma, so a map of b to 2 and a to 1 gives "a:1,b:2"; an empty map gives "".
return csv.Length > 0 ? csv.Substring(1) : csv;
}

public static IStringHashMap Hash(string serializedHash)
{
var retVal = new TStringHashMap();
// Pieces that are blank or lack ":" are skipped; two pieces with the same key make ToDictionary
// throw.
retVal._hashData = serializedHash.Split(',').Where(kvs => !string.IsNullOrWhiteSpace(kvs) && kvs.Contains(":")).ToDictionary(item => item.BeforeFirst(":"), item => item.AfterFirst(":"));
return retVal;
}
}
}
