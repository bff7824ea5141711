/*
 * Turns client records from the REST API into Client objects. The host name becomes the
 * description, Name() supplies the client name, and the OS is always set to "Unknown".
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using System.Collections.Generic;

namespace Networker.RestApi.Factories
{
    internal class ClientFactory
    {
        private Client Factory(ClientResponse clientResponse)
        {
            Client client = new Client()
            {
                ClientDescription = clientResponse.HostName,
                ClientName = clientResponse.Name(),
                ClientOs = "Unknown",
            };

            return client;
        }

        /// <summary>
        /// Returns one Client per response, in input order; an empty input gives an empty list.
        /// </summary>
        internal List<Client> FactoryAll(List<ClientResponse> clients)
        {
            List<Client> result = new List<Client>();
            foreach (ClientResponse cr in clients)
            {
                result.Add(Factory(cr));
            }
            return result;
        }
    }
}
