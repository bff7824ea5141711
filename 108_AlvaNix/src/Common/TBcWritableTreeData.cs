/*
 * A tree node is a writable item that must be given an ordinal. The tree container validates each
 * added item, then records it both in the main list and in a separate new-items list. The deleted
 * and modified lists start empty.
 */
using System;

namespace AlvaNix.Common
{
  public class TBcWritableTreeNode : TBcWritableItem, IBcWritableTreeNode
  {
    public TBcWritableTreeNode(Int32 nOrdinal)
      : base(nOrdinal) { }

  }

  public class TBcWritableTreeData : TBcWritableArrayData, IBcWritableTreeData
  {
    IBcArrayData mv_deletedTreeItemList;
    IBcArrayData mv_modifiedTreeItemList;
    IBcArrayData mv_newTreeItemList;

    public TBcWritableTreeData(TBrWritableDataEvent eOnWritableArrayDataChange)
      : base(eOnWritableArrayDataChange) 
    {
        mv_deletedTreeItemList = new TBcArrayData();
        mv_newTreeItemList = new TBcArrayData();
        mv_modifiedTreeItemList = new TBcArrayData();
    }

    public override void AddItem(IUnknown item, bool bIsNew = true)
    {
      // Validation runs first, so a rejected item reaches neither list.
      ValidateAndConfigure(item);
        
      mv_itemList.AddItem(item, false);
      mv_newTreeItemList.AddItem(item, false);
    }

    /// <summary>
    /// Checks the item for a blank or duplicate key and for a duplicate ordinal.
    /// </summary>
    /// <param name="item"></param>
    protected override void ValidateAndConfigure(IUnknown item)
    {
      base.ValidateAndConfigure(item);
    }
  }
}
