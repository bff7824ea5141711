/*
 * Reads and edits backup servers on the application server through the Server client inherited
 * from BaseRepository, and pairs them with backup product data. Both read methods start the
 * product lookup first and await it only at their return, so it runs alongside the server calls.
 * The product list is kept in the injected memory cache under one key for twelve hours, shared by
 * every caller that uses the same cache. Updates go straight to the application server and never
 * touch the cache.
 */
using AppServerReference;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.IoC.Repositories;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Dal
{
    public class BackupServersRepository(IMemoryCache cache) : BaseRepository, IBackupServersRepository
    {
        private readonly IMemoryCache _cache = cache;

        /// <summary>
        /// Returns three parts: the server array, one property set per server at the same index,
        /// and the full product list, which is not matched to servers here.
        /// </summary>
        public async Task<(Server[], ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[][], BackupProduct[])> GetBackupServers()
        {
            Task<BackupProduct[]?> tBackupProductList = GetBackupProducts();

            GetServerListResponse backupServerListResponse = await Server.GetServerListAsync();
            Server[] backupServerList = backupServerListResponse.GetServerListResult!;

            // Each server's properties are asked for alone: for several servers the application server merges those of
            // one product into one set (as the multi-server edit shows them). A server without an Id is sent as 0.
            var backupServerFields = new ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[backupServerList.Length][];
            for (int i = 0; i < backupServerList.Length; i++)
            {
                // Calls are awaited one after another, so N servers cost N+1 round trips on top of
                // the product lookup.
                GetServerPropertiesByServerIdsResponse propertiesResposne = await Server.GetServerPropertiesByServerIdsAsync([ backupServerList[i].Id.GetValueOrDefault() ]);
                backupServerFields[i] = propertiesResposne.GetServerPropertiesByServerIdsResult;
            }

            return (backupServerList!, backupServerFields, (await tBackupProductList)!);
        }
        
        public async Task<(Server, ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[], BackupProduct)> GetBackupServer(int backupServerId)
        {
            Task<BackupProduct[]?> tBackupProductList = GetBackupProducts();
            
            GetServerByIdResponse backupServerResponse = await Server.GetServerByIdAsync(backupServerId);
            // A null result becomes BackupServerNotFoundException, raised before the property call
            // is made.
            Server backupServer = backupServerResponse.GetServerByIdResult ?? throw new BackupServerNotFoundException();

            GetServerPropertiesByServerIdsResponse backupServerPropertyResponse = await Server.GetServerPropertiesByServerIdsAsync([ backupServerId ]);
            ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] backupServerField = backupServerPropertyResponse.GetServerPropertiesByServerIdsResult;

            // Single throws InvalidOperationException when no product, or more than one, has the
            // server's ProductId.
            return (backupServer!, backupServerField!, (await tBackupProductList)!.Single(bp => bp.ProductId == backupServer.ProductId));
        }

        public async Task UpdateBackupServer(int backupServerId, ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] backupServerFields)
        {
            // The id goes in as a one-element list, so the given fields are sent for this server
            // alone.
            await Server.EditServersAsync(backupServerFields, [ backupServerId ]);
        }

        private async Task<BackupProduct[]> GetBackupProducts()
        {
            // GetOrCreate caches the Task itself, so a failed lookup is removed from the cache to
            // let the next call try again.
            BackupProduct[]? backuproducts;
            try
            {
            // The factory runs only when the key is absent; GetOrCreate does not lock, so
            // concurrent first calls may each run it.
            backuproducts = await _cache.GetOrCreate("BackupProducts", async entry =>
           {
               // Absolute rather than sliding expiry: product changes on the application server
               // can take up to twelve hours to appear here.
               entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromHours(12);

               GetBackupProductListResponse getBackupProductListResponse = await Server.GetBackupProductListAsync();
               return getBackupProductListResponse.GetBackupProductListResult;
           });
            }
            catch
            {
                _cache.Remove("BackupProducts");
                throw;
            }

            return backuproducts!;
        }
    }
}
