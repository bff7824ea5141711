/*
 * Turns each HostItem into a Client whose description is the host and whose name and OS come from
 * the item. It also writes the new Client back onto that HostItem.
 */
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace DataProtector.RestPlugin.Factories
{
    internal class ClientFactory
    {
        Client Factory(HostItem hostItem)
        {
            var client = new Client();

            client.ClientDescription = hostItem.Host;
            client.ClientName = hostItem.ClientName();
            client.ClientOs = hostItem.ClientOs();

            // This back-reference is written onto the input, so hostItem.Client stays unset until
            // FactoryAll has run over the list.
            hostItem.Client = client;

            return client;
        }

        internal List<Client> FactoryAll(List<HostItem> hostItems)
        {
            var list = new List<Client>();
            foreach (var hostItem in hostItems)
            {
                list.Add(this.Factory(hostItem));
            }

            return list;
        }
    }
}
