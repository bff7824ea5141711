/*
 * Zone type node whose ordinal is the type id and whose key is its name; it owns one zone list,
 * added as its child.
 */
namespace AlvaNix.BrData
{
public class TBrZoneTypeItem : TBrKeyedTreeItem, IBrZoneTypeItem
{
private int mv_nMaxDepth;
private int mv_nCardinality;
private IBrZoneData mv_Zones;

public TBrZoneTypeItem(int nZoneTypeId, int nMaxDepth, int nCardinality, string strZoneTypeName) :
base(strZoneTypeName, nZoneTypeId)
{
mv_nMaxDepth = nMaxDepth;
mv_nCardinality = nCardinality;
// The zone list's parent name is the type name plus a backslash, so for "Site" GetNameMaxLength
// gives 255 - 5 = 250.
mv_Zones = new TBrZoneData(HandleWritableArrayChange, nZoneTypeId, strZoneTypeName + @"\");
AddChild((IBrTreeMgmtData)mv_Zones);
}

/// <summary>
/// Only a cardinality of 1 returns true.
/// </summary>
public bool IsOneToMany() { return mv_nCardinality == 1; }
public int GetId() { return GetOrdinalCode(); }
public string GetName() { return GetKey(); }
public int GetMaxDepth() { return mv_nMaxDepth; }
public IBrZoneData GetZones() { return mv_Zones; }
}
}
