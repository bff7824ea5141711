/*
 * Holds the client, schedule and policy lists that are built up while mapping policies, plus a
 * lookup from generated id to client. SetClients must run before GetClientId, since it fills the
 * lookup, and PolicyClients must be set before GetPolicyClientFrom.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Models
{
    internal class PolicyContext
    {
        public List<ClientItem> ClientItems { get; set; }
        public List<Client> Clients { get; set; }
        public List<ScheduleItem> ScheduleItemItems { get; set; }

        public Dictionary<string, Client> IdByClient = new Dictionary<string, Client>();

        internal PolicyClient GetPolicyClientFrom(PolicyItem item)
        {
            // Matches on an ordinal CompareTo of policy ids; the first match wins, and the result
            // is null when none matches.
            return PolicyClients.FirstOrDefault(t => t.PolicyID?.CompareTo(item?.PolicyId()) == 0);
        }

        public List<PolicySchedule> PolicySchedules { get; set; }
        public List<PolicyInfo> PolicyInfos { get; set; }
        public List<PolicyItem> PolicyItems { get; set; }
        public List<PolicyTarget> PolicyTargets { get; set; }
        public List<PolicyClient> PolicyClients { get; set; }
        public List<PolicyCopy> PolicyCopies { get; set; }

        /// <summary>
        /// Each call clears the lookup and gives every client a fresh GUID, so an id handed out
        /// earlier no longer resolves after the list is reset.
        /// </summary>
        public void SetClients(List<Client> clients)
        {
            IdByClient.Clear();
            Clients = clients;
            foreach (var c in clients)
            {
                IdByClient.Add(Guid.NewGuid().ToString(), c);
            }
        }

        public string GetClientId(Client client)
        {
            // A linear scan over all keys. It returns the first key whose value equals the client,
            // or null when the client was never added.
            foreach (var key in IdByClient.Keys)
            {
                if (IdByClient[key] == client)
                    return key;
            }

            return null;
        }
    }
}
