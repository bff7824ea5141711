/*
 * Holds one static hash set of query criteria codes, suited to constant-time membership checks.
 */
using System.Collections.Generic;

namespace AlvaNix.BrGlobals
{
	public class TBrQueryCriteriaSubsets
	{
		/// <summary>
		/// The collection initializer calls HashSet.Add for each entry, which ignores a code
		/// already present, so BCReportColumns, listed twice, is stored once. The field is public,
		/// static and not read-only, so any code can replace the set or change its contents, and
		/// every user sees the change.
		/// </summary>
		public static HashSet<TBrQueryCriteriaCode> SetOfListCriteria = new HashSet<TBrQueryCriteriaCode>
		{
			TBrQueryCriteriaCode.Servers,
			TBrQueryCriteriaCode.Clients,
			TBrQueryCriteriaCode.Owners,
			TBrQueryCriteriaCode.Zones,
			TBrQueryCriteriaCode.JobGroups,
			TBrQueryCriteriaCode.ClientPriorities,
			TBrQueryCriteriaCode.Levels,
			TBrQueryCriteriaCode.BackupLevels,
			TBrQueryCriteriaCode.Products,
			TBrQueryCriteriaCode.MediaServers,
			TBrQueryCriteriaCode.Libraries,
			TBrQueryCriteriaCode.ServerNames,
			TBrQueryCriteriaCode.ClientNames,
			TBrQueryCriteriaCode.OwnerNames,
			TBrQueryCriteriaCode.ZoneNames,
			TBrQueryCriteriaCode.JobGroupNames,
			TBrQueryCriteriaCode.ClientPriorityNames,
			TBrQueryCriteriaCode.LevelNames,
			TBrQueryCriteriaCode.BackupLevelNames,
			TBrQueryCriteriaCode.MediaServerNames,
			TBrQueryCriteriaCode.LibraryNames,
			TBrQueryCriteriaCode.DeviceNames,
			TBrQueryCriteriaCode.MediaNames,
			TBrQueryCriteriaCode.BCReportColumns,
			TBrQueryCriteriaCode.SLAProfiles,
			TBrQueryCriteriaCode.PriceLists,
			TBrQueryCriteriaCode.ZoneTypes,
			TBrQueryCriteriaCode.NegatedZoneTypes,
			TBrQueryCriteriaCode.NegatedZones,
			TBrQueryCriteriaCode.UnassignedZoneTypes,
			TBrQueryCriteriaCode.BCReportColumns,
			TBrQueryCriteriaCode.NbuPolicies,
			TBrQueryCriteriaCode.NbuPolicyNames,
			TBrQueryCriteriaCode.NbuPolicyTypes,
			TBrQueryCriteriaCode.NbuPolicyClients,
			TBrQueryCriteriaCode.NbuPolicySchedules,
			TBrQueryCriteriaCode.NbuPolicyStorageUnits,
			TBrQueryCriteriaCode.NbuPolicyStorageGroups,
			TBrQueryCriteriaCode.NbuPolicySLPs,
			TBrQueryCriteriaCode.TsmPolicyDomains,
			TBrQueryCriteriaCode.TsmPolicyDomainNames,
			TBrQueryCriteriaCode.TsmPolicyClientSchedules,
			TBrQueryCriteriaCode.TsmPolicyAdminSchedules,
			TBrQueryCriteriaCode.TsmPolicyNodes,
			TBrQueryCriteriaCode.TsmPolicyMgmtClasses,
			TBrQueryCriteriaCode.TsmPolicyOptionSets,
		};
	}
}
