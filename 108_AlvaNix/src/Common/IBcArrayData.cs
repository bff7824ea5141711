/*
 * Declares a COM-visible dual array contract whose AddItem reports success as a bool and can be
 * limited to unique items. Items are found by string key or ordinal code, deleted singly, all at
 * once or by key, and re-sorted.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AlvaNix.Common
{
/// <summary>
/// Interface that corresponds to TBcArrayData
/// </summary>
	[ComVisible(true)]
	[GuidAttribute("140A0C3D-8953-11D7-A72D-005004D18CAB")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBcArrayData : IUnknown
	{
		//array data
		bool					AddItem		(	IUnknown item, 
												bool bOnlyIfUnique = false				);
		int						CountItems	(											);
		void					DeleteItem	(	IUnknown item								);
		void					DeleteItems (											);
		void					DeleteItems (	string strKey								);
		IBcKeyedItem			FindItem	(	string strKey								);
		IBcOrdinalItem			FindItem	(	int nOrdinalCode								);
		IReadOnlyList<IUnknown>	GetItems	(											);
		void					ReSort		(											);
	}
}
