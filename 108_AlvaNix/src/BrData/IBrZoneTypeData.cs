/*
 * Declares a zone type tree: types are added with id, depth, cardinality and name, found by id, or
 * enumerated.
 */
using System.Collections.Generic;

namespace AlvaNix.BrData
{
public interface IBrZoneTypeData : IBrTreeMgmtData
{
IBrZoneTypeItem AddZoneType(int nZoneTypeId, int nMaxDepth, int nCardinality, string strZoneTypeName);
IBrZoneTypeItem FindZoneType(int nZoneTypeId);
IEnumerable<IBrZoneTypeItem> GetZoneTypes();
}
}
