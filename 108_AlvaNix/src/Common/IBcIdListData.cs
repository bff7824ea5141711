/*
 * Declares a COM-visible dual list of integer ids that can be read or set as comma text. The list
 * can be combined with other lists by adding, deleting or intersecting, and can be copied,
 * indexed, and walked with a TIdHandler callback.
 */
using System.Runtime.InteropServices;

namespace AlvaNix.Common
{
	/// <summary>
	/// Interface that corresponds to TBcIdListData
	/// </summary>
	[ComVisible(true)]
	[GuidAttribute("140A0C32-8953-11D7-A72D-005004D18CAB")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBcIdListData : IUnknown
	{
		string CommaText	{ get; set; }

		void			AddId (			int nId									);
		void			AddIds (		IBcIdListData otherIdData				);
		void			Clear (											);
		bool			ContainsId (	int nId									);
		IBcIdListData	Copy (											);
		int				Count (											);
		void			DeleteId (		int nId									);
		void			DeleteIds (		IBcIdListData otherIdData				);
		void			Each (			TIdHandler idHanlder					);
		/// <summary>
		/// The index argument defaults to int.MaxValue when the caller omits it.
		/// </summary>
		bool			FindId (		int nId, int nIdx = int.MaxValue		);
		int				GetId (			int nIdx								);
		string			GetCommaText (									);
		bool			IntersectsWith ( IBcIdListData otherIdData				);
		bool			IntersectsWith ( IBcIdListData otherIdData,
										 IBcIdListData outIdData				);
		void			SetCommaText (	string strValue							);
	}

}
