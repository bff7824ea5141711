using System;
using System.Runtime.InteropServices;

namespace AlvaNix.Common
{
	/// <summary>
	/// IUnknown is the C++ interface which all COM objects expose. (Well, almost all
	/// of them.) C# does not support IUnknown in .NET, but we need a way of passing classes
	/// as replacements for IUnknown. So here it is.
	/// The base interface for all MTS-enabled objects, implementing reference counting.
	/// </summary>
	[ComImport(), ComVisible(true), Guid("00000000-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUnknown 
	{
		/// <summary>
		/// PreserveSig returns the HRESULT as an int instead of turning a failure into an
		/// exception.
		/// </summary>
		[PreserveSig()]
		int QueryInterface ([In] Guid riid, [Out] out object vObject);

		/// <summary>
		/// The new keyword hides any inherited member of the same name; vtable order follows
		/// declaration order, so these members must not be reordered.
		/// </summary>
		new uint AddRef();

		new uint Release();
	}
}
