namespace Common.Enums
{
	/// <summary>
	/// Kind of item assigned to clients; the member names are also the keys of the assignment
	/// lists and of the "Assign_"/"Unassign_" criteria.
	/// </summary>
	public enum EAssignItemType
	{
		Zones,
		SLAProfiles,
		PriceLists,
	}
}
