using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;

namespace Networker.PolicyDataMining
{
    /// <summary>
    /// Reports the policies PolicyEvaluation stored in the work repository: each policy as a policy, each action of
    /// its workflows as a schedule, and the clients of its workflows' groups as its clients.
    /// </summary>
    public class PolicyReporting : IDisposable
    {
        private readonly IPolicyProperties _properties;

        public PolicyReporting(IPolicyProperties properties)
        {
            _properties = properties;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns true when at least one policy was reported.
        /// </summary>
        public bool SubmitUpdates(Repository repository, NsrRepository nsrRepository)
        {
            var policyInfos = new List<PolicyInfo>();
            var schedules = new List<PolicySchedule>();
            var policyClients = new List<PolicyClient>();
            var clients = new Dictionary<string, Client>(StringComparer.OrdinalIgnoreCase);

            var workflows = nsrRepository.NSRPolicyWorkflows.ToList();
            var workflowGroups = nsrRepository.NSRPolicyWorkflowGroups.ToList();
            var actions = nsrRepository.NSRPolicyWorkflowActions.ToList();
            var groupClients = nsrRepository.NSRPolicyGroupClients.ToList();
            var nsrClients = nsrRepository.NSRPolicyClients.ToDictionary(c => c.ClientId);

            foreach (var policy in nsrRepository.NSRPolicies.ToList())
            {
                var policyWorkflows = workflows.Where(w => w.PolicyId == policy.PolicyId).ToList();
                var policyInfo = new PolicyInfo
                {
                    PolicyID = policy.PolicyName,
                    PolicyName = policy.PolicyName,
                    PolicyDescription = policy.PolicyComment,
                    PolicyType = policy.ActionTypes,
                    Enabled = policyWorkflows.Any(w => w.Enabled)
                };
                policyInfos.Add(policyInfo);

                foreach (var workflow in policyWorkflows)
                {
                    foreach (var action in actions.Where(a => a.WorkflowId == workflow.WorkflowId))
                    {
                        schedules.Add(new PolicySchedule
                        {
                            PolicyID = policyInfo.PolicyID,
                            ScheduleID = policy.PolicyName + "::" + workflow.WorkflowName + "::" + action.ActionName,
                            ScheduleName = workflow.WorkflowName + ":" + action.ActionName,
                            ScheduleType = action.ActionType,
                            ScheduleEnabled = workflow.Enabled && action.ActionEnabled,
                            Description = workflow.WorkflowComment,
                            PolicyInfo = policyInfo
                        });
                    }
                }

                var groups = workflowGroups.Where(g => policyWorkflows.Any(w => w.WorkflowId == g.WorkflowId)).Select(g => g.GroupName);
                var clientIds = groupClients.Where(gc => groups.Contains(gc.GroupName)).Select(gc => gc.ClientId).Distinct();
                foreach (var clientId in clientIds)
                {
                    if (!nsrClients.TryGetValue(clientId, out NSRPolicyClient nsrClient))
                    {
                        continue;
                    }
                    policyClients.Add(new PolicyClient
                    {
                        ClientID = nsrClient.ClientName,
                        ClientName = nsrClient.ClientName,
                        ClientPlatform = nsrClient.ClientOsType,
                        PolicyID = policyInfo.PolicyID,
                        PolicyInfo = policyInfo
                    });
                    if (!clients.ContainsKey(nsrClient.ClientName))
                    {
                        clients.Add(nsrClient.ClientName, new Client { ClientName = nsrClient.ClientName, ClientOs = nsrClient.ClientOsType });
                    }
                }
            }

            TimeLogger.LogDomInfo("Reporting {0} policies, {1} schedules and {2} policy clients of server {3}.",
                policyInfos.Count, schedules.Count, policyClients.Count, _properties.Server);
            repository.Client.BulkInsert(clients.Values);
            repository.PolicyInfo.BulkInsert(policyInfos);
            repository.PolicySchedule.BulkInsert(schedules);
            repository.PolicyClient.BulkInsert(policyClients);
            return policyInfos.Count > 0;
        }
    }
}
