/*
 * Middle tree node: holds level 3 items found by name and takes a level 1 item as its parent.
 */
using System.Collections.Generic;

namespace AlvaNix.BrData
{
public interface IBrSfLevel2Item : IBrSfTreeItem
{
void AddItem(IBrSfLevel3Item level3Item);
int CountItems();
IBrSfLevel3Item GetItem(string strLevel3Name);
IEnumerable<IBrSfLevel3Item> GetItems();
void SetParentItem(TBrSfLevel1Item level1Item);
void DeleteItem(IBrSfLevel3Item item);
}
}
