/*
 * Collects storage inventory for one server. It reads the snapshot date stored under the
 * "NetWorker_Storage" key and builds the raw API context for that server and date. It turns that
 * context into inventory data and bulk-inserts it into the repository. The context holds a single
 * summary object each for pools, volumes, images and devices, plus record lists for each of them.
 * Any error is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Networker.RestApi.Factories;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using Networker.RestApi.Strategies;
using Networker.RestApi.Api;

namespace Networker.RestApi.Collectors
{
    internal class RestStorageDataCollector
    {
        private readonly Repository _repository;

        public RestStorageDataCollector(Repository repository)
        {
            _repository = repository;
        }

        public void DoCollect(string serverName, RestApiProperties restApiProperties)
        {
            try
            {
                var api = new NetworkerApi(restApiProperties);
                var networkerService = new NetworkerService(api);

                var captureDateService = new SnapshotDateCaptureStrategy(restApiProperties);
                var snapshotDate = captureDateService.GetDateTime("NetWorker_Storage");

                // Unlike the API context factory, this one takes no service, so it works only from
                // the context object and server name passed in below.
                var storageContextFactory = new StorageContextFactory();

                var storageAPIContextFactory = new StorageApiContextFactory(networkerService);
                var contextApi = storageAPIContextFactory.Factory(serverName, snapshotDate);

                var context = storageContextFactory.Factory(serverName, contextApi);

                _repository.Client.BulkInsert(context.Clients);
                // BulkInsert takes a list, so each single summary object is wrapped in a
                // one-element list.
                _repository.MediaPoolInventory.BulkInsert(new List<MediaPoolInventory> { context.MediaPoolInventory });
                _repository.MediaVolumeInventory.BulkInsert(new List<MediaVolumeInventory> { context.MediaVolumeInventory });
                _repository.MediaImageInventory.BulkInsert(new List<MediaImageInventory> { context.MediaImageInventory });
                _repository.MediaDeviceInventory.BulkInsert(new List<MediaDeviceInventory> { context.MediaDeviceInventory });
                // The detail records are inserted after all four summaries. An exception part-way
                // leaves the earlier inserts in place.
                _repository.MediaDeviceInventoryRecord.BulkInsert(context.MediaDeviceInventoryRecords);
                _repository.MediaPoolInventoryRecord.BulkInsert(context.MediaPoolInventoryRecords);
                _repository.MediaVolumeInventoryRecord.BulkInsert(context.MediaVolumeInventoryRecords);
                _repository.MediaImageInventoryRecord.BulkInsert(context.MediaImageInventoryRecords);
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Error occured during the Storage Collection");
                Logger.LogDebug(ex.ToString() + " " + ex.StackTrace.ToString());
                // Rethrown after logging, so the caller sees the failure.
                throw ex;
            }
        }
    }
}
