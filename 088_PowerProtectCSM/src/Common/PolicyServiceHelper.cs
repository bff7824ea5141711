/*
 * Builds policy, schedule, client, target and CMDB client records from protection API plans and
 * policies. Plans are linked to a vendor policy through any of three policy id fields, schedule
 * ids join the policy id and schedule name, and client records are deduplicated by policy id or
 * client name in dictionaries the caller owns. AddPolicySchedule and AddPolicyTarget write each
 * new record both to the caller's list and to the parent object's own collection.
 */
using Selrifen.ManagedAPI;
using static PowerProtectCSM.Common.Constants;
using PowerProtectCSM.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PowerProtectCSM.Common
{
    public static class PolicyServiceHelper
    {
        /// <summary>
        /// A plan matches when its backup, cross-account or cross-region policy id equals the given
        /// id, so one policy can map to several plans; a null list returns null rather than an
        /// empty list.
        /// </summary>
        public static List<ProtectionPlansResponse> FindAssociatedProtectionPlans(List<ProtectionPlansResponse> ProtectionPlans, string vendorPolicyId)
        {
            if (ProtectionPlans == null)
                return null;

            return ProtectionPlans.Where(p => p.BackupPolicyId == vendorPolicyId || 
                                              p.CrossAccountPolicyId == vendorPolicyId ||
                                              p.CrossRegionPolicyId == vendorPolicyId)
                                  .ToList();
        }

        /// <summary>
        /// A null description becomes an empty string.
        /// </summary>
        public static string GetPolicyDescription(PoliciesResponse vPolicy) => vPolicy.Description ?? string.Empty;

        public static string GetPolicyName(PoliciesResponse vPolicy) => vPolicy.Name;

        public static string GetPolicyId(PoliciesResponse vPolicy) => vPolicy.Id;

        /// <summary>
        /// Plain concatenation without a separator, e.g. policy P1 with schedule Daily gives
        /// "P1Daily".
        /// </summary>
        public static string GetScheduleId(PolicyInfo policyInfo, string scheduleName) => $"{policyInfo.PolicyID}{scheduleName}";

        public static string GetPolicyClientPlatform(ProtectionPlansResponse plan, string resourceType)
        {
            var cloudType = CommonServiceHelper.GetCloudProviderType(plan.CloudProvider);

            // The resource type is appended in parentheses when present, e.g. provider aws with
            // RDS gives "AWS Cloud (RDS)".
            if (!string.IsNullOrEmpty(resourceType))
            {
                return $"{cloudType} ({resourceType})";
            }
            return cloudType;
        }

        /// <summary>
        /// The client name is the resource id after its last slash.
        /// </summary>
        public static string GetPolicyClientNameByResource(Resource resource) => CommonServiceHelper.GetCleanResourceId(resource.Id);

        public static string GetPolicyClientNameByTag(Tag tag) => $"tag: {tag.Name}";

        public static string GetScheduleDescription(PoliciesResponse vPolicy, string scheduleType)
        {
            // Each case reads the matching schedule object from the policy and adds optional parts
            // only when set: frequency when non-empty, retention when above zero. Unknown schedule
            // types give "No Schedule Available".
            switch (scheduleType)
            {
                case "Daily":
                    var daily = vPolicy.DailySchedule;
                    var tempDailySchedule = "Daily - ";
                    // Anything but an explicit false reads as work days; e.g. OnlyWorkDays false,
                    // no frequency, retention 7 in Day units gives "Daily - Every Day - Retention:
                    // 7 Day(s)".
                    tempDailySchedule += daily.OnlyWorkDays == false ? "Every Day" : "On Work Days";
                    tempDailySchedule += !string.IsNullOrEmpty(daily.Frequency) ? (" - Frequency: " + daily.Frequency) : string.Empty;
                    tempDailySchedule += daily.Retention > 0 ? $" - Retention: {daily.Retention} {daily.RetentionUnit}(s)" : string.Empty;
                    return tempDailySchedule;

                case "Weekly":
                    var weekly = vPolicy.WeeklySchedule;
                    var tempWeeklySchedule = "Weekly - Day of the Week: " + weekly.DayOfWeek;
                    tempWeeklySchedule += !string.IsNullOrEmpty(weekly.Frequency) ? (" - Frequency: " + weekly.Frequency) : string.Empty;
                    tempWeeklySchedule += weekly.Retention > 0 ? $" - Retention: {weekly.Retention} {weekly.RetentionUnit}(s)" : string.Empty;
                    return tempWeeklySchedule;

                case "Monthly":
                    var monthly = vPolicy.MonthlySchedule;
                    var tempMonthlySchedule = "Monthly";
                    // Day and week parts appear only when WeekDay and that field are both set.
                    tempMonthlySchedule += monthly.WeekDay?.DayOfWeek != null ? $" - Day of the Week: {monthly.WeekDay.DayOfWeek}" : string.Empty;
                    tempMonthlySchedule += monthly.WeekDay?.WeekOfMonth != null ? $" - Week of the Month: {monthly.WeekDay.WeekOfMonth}" : string.Empty;
                    tempMonthlySchedule += monthly.Retention > 0 ? $" - Retention: {monthly.Retention} {monthly.RetentionUnit}(s)" : string.Empty;
                    return tempMonthlySchedule;

                default:
                    return "No Schedule Available";
            }
        }

        public static void AddPolicySchedule(List<PolicySchedule> policyScheduleList, PoliciesResponse vPolicy, PolicyInfo policyInfo, string scheduleName, string scheduleType)
        {
            var scheduleDescription = GetScheduleDescription(vPolicy, scheduleType);

            var policySchedule = new PolicySchedule
            {
                PolicyID = policyInfo.PolicyID,
                ScheduleID = GetScheduleId(policyInfo, scheduleName),
                ScheduleName = scheduleName,
                ScheduleType = scheduleType,
                CanonicalLevel = "Unknown",
                Description = scheduleDescription,
                ScheduleEnabled = true,
                PolicyInfo = policyInfo
            };
            // The same object goes into the policy info's schedule collection and the flat list,
            // so it is reachable both ways.
            policyInfo.PolicySchedule.Add(policySchedule);
            policyScheduleList.Add(policySchedule);
        }

        public static void AddPolicyClient(Dictionary<string, HashSet<PolicyClient>> policyClientDictionary, PolicyClient policyClient)
        {
            // Clients are grouped per policy id, and the first client for a policy creates its
            // set; duplicates are judged by the HashSet's equality for PolicyClient.
            if (!policyClientDictionary.TryGetValue(policyClient.PolicyID, out var clientSet))
            {
                clientSet = new HashSet<PolicyClient>();
                policyClientDictionary[policyClient.PolicyID] = clientSet;
            }

            if (!clientSet.Contains(policyClient))
            {
                clientSet.Add(policyClient);
            }
        }

        public static void AddPolicyTarget(List<PolicyTarget> policyTargetList, PolicyClient policyClient, string targetName)
        {
            // Each target gets a fresh GUID as its id, so repeated calls with the same name create
            // distinct targets.
            var target = new PolicyTarget
            {
                TargetID = Guid.NewGuid().ToString(),
                TargetName = targetName,
                PolicyClient = policyClient,
            };
            policyTargetList.Add(target);
            if (!policyClient.PolicyTarget.Any(t => t.TargetID == target.TargetID))
            {
                policyClient.PolicyTarget.Add(target);
            }
        }

        public static void AddCmdbClient(Dictionary<string, CmdbClient> cmdbClients, PolicyClient policyClient, string contact, string cloudAccountId)
        {
            // Keyed by client name, which also fills the record id and nickname; the first call
            // for a name wins and later contact or account values are ignored.
            if (!cmdbClients.ContainsKey(policyClient.ClientName))
            {
                cmdbClients.Add(policyClient.ClientName, new CmdbClient()
                {
                    CmdbBackupClientName = policyClient.ClientName,
                    CmdbClientRecordId = policyClient.ClientName,
                    ClientNickName = policyClient.ClientName,
                    ClientOs = policyClient.ClientPlatform,
                    Contact = contact,
                    BackupRequired = 1,
                    CmdbAccount = cloudAccountId

                });
            }
        }

        public static void AddClient(Dictionary<string, Client> clients, PolicyClient policyClient, string contact)
        {
            // Same first-wins rule by client name for plain client records.
            if (!clients.ContainsKey(policyClient.ClientName))
            {
                clients.Add(policyClient.ClientName, new Client()
                {
                    ClientName = policyClient.ClientName,
                    ClientOs = policyClient.ClientPlatform,
                    Contact = contact
                });
            }
        }
    }
}
