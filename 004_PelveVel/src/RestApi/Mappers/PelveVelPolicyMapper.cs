/*
 * Converts plan DTOs from the API into policy, schedule and policy-client records. Both policy
 * methods follow the same pattern. Items without a plan id are skipped, and a schedule type is
 * derived from the RPO. Each remaining item then produces one schedule and one PolicyInfo keyed by
 * plan name. The PolicyInfo list is deduplicated with the comparer from
 * PelveVelPolicyDataCollector. MapClients builds clients from client DTOs, and MapPolicyClients
 * links plans to their clients while also adding unseen clients to the list it is given.
 */
using Selrifen.ManagedAPI;
using PelveVel.RestApi.Api.Dto;
using PelveVel.RestApi.Api.ResponseModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveVel.RestApi.Mappers
{
    public class PelveVelPolicyMapper
    {
        /// <summary>
        /// Both out lists are always assigned. Null or empty input leaves them empty and logs
        /// nothing.
        /// </summary>
        public void GetBackupPolicyInfo(List<BackupPlanDto> polices, out List<PolicyInfo> policyInfoList, out List<PolicySchedule> policyScheduleList)
        {
            policyInfoList = new List<PolicyInfo>();
            policyScheduleList = new List<PolicySchedule>();
            if (polices?.Count > 0)
            {
                foreach (var item in polices)
                {
                    // Items with no plan or plan id produce neither a schedule nor a policy.
                    if (item.Plan?.PlanId != null)
                    {
                        string scheduleType = "Unknown";
                        if (item.RpoInMinutes != null)
                        {
                            // Integer division by the 1440 minutes in a day. For example, 1440
                            // gives 1 (Daily) and 10080 gives 7 (Weekly). 2880 gives 2 and 720
                            // gives 0, both Unknown. 2000 also gives 1, so it counts as Daily.
                            switch ((long)item.RpoInMinutes / (24 * 60))
                            {
                                case 1: scheduleType = "Daily"; break;
                                case 7: scheduleType = "Weekly"; break;
                            }
                        }

                        // The schedule carries the plan name as PolicyID, so it links to the
                        // PolicyInfo by name. The schedule list is never deduplicated, so it can
                        // be longer than the policy list.
                        PolicySchedule policyScheduleObj = new PolicySchedule
                        {
                            ScheduleID = scheduleType, //policy id not available in the api response
                            ScheduleName = scheduleType,
                            ScheduleType = scheduleType,
                            Description = scheduleType,
                            PolicyID = item.Plan.PlanName //policy ids as not available in the api response
                        };
                        policyScheduleList.Add(policyScheduleObj);

                        // The schedule type doubles as PolicyType. Enabled is true only when
                        // PlanStatusFlag is exactly 0.
                        PolicyInfo policyObj = new PolicyInfo
                        {
                            PolicyID = item.Plan.PlanName, //policy unique id not available in the api response
                            PolicyName = item.Plan.PlanName, //policy name
                            PolicyDescription = item.Plan.PlanSummary,
                            PolicyType = scheduleType,
                            Enabled = item.PlanStatusFlag == 0, //mapping status = 0 to Enabled
                        };
                        policyInfoList.Add(policyObj);
                    }

                    // This runs inside the loop after every item. Distinct keeps the first of any
                    // entries the comparer treats as equal, so the final list matches a single
                    // pass at the end.
                    var comparer = new PelveVelPolicyDataCollector.PolicyInfoComparer();
                    policyInfoList = policyInfoList.Distinct(comparer).ToList();
                }
                Logger.LogDomInfo("PelveVel: Collected {0} Policies", policyInfoList.Count);
            }
        }

        /// <summary>
        /// Same flow as GetBackupPolicyInfo, except that PolicyType is always "Plan" and a missing
        /// summary becomes an empty string instead of null.
        /// </summary>
        public void GetPolicyInfo(List<PlanDto> plans, out List<PolicyInfo> policyInfoList, out List<PolicySchedule> policyScheduleList)
        {
            policyInfoList = new List<PolicyInfo>();
            policyScheduleList = new List<PolicySchedule>();
            if (plans != null && plans.Any())
            {
                foreach (var item in plans)
                {
                    if (item.Plan?.PlanId != null)
                    {
                        string scheduleType = "Unknown";
                        if (item.RpoInMinutes != null)
                        {
                            switch ((long)item.RpoInMinutes / (24 * 60))
                            {
                                case 1: scheduleType = "Daily"; break;
                                case 7: scheduleType = "Weekly"; break;
                            }
                        }

                        PolicySchedule policyScheduleObj = new PolicySchedule
                        {
                            ScheduleID = scheduleType, //policy id not available in the api response
                            ScheduleName = scheduleType,
                            ScheduleType = scheduleType,
                            Description = scheduleType,
                            PolicyID = item.Plan.PlanName //policy ids as not available in the api response
                        };
                        policyScheduleList.Add(policyScheduleObj);

                        PolicyInfo policyObj = new PolicyInfo
                        {
                            PolicyID = item.Plan?.PlanName, //policy unique id not available in the api response
                            PolicyName = item.Plan?.PlanName //policy name
                            ,
                            PolicyDescription = !string.IsNullOrEmpty(item.Plan?.PlanSummary) ? item.Plan?.PlanSummary : string.Empty
                            ,
                            PolicyType = "Plan"
                            ,
                            Enabled = item.PlanStatusFlag == 0 //mapping status = 0 to Enabled
                        };
                        policyInfoList.Add(policyObj);
                    }

                    var comparer = new PelveVelPolicyDataCollector.PolicyInfoComparer();
                    policyInfoList = policyInfoList.Distinct(comparer).ToList();
                }
                Logger.LogDomInfo("PelveVel: Collected {0} Policies", policyInfoList.Count);
            }
        }
        /// <summary>
        /// Every DTO must have ClientEntity and its Client set, because they are dereferenced
        /// without checks. Entries with empty names are dropped, and duplicates are kept.
        /// </summary>
        public List<Client> MapClients(List<ClientDto> clientsDto)
        {
            List<Client> clients = new List<Client>();
            if (clientsDto == null || clientsDto.Count == 0)
            {
                return clients;
            }
            foreach (var client in clientsDto)
            {
                if (!string.IsNullOrEmpty(client.ClientEntity.Client.ClientName))
                {
                    Client clientObj = new Client()
                    {
                        ClientName = client.ClientEntity.Client.ClientName
                    };
                    clients.Add(clientObj);
                }
            }
            return clients;
        }

        /// <summary>
        /// Returns null for null plans. The clients list must be non-null whenever any plan has
        /// clients, because it is searched and extended in place.
        /// </summary>
        public List<PolicyClient> MapPolicyClients(List<Client> clients,List<PlanDto> plans)
        {
            if (plans == null) return null;
            
            var policyClients = new List<PolicyClient>();
            foreach(var plan in plans)
            {
                if (plan == null)
                    continue;

                if (plan.Clients?.Any() == true)
                {

                    foreach (var client in plan.Clients)
                    {
                        // One record is created per plan/client pair, with the client name used as
                        // both id and name. For example, plan A with clients x and y plus plan B
                        // with x gives three records and adds x and y to an empty clients list.
                        var policyClient = new PolicyClient()
                        {
                            PolicyID = plan.Plan.PlanName,
                            ClientID = client.Name,
                            ClientName = client.Name
                        };
                        policyClients.Add(policyClient);

                        // Exact, case-sensitive name match, so "Srv" and "srv" are added as two
                        // clients.
                        if (!clients.Exists(x => x.ClientName == client.Name))
                        {
                            Client clientObj = new Client()
                            {
                                ClientName = client.Name
                            };
                            clients.Add(clientObj);
                        }
                    }
                }
            }
            return policyClients;
        }
    }
}
