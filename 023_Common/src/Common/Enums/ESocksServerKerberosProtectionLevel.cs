namespace Common.Enums
{
	/// <summary>
	/// Per-message protection of a Kerberos (GSS-API) SOCKS session; 0 is the client profile's default.
	/// </summary>
	public enum ESocksServerKerberosProtectionLevel
	{
		Default = 0,
		Integrity = 1,
		Confidentiality = 2,
	}
}
