namespace Common.Enums
{
	/// <summary>
	/// Protocol of a SOCKS proxy server; written as the "Type" number of the SOCKS client's profile.
	/// </summary>
	public enum ESocksServerType
	{
		Socks4 = 0,
		Socks5 = 1,
	}
}
