/*
 * Pairs a ClientItem with a host name and a separate managed-API Client. Name and OS calls go to
 * the ClientItem, so it must be set first.
 */
using Selrifen.ManagedAPI;

namespace DataProtector.RestPlugin.Models
{
    internal class HostItem
    {
        public ClientItem ClientItem { get; set; }

        public string Host { get; set; }

        public Client Client { get; set; }

        internal string ClientName()
        {
            return ClientItem.ClientName();
        }

        internal string ClientOs()
        {
            return ClientItem.ClientOs();
        }
    }
}
