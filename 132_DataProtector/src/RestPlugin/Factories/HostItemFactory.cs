/*
 * Expands each ClientItem into HostItems, one per host listed in its specification's HostsBackup.
 * Every ClientItem yields at least one HostItem.
 */
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class HostItemFactory
    {
        public List<HostItem> FactoryAll(List<ClientItem> clientItems)
        {
            var hostItems = new List<HostItem>();
            foreach (var clientItem in clientItems)
            {
                // When there is no specification or no HostsBackup list, including a null
                // ClientItem, a single HostItem without a Host is still produced.
                if (clientItem?.Specification?.HostsBackup != null)
                {
                    if (clientItem?.Specification?.HostsBackup?.Count > 0)
                    {
                        foreach (var host in clientItem.Specification.HostsBackup)
                        {
                            HostItem item = new HostItem();
                            item.ClientItem = clientItem;
                            item.Host = host;
                            hostItems.Add(item);
                        }
                    }
                    else
                    {
                        // An empty HostsBackup list also yields one host-less HostItem, so the
                        // client is not lost.
                        HostItem item = new HostItem();
                        item.ClientItem = clientItem;
                        hostItems.Add(item);
                    }
                }
                else
                {
                    HostItem item = new HostItem();
                    item.ClientItem = clientItem;
                    hostItems.Add(item);
                }
            }

            return hostItems;
        }
    }
}
