namespace Common.Enums
{
	/// <summary>
	/// A caller's most privileged Selrifen role (AppServer GetMostPrivilegedRoleForCurrentUser, on the wire to the
	/// UI and tools). Ordered from most to least privileged: the server refuses to add a caller who isn't an
	/// administrator to a group whose role is lower in value than his own.
	/// </summary>
	public enum ERole
	{
		None = 0,
		Administrator = 1,
		Operator = 2,
		StandardUser = 3,
		RestrictedUser = 4,
	}
}
