/*
 * Pairs backup specifications with clients by name, then adds a specification-less ClientItem for
 * every client left unpaired. The result holds one item per specification plus one per unmatched
 * client.
 */
using System.Collections.Generic;
using System.Linq;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;
using DataProtector.Api.Services;

namespace DataProtector.RestPlugin.Factories
{
	// ClientItem = Client + Specification

    internal class ClientItemFactory
    {
        private readonly DataProtectorService _dataProtectorService;

        public ClientItemFactory(DataProtectorService dataProtectorService)
        {
            _dataProtectorService = dataProtectorService;
        }

        public List<ClientItem> Factory(PolicyApiContext context)
        {
            var clientItems = new List<ClientItem>();
            // Works on a copy, so removing matched clients leaves context.Clients unchanged.
            var clients = new List<Client>(context.Clients);
            foreach (var specification in context.Specifications)
            {
                // The match uses CompareTo equality on Name against the specification's
                // ClientName, and the first hit wins. When none matches, the item gets a null
                // Client.
                var client = clients.FirstOrDefault(t => t.Name.CompareTo(specification.ClientName) == 0);
                var item = new ClientItem
                {
                    Client = client,
                    Specification = specification,
                };

                clientItems.Add(item);

                if (client != null)
                {
                    // Removing the match means each client pairs with at most one specification. A
                    // second specification naming the same client gets a null Client.
                    clients.Remove(client);
                }
            }

            foreach (var client in clients)
            {
                clientItems.Add(new ClientItem
                {
                    Client = client
                });
            }

            return clientItems;
        }
    }
}
