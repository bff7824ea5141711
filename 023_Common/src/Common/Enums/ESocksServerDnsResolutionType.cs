namespace Common.Enums
{
	/// <summary>
	/// Where host names are resolved; written as the "RemoteDNS" number of the SOCKS client's profile.
	/// </summary>
	public enum ESocksServerDnsResolutionType
	{
		Local = 0,
		Remote = 1,
	}
}
