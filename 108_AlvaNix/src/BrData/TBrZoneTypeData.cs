/*
 * Zone type tree built from database records, one zone type per record, with each type's id used
 * as its ordinal.
 */
using System.Collections.Generic;
using AlvaNix.BrDbo;

namespace AlvaNix.BrData
{
public class TBrZoneTypeData : TBrTreeMgmtData, IBrZoneTypeData
{
public TBrZoneTypeData(IEnumerable<IBrRecord> records)
{
// Every record must carry zonetype_id, maxdepth and cardinality, since .Value is taken from each.
foreach (var record in records)
{
AddZoneType(record.FieldByName("zonetype_id").AsNullableInteger(null).Value,
record.FieldByName("maxdepth").AsNullableInteger(null).Value,
record.FieldByName("cardinality").AsNullableInteger(null).Value,
record.FieldByName("zonetypename").AsString(null));
}
}

public IBrZoneTypeItem AddZoneType(int nZoneTypeId, int nMaxDepth, int nCardinality, string strZoneTypeName)
{
IBrZoneTypeItem retVal = new TBrZoneTypeItem(nZoneTypeId, nMaxDepth, nCardinality, strZoneTypeName);
// The type id is already the ordinal, so AddItem keeps it unless it is negative, and FindZoneType
// can find it by that id.
AddItem(retVal, false);
return retVal;
}
public IBrZoneTypeItem FindZoneType(int nZoneTypeId) { return FindItem(nZoneTypeId) as IBrZoneTypeItem; }

public IEnumerable<IBrZoneTypeItem> GetZoneTypes()
{
foreach(var zoneTypeItem in GetUnknowns())
{
// An item that is not a zone type is yielded as null rather than skipped.
yield return zoneTypeItem as IBrZoneTypeItem;
}
}
}
}
