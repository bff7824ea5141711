using System.Runtime.InteropServices;

namespace AlvaNix.Common
{
	/// <summary>
	/// A writable item that is a node of a tree, found by its ordinal.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBcWritableTreeNode : IBcWritableItem, IBcOrdinalItem
	{
	}

	/// <summary>
	/// The writable list of a tree's nodes.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBcWritableTreeData : IBcWritableArrayData
	{
	}

	/// <summary>
	/// A writable item also found by its key.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBcWritableKeyedItem : IBcWritableItem, IBcKeyedItem
	{
	}
}
