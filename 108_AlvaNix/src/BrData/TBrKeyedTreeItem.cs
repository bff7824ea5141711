/*
 * Writable tree item that also carries a string key, fixed at construction and returned by GetKey.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public class TBrKeyedTreeItem : TBrWritableTreeItem, IBcWritableKeyedItem
{
private string mv_strKey;

public TBrKeyedTreeItem(string strKey, int nOrdinal) : base(nOrdinal)
{
mv_strKey=strKey;
}

/// <summary>
/// Uses -1 as the ordinal; TBrTreeMgmtData.AddItem gives any negative ordinal its next count.
/// </summary>
public TBrKeyedTreeItem(string strKey) : base(-1)
{
mv_strKey=strKey;
}

public string GetKey()
{
return mv_strKey;
}

}
}
