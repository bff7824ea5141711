namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The plugins' side of the product's AES scheme. It bridged to native CryptoService.dll,
	/// which is not in the tree; Common.Crypto.AESEncryption is the same scheme in managed code
	/// (the one the server encrypts server properties with), so both calls go there.
	/// </summary>
	public static class AESEncryption
	{
		public static string Encrypt( string what, string pass ) => Common.Crypto.AESEncryption.Encrypt( what, pass );

		public static string Decrypt( string what, string pass ) => Common.Crypto.AESEncryption.Decrypt( what, pass );
	}
}
