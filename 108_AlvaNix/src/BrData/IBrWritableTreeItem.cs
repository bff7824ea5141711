using AlvaNix.Common;

namespace AlvaNix.BrData
{
/// <summary>
/// A writable tree node of the report data (zone types, zones).
/// </summary>
public interface IBrWritableTreeItem : IBcWritableTreeNode, IBrWritableData
{
}
}
