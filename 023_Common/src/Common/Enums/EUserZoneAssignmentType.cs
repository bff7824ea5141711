namespace Common.Enums
{
	/// <summary>
	/// How a zone is assigned to a user (column "UserZoneAssignmentType", parameter
	/// "@assignment_type"). The UI says Include, IncludeAll and Exclude for the zone, the zone with its
	/// subtree, and the zone without its subtree; the server says InChargeOf, InChargeOfZoneSubtree
	/// and InChargeOfZoneOnly.
	/// </summary>
	public enum EUserZoneAssignmentType
	{
		InChargeOf = 1,
		InChargeOfZoneSubtree = 2,
		InChargeOfZoneOnly = 3,

		Include = InChargeOf,
		IncludeAll = InChargeOfZoneSubtree,
		Exclude = InChargeOfZoneOnly,
	}
}
