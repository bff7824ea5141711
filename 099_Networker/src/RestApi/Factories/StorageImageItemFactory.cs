/*
 * Builds one StorageImageItem per protection group, pairing the group with the client and pool
 * that the API context resolves for it through GetClientFromGroup and GetPoolFromGroup.
 */
using System.Collections.Generic;
using Networker.RestApi.Models;

namespace Networker.RestApi.Factories
{
    internal class StorageImageItemFactory
    {
        public StorageImageItem Factory(string server, ProtectionGroup protectionGroup, ClientResponse client, Pool pool)
        {
            var storageImageItem = new StorageImageItem()
            {
                Pool = pool,
                ProtectionGroup = protectionGroup,
                Client = client
            };

            return storageImageItem;
        }

        public List<StorageImageItem> FactoryAll(StorageApiContext storageApiContext, string server)
        {
            var storageImageItems = new List<StorageImageItem>();

            foreach (var protectionGroup in storageApiContext.ProtectionGroups)
            {
                // The lookup results are stored as they come, and no group is skipped.
                var client = storageApiContext.GetClientFromGroup(protectionGroup);
                var pool = storageApiContext.GetPoolFromGroup(protectionGroup);
                storageImageItems.Add(Factory(server, protectionGroup, client, pool));
            }

            return storageImageItems;
        }
    }
}
