/*
 * Creates one PolicyClient per PolicyItem, each with a freshly generated GUID as ClientID. The new
 * client is linked both to the item and to its PolicyInfo's client list.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;

namespace DataProtector.RestPlugin.Factories
{
    internal class PolicyClientFactory
    {
        public List<PolicyClient> policyClients = new List<PolicyClient>();

        public List<PolicyClient> FactoryAll(List<PolicyItem> policyItems)
        {
            var list = new List<PolicyClient>();
            foreach (var item in policyItems)
            {
                list.Add(this.Factory(item));
            }

            return list;
        }

        public PolicyClient Factory(PolicyItem item)
        {
            var policyClient = new PolicyClient();

            // A new GUID is drawn per call, so the same client gets a different ID on every run.
            policyClient.ClientID = Guid.NewGuid().ToString();
            policyClient.ClientName = item.ClientName();
            policyClient.PolicyID = item.PolicyInfo.PolicyID;

            // The append only happens when PolicyInfo and its PolicyClient list both exist.
            // PolicyID on the line above is read from PolicyInfo without a null check.
            item.PolicyInfo?.PolicyClient?.Add(policyClient);
            item.PolicyClient = policyClient;

            return policyClient;
        }
    }
}
