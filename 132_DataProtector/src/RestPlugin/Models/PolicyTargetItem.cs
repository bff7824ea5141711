/*
 * Holds a single managed-API client, with no other state.
 */
using Selrifen.ManagedAPI;

namespace DataProtector.RestPlugin.Models
{
    internal class PolicyTargetItem
    {
        public Client Client { get; set; }
    }
}
