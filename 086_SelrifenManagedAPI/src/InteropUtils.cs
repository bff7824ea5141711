namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// What plugins asked of the collection engine that hosted them.
	/// </summary>
	public static class InteropUtils
	{
		/// <summary>
		/// The key server properties are encrypted with. The engine handed out the site's
		/// configurable key when one was set; with no engine the default key applies, as in
		/// GeneralSettingsDAL.GetEncryptionKey when ConfigurableEncryptionKey is off.
		/// </summary>
		public static string GetEncryptionKey(string defaultEncryptionKey)
		{
			return defaultEncryptionKey;
		}

		/// <summary>
		/// Decrypts a server property value stored encrypted ("AES...").
		/// </summary>
		public static string DecryptValue(string value)
		{
			return AESEncryption.Decrypt(value, GetEncryptionKey("unknown"));
		}
	}
}
