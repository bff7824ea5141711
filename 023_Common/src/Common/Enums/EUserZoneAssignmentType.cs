namespace Common.Enums
{
	/// <summary>
	/// How a zone is assigned to a user (column "UserZoneAssignmentType", parameter
	/// "@assignment_type"). The UI says Include, IncludeAll and Exclude for the zone, the zone with its
	/// subtree, and the zone without its subtree; the server says InChargeOf, InChargeOfZoneSubtree
	/// and InChargeOfZoneOnly. A zone or zone type read without a user (ZoneType, Zone's shorter
	/// constructors) keeps the default, None.
	/// </summary>
	public enum EUserZoneAssignmentType
	{
		None = 0,
		InChargeOf = 1,
		InChargeOfZoneSubtree = 2,
		InChargeOfZoneOnly = 3,

		Include = InChargeOf,
		IncludeAll = InChargeOfZoneSubtree,
		Exclude = InChargeOfZoneOnly,
	}
}
