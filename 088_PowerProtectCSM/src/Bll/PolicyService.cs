/*
 * Fetches policies and protection plans through the API repository and flattens them into policy,
 * schedule, client, CMDB-client, managed-client and target collections held in instance fields.
 * CollectPolicies loads both lists, then hands each policy to ParsePolicy. ParsePolicy records the
 * policy and its schedules and walks the protection plans linked to it. Every resource and tag of
 * those plans becomes a PolicyClient, which CreateAndRegisterClient passes into all four
 * client-side collections. The Get methods only read these fields, so they return data once
 * CollectPolicies has finished.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using PowerProtectCSM.Dto;
using PowerProtectCSM.IoC.Repositories;
using PowerProtectCSM.IoC.Services;
using PowerProtectCSM.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PowerProtectCSM.Bll
{
    public class PolicyService : IPolicyService
    {
        private readonly IApiRepository _apiRepository;
        /// <summary>
        /// Raw API responses. ProtectionPlans is read later by ParseProtectionPlans, so it must be
        /// loaded before any policy is parsed.
        /// </summary>
        private List<PoliciesResponse> Policies;
        private List<ProtectionPlansResponse> ProtectionPlans;

        /// <summary>
        /// Output collections filled during parsing, only through the PolicyServiceHelper Add
        /// methods called from ParsePolicy and CreateAndRegisterClient.
        /// </summary>
        private List<PolicyInfo> _policyInfoList = new List<PolicyInfo>();
        private List<PolicySchedule> _policyScheduleList = new List<PolicySchedule>();
        private Dictionary<string, HashSet<PolicyClient>> _policyClientDictionary = new Dictionary<string, HashSet<PolicyClient>>();
        private Dictionary<string, CmdbClient> _cmdbClients = new Dictionary<string, CmdbClient>();
        private Dictionary<string, Selrifen.ManagedAPI.Client> _clients = new Dictionary<string, Selrifen.ManagedAPI.Client>();
        private List<PolicyTarget> _policyTargetList = new List<PolicyTarget>();

        public PolicyService(IApiRepository repository)
        {
            _apiRepository = repository;
        }

        /// <summary>
        /// Returns the live field list, not a copy, so callers see and can change the service's own
        /// list.
        /// </summary>
        public List<PolicyInfo> GetPolicyInfoList() 
        { 
            return _policyInfoList; 
        }

        public List<PolicySchedule> GetScheduleList() 
        { 
            return _policyScheduleList; 
        }

        /// <summary>
        /// Flattens every per-key set into one new list, so a client appears once for each set that
        /// holds it.
        /// </summary>
        public List<PolicyClient> GetPolicyClients() 
        {
            return _policyClientDictionary?.Values?
                .SelectMany(x => x)
                .ToList(); 
        }

        /// <summary>
        /// Unlike the policy, schedule and target getters, this and GetClients build a new list
        /// from the dictionary values on each call.
        /// </summary>
        public List<CmdbClient> GetCmdbClients() 
        { 
            return _cmdbClients.Values.ToList(); 
        }

        public List<Selrifen.ManagedAPI.Client> GetClients() 
        { 
            return _clients.Values.ToList(); 
        }

        public List<PolicyTarget> GetTargets() 
        { 
            return _policyTargetList; 
        }

        public async Task CollectPolicies(Capture capture)
        {
            // With Capture.None both requests start before either is awaited and run concurrently.
            // Any other value awaits them one after another, policies first.
            if (capture == Capture.None)
            {
                var tPolicies = _apiRepository.GetPolicies("PolicyCapture");
                var tProtectionPlans = _apiRepository.GetProtectionPlans("PolicyCapture");

                // WhenAll waits for both tasks, so the awaits below only unwrap the results (or
                // rethrow a fault) without waiting again.
                await Task.WhenAll(tPolicies, tProtectionPlans);

                Policies = await tPolicies;
                ProtectionPlans = await tProtectionPlans;
            }
            else
            {
                Policies = await _apiRepository.GetPolicies("PolicyCapture");
                ProtectionPlans = await _apiRepository.GetProtectionPlans("PolicyCapture");
            }

            // A null or empty policy list skips parsing and leaves all output collections as they
            // were.
            if (Policies?.Count > 0)
            {
                foreach (var policy in Policies)
                {
                    ParsePolicy(policy);
                }
            }
        }

        private void ParsePolicy(PoliciesResponse vPolicy)
        {
            // Enabled is set to true for every parsed policy; no response field is consulted for
            // it.
            PolicyInfo newPolicy = new PolicyInfo
            {
                PolicyID = PolicyServiceHelper.GetPolicyId(vPolicy),
                PolicyName = PolicyServiceHelper.GetPolicyName(vPolicy),
                PolicyDescription = PolicyServiceHelper.GetPolicyDescription(vPolicy),
                PolicyType = vPolicy.Type,
                Enabled = true
            };

            _policyInfoList.Add(newPolicy);

            // Each non-null schedule kind adds its own entry, so a policy with daily and weekly
            // schedules yields two schedule records.
            if (vPolicy.DailySchedule != null)
                PolicyServiceHelper.AddPolicySchedule(_policyScheduleList, vPolicy, newPolicy, "Daily Schedule", "Daily");
            if (vPolicy.WeeklySchedule != null)
                PolicyServiceHelper.AddPolicySchedule(_policyScheduleList, vPolicy, newPolicy, "Weekly Schedule", "Weekly");
            if (vPolicy.MonthlySchedule != null)
                PolicyServiceHelper.AddPolicySchedule(_policyScheduleList, vPolicy, newPolicy, "Monthly Schedule", "Monthly");

            // Plans are matched by the vendor's raw Id, while clients store the PolicyID derived
            // by the helper.
            ParseProtectionPlans(newPolicy, vPolicy.Id);
        }

        private void ParseProtectionPlans(PolicyInfo policyInfo, string vendorPolicyId)
        {
            var allProtectionPlans = PolicyServiceHelper.FindAssociatedProtectionPlans(ProtectionPlans, vendorPolicyId);
            // A null match list means this policy gets no clients, but the policy and its
            // schedules are already recorded.
            if (allProtectionPlans == null) return;

            foreach (var plan in allProtectionPlans)
            {
                // Both the resources and the tags of a plan become clients, resources first. For
                // example, a plan with 2 resources and 1 tag registers 3 clients.
                if (plan.Resources != null)
                {
                    foreach (var resource in plan.Resources)
                    {
                        ParseResource(policyInfo, plan, resource);
                    }
                }

                if (plan.Tags != null)
                {
                    foreach (var tag in plan.Tags)
                    {
                        ParseTag(policyInfo, plan, tag);
                    }
                }
            }
        }

        private void ParseResource(PolicyInfo policyInfo, ProtectionPlansResponse plan, PowerProtectCSM.Dto.Resource resource)
        {
            var clientName = PolicyServiceHelper.GetPolicyClientNameByResource(resource);
            // Falls back to the resource Id when the resource has no name.
            var resourceName = resource.ResourceName ?? resource.Id;

            CreateAndRegisterClient(policyInfo, plan, clientName, resource.ResourceType, resourceName, resource.CloudAccountId);
        }

        private void ParseTag(PolicyInfo policyInfo, ProtectionPlansResponse plan, PowerProtectCSM.Dto.Tag resourceTag)
        {
            var clientName = PolicyServiceHelper.GetPolicyClientNameByTag(resourceTag);

            // Tags have no separate resource name, so the client name doubles as the target's
            // resource name.
            CreateAndRegisterClient(policyInfo, plan, clientName, resourceTag.ResourceType, clientName, resourceTag.CloudAccountId);
        }

        private void CreateAndRegisterClient(PolicyInfo policyInfo, ProtectionPlansResponse plan, string clientName, string resourceType, string resourceName, string cloudAccountId)
        {
            // A fresh GUID on each call means the same name reached through two plans or resources
            // becomes two PolicyClient objects with different ClientIDs.
            var client = new PolicyClient
            {
                ClientID = Guid.NewGuid().ToString(),
                ClientName = clientName,
                ClientPlatform = PolicyServiceHelper.GetPolicyClientPlatform(plan, resourceType),
                PolicyID = policyInfo.PolicyID,
                PolicyInfo = policyInfo
            };

            // 1. Add to Policy Dictionary
            PolicyServiceHelper.AddPolicyClient(_policyClientDictionary, client);

            // 2. Add to Targets
            PolicyServiceHelper.AddPolicyTarget(_policyTargetList, client, resourceName);

            // 3. Add to CMDB Clients
            PolicyServiceHelper.AddCmdbClient(_cmdbClients, client, plan.Owner?.Mail, cloudAccountId);

            // 4. Add to Clients
            PolicyServiceHelper.AddClient(_clients, client, plan.Owner?.Mail);
        }
    }
}
