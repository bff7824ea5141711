/*
 * Root tree node that keeps its items in a writable tree data store and hands out ordinal codes.
 * The store reports changes to HandleWritableArrayChange. The constructor's callback becomes this
 * node's own OnWritableItemChanged. AddItem numbers items that lack an ordinal and keeps the
 * counter above every ordinal it has seen.
 */
using System;
using System.Collections.Generic;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public class TBrTreeMgmtData : TBcWritableTreeNode, IBrTreeMgmtData, IBrWritableData
{
/// <summary>
/// Next free ordinal; it starts at 1 and only grows.
/// </summary>
private int mv_nOrdinalCount;
private IBcWritableTreeData mv_treeData;
public TBrTreeMgmtData() :
this(null) { }
public TBrTreeMgmtData(TBrWritableDataEvent callback) : base(0)
{
mv_nOrdinalCount = 1;
OnWritableItemChanged = callback;

mv_treeData = new TBcWritableTreeData(new TBrWritableDataEvent(HandleWritableArrayChange));
}

protected int AddItem(IBrWritableTreeItem item, bool bIsNew = true)
{
IBcOrdinalItem newItem = item as IBcOrdinalItem;
if (newItem.GetOrdinalCode() < 0)
{
item.SetOrdinalCode(mv_nOrdinalCount);
}

// The return value is the counter before the add, not the item's own ordinal.
int retVal = mv_nOrdinalCount;

((IBcWritableArrayData)mv_treeData).AddItem(item, bIsNew);
// Example: with the counter at 1, an item already at 7 returns 1 and moves the counter to 8. A
// later item at -1 then gets 8, returns 8 and moves the counter to 9.
mv_nOrdinalCount = Math.Max(mv_nOrdinalCount, newItem.GetOrdinalCode()) + 1;
return retVal;
}

public virtual int Count()  { return mv_treeData.CountItems(); }

public virtual IBcOrdinalItem FindItem(int nUniqueID)  { return ((IBcWritableArrayData)mv_treeData).FindItem(nUniqueID); }

public IReadOnlyList<IUnknown> GetUnknowns() { return mv_treeData.GetItems(); }
}
}
