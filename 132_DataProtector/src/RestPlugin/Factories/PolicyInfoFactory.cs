/*
 * Turns policy items into PolicyInfo records, one per distinct policy name, and links every item
 * to its record through item.PolicyInfo. FactoryAll does the grouping and calls Factory only for
 * the first item of each name.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Factories
{
    internal class PolicyInfoFactory
    {
        internal List<PolicyInfo> FactoryAll(List<PolicyItem> items)
        {
            List<PolicyInfo> policies = new List<PolicyInfo>();
            foreach (PolicyItem item in items)
            {
                // An item whose PolicyName() is null never matches, so each such item gets its own
                // PolicyInfo. A name seen before reuses the existing record.
                PolicyInfo policyInfo = policies.FirstOrDefault(t => item.PolicyName() != null && item.PolicyName().CompareTo(t.PolicyName) == 0);
                if (policyInfo == null)
                {
                    policies.Add(Factory(item));
                }
                else
                {
                    item.PolicyInfo = policyInfo;
                }
            }
            return policies;
        }

        internal PolicyInfo Factory(PolicyItem item)
        {
            // PolicyID is a fresh GUID, so the same policy name gets a different ID on every run.
            PolicyInfo policyInfo = new PolicyInfo
            {
                PolicyID = Guid.NewGuid().ToString(),
                PolicyType = item.PolicyType(),
                PolicyName = item.PolicyName(),
                PolicyDescription = item.PolicyDescription()
            };
            item.PolicyInfo = policyInfo;
            return policyInfo;
        }
    }
}
