/*
 * Creates one policy target per (client response, policy client) pair enumerated from each policy
 * item, and collects them across all items in order. Each target gets a new random GUID as its id,
 * so ids differ on every run. It is also added to its policy client's PolicyTarget list when that
 * list exists.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class PolicyTargetFactory
    {
        internal List<PolicyTarget> FactoryAll(PolicyApiContext apiContext, PolicyContext policyContext)
        {
            var policyTargets = new List<PolicyTarget>();

            foreach (var policyItem in policyContext.PolicyItems)
            {
                var targets = Factory(policyItem);
                if (targets != null)
                {
                    policyTargets.AddRange(targets);
                }
            }

            return policyTargets;
        }

        public List<PolicyTarget> Factory(PolicyItem policyItem)
        {
            var policyTargets = new List<PolicyTarget>();

            foreach (var tuple in policyItem.EnumerateClients())
            {
                var clientResponse = tuple.Item1;
                var policyClient = tuple.Item2;

                var policyTarget = new PolicyTarget()
                {
                    TargetID = Guid.NewGuid().ToString(),
                    TargetName = clientResponse.TargetsName(),
                    PolicyID = policyItem.PolicyId(),
                    ClientID = clientResponse.Id(),
                    PolicyClient = policyClient
                };

                // With the null-conditional call, a client without a PolicyTarget list is passed
                // over silently, while the target is still returned.
                policyClient.PolicyTarget?.Add(policyTarget);

                policyTargets.Add(policyTarget);
            }

            return policyTargets;
        }
    }
}
