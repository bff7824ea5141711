/*
 * Declares one zone type: id, name, max depth, a cardinality test and its zones.
 */
namespace AlvaNix.BrData
{
public interface IBrZoneTypeItem : IBrWritableTreeItem
{
bool IsOneToMany();
int GetId();
string GetName();
int GetMaxDepth();
IBrZoneData GetZones();
}
}
