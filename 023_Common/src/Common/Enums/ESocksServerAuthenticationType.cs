namespace Common.Enums
{
	/// <summary>
	/// How the SOCKS client signs in: SocksServer carries a user name and password, or a Kerberos
	/// protection level.
	/// </summary>
	public enum ESocksServerAuthenticationType
	{
		None = 0,
		UserNamePassword = 1,
		Kerberos = 2,
	}
}
