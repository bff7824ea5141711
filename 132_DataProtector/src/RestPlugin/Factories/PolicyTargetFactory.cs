/*
 * Builds PolicyTarget records that tie hosts to the policy of their client. FactoryAll walks the
 * host items and finds the policy item with the same client name. It logs an error and skips a
 * host that has none, and otherwise calls Factory unless an equal target already exists.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Factories
{
    internal class PolicyTargetFactory
    {
        public PolicyTarget Factory(PolicyItem policyItem, HostItem hostItem)
        {
            return new PolicyTarget
            {
                TargetID = Guid.NewGuid().ToString(),
                TargetName = hostItem.Host,
                PolicyID = policyItem.PolicyId(),
                ClientID = policyItem.ClientId()
            };
        }

        internal List<PolicyTarget> FactoryAll(List<PolicyItem> policyItems, List<HostItem> hostItems)
        {
            var policyTargets = new List<PolicyTarget>();

            foreach (var item in hostItems)
            {
                // Only the first policy item with an equal client name is used. A policy item
                // whose ClientName() is null never matches.
                var policyItem = policyItems.FirstOrDefault(t => t.ClientName()?.CompareTo(item.ClientName()) == 0);
                if (policyItem == null)
                {
                    Logger.LogDomError("Could no find policy for client: " + item.ClientName());
                    continue;
                }

                // Duplicates are judged on policy ID, client ID and host together. A null field on
                // an existing target makes its comparison false, so that target never counts as a
                // duplicate.
                if (policyTargets.FirstOrDefault(t => t.PolicyID?.CompareTo(policyItem.PolicyId()) == 0 && t.ClientID?.CompareTo(policyItem?.ClientId()) == 0 && t.TargetName?.CompareTo(item.Host) == 0) == null)
                {
                    policyTargets.Add(Factory(policyItem, item));
                }
                else
                {
                    Logger.LogDebug("Duplicated PolicyTarget ignored. PolicyID: " + policyItem.PolicyId() + ". ClientID: " + policyItem.ClientId());
                }
            }

            return policyTargets;
        }
    }
}
