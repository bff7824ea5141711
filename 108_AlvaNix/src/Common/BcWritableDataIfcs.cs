/*
 * Declares COM-visible dual interfaces for writable data. One is an array that adds items, flagged
 * as new by default, counts them and finds them by string key or by ordinal code. The other is a
 * single item that carries delete-request and change callbacks and can be given an ordinal code.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AlvaNix.BrData;

namespace AlvaNix.Common
{
	/// <summary>
	/// Interface that corresponds to Abstract object ITkWritableArreyData.
	/// </summary>
	[ComVisible(true)]
	[GuidAttribute("140A0C39-8953-11D7-A72D-005004D18CAB")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBcWritableArrayData: IBrWritableData
	{
		void				AddItem		( IUnknown item, bool bIsNew   = true			);
		int					CountItems	( 								);
		IBcKeyedItem		FindItem	( string strKey					);
		IBcOrdinalItem		FindItem	( int nOrdinalCode				);
		IReadOnlyList<IUnknown>	GetItems	( 								);
	}

	/// <summary>
	/// Interface that corresponds to Abstract object ITkWritableItem.
	/// </summary>
	[ComVisible(true)]
	[GuidAttribute("140A0C3F-8953-11D7-A72D-005004D18CAB")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBcWritableItem: IBrWritableData
	{
		TBrWritableDataEvent OnDeleteRequest		{ get; set; }
		TBrWritableDataEvent OnWritableItemChanged	{ get; set; }
		void SetOrdinalCode ( int nOrdinal				);
	}
}
