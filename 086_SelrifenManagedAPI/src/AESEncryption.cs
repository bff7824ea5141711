using System.Runtime.InteropServices;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Bridges to native CryptoService.dll with cdecl; the DLL must be locatable at run time or the
	/// first call throws.
	/// </summary>
	public static class AESEncryption
	{
		[DllImport( "CryptoService.dll", CallingConvention=CallingConvention.Cdecl )]
		public extern static string Encrypt( string what, string pass );

		[DllImport( "CryptoService.dll", CallingConvention=CallingConvention.Cdecl )]
		public extern static string Decrypt( string what, string pass );
	}
}
