/*
 * Writable tree node that keeps child tree data in an array and numbers the children 1, 2, 3 in
 * the order they are added.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public class TBrWritableTreeItem : TBcWritableTreeNode, IBrWritableData, IBrWritableTreeItem
{
private IBcArrayData mv_children;
private int mv_nOrdinalCount;

public TBrWritableTreeItem(int nOrdinal)
: base(nOrdinal)
{
mv_children = new TBcArrayData();
mv_nOrdinalCount = 1;
}

protected void AddChild(IBrTreeMgmtData treeNode)  {
treeNode.SetOrdinalCode(mv_nOrdinalCount);
mv_nOrdinalCount++;
// Routes the child's change events into this node's handler, then stores the child as not new.
treeNode.OnWritableItemChanged = this.HandleWritableArrayChange;
mv_children.AddItem(treeNode, false);
}
}
}
