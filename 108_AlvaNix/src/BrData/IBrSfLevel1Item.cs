/*
 * Top tree node whose level 2 items can be added, deleted, counted, enumerated or found by name.
 */
using System.Collections.Generic;

namespace AlvaNix.BrData
{
public interface IBrSfLevel1Item : IBrSfTreeItem
{
void AddItem(IBrSfLevel2Item level2Item);
int CountItems();
IBrSfLevel2Item GetItem(string strLevel2Name);
IEnumerable<IBrSfLevel2Item> GetItems();
void DeleteItem(IBrSfLevel2Item item);
}
}
