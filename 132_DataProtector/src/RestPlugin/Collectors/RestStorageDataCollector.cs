/*
 * Collects media storage inventory over the REST API and bulk-inserts it into the repository.
 * DoCollect gets the snapshot date for storage and fetches everything into a storage API context
 * in one step. StorageContextFactory then maps that context into one inventory object each for
 * pools, volumes, images and devices, followed by the per-record lists. Memory use is logged
 * around the fetch and after each record list is inserted, with forced garbage collection between
 * stages. Errors are logged and rethrown.
 */
using System;
using Selrifen.ManagedAPI;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Strategies;

namespace DataProtector.RestPlugin.Collectors
{
    internal class RestStorageDataCollector
    {
        private readonly Repository _repository;

        public RestStorageDataCollector(Repository repository)
        {
            _repository = repository;
        }

        public void DoCollect(string serverName, string cellManagerName,
            RestApiProperties restApiProperties)
        {
            try
            {
                
                var dataProtectorService = new DataProtector.Api.Services.DataProtectorService(restApiProperties);

                var snapshotDateCaptureStrategy = new SnapshotDateCaptureStrategy(restApiProperties);
                var date = snapshotDateCaptureStrategy.GetDateTime("DataProtector_Storage");
                var storageApiContextFactory = new StorageApiContextFactory(dataProtectorService);
                
               
                ReportMemoryUsage("Starting to collect data through REST API");
                var storageApiContext = storageApiContextFactory.Factory(serverName, cellManagerName, date);
                // Clean-up runs straight after the fetch and before any mapping, so the log shows
                // how much memory the API context still holds.
                MemoryCleanUp("Cleaning up memory after REST API collection");
                
                var storageContextFactory = new StorageContextFactory(serverName, storageApiContext);

                // Each inventory result is wrapped in a one-element array, so each of these four
                // inserts writes a single item.
                _repository.MediaPoolInventory.BulkInsert(new[] { storageContextFactory.GetMediaPoolInventory() });
                _repository.MediaVolumeInventory.BulkInsert(new[] { storageContextFactory.GetMediaVolumeInventory() });
                _repository.MediaImageInventory.BulkInsert(new[] { storageContextFactory.GetMediaImageInventory() });
                _repository.MediaDeviceInventory.BulkInsert(new[] { storageContextFactory.GetMediaDeviceInventory() });

                Logger.LogDomInfo("Starting to map MediaDeviceInventoryRecord data..");
                // The page size of 50 is set on each record repository member separately, so every
                // record type needs its own assignment before its insert.
                _repository.MediaDeviceInventoryRecord.BulkInsertPageSize = 50;
                _repository.MediaDeviceInventoryRecord.BulkInsert(storageContextFactory.GetMediaDeviceInventoryRecords());
                // Device records are inserted first, then pools, volumes and images, with a logged
                // clean-up after each list.
                MemoryCleanUp("Cleaning up MediaDeviceInventoryRecord data memory");
                
                Logger.LogDomInfo("Starting to map MediaPoolInventoryRecord data..");
                _repository.MediaPoolInventoryRecord.BulkInsertPageSize = 50;
                _repository.MediaPoolInventoryRecord.BulkInsert(storageContextFactory.GetMediaPoolInventoryRecords());
                
                
                MemoryCleanUp("Cleaning up MediaPoolInventoryRecord data memory");
                
                Logger.LogDomInfo("Starting to map MediaVolumeInventoryRecord data..");
                _repository.MediaVolumeInventoryRecord.BulkInsertPageSize = 50;
                _repository.MediaVolumeInventoryRecord.BulkInsert(storageContextFactory.GetMediaVolumeInventoryRecords());
                
                MemoryCleanUp("Cleaning up MediaVolumeInventoryRecord data memory");
                
                Logger.LogDomInfo("Starting to map MediaImageInventoryRecord data..");
                _repository.MediaImageInventoryRecord.BulkInsertPageSize = 50;
                _repository.MediaImageInventoryRecord.BulkInsert(storageContextFactory.GetMediaImageInventoryRecords());
                
                MemoryCleanUp("Cleaning up MediaImageInventoryRecord data memory");
                
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Error occured during the Storage Collection");
                Logger.LogDebug(ex + " " + ex.StackTrace.ToString());
                throw ex;
            }
        }
        
        /// <summary>
        /// Logs the message, then the heap size.
        /// </summary>
        private void ReportMemoryUsage(string message)
        {
            Logger.LogInfo(message);
            ReportMemoryUsage();
        }
        
        private void ReportMemoryUsage()
        {
            // GetTotalMemory(false) reports the current heap size without forcing a collection
            // first.
            Logger.LogInfo("Memory used :       {0:N0}", GC.GetTotalMemory(false));
        }

        /// <summary>
        /// Logs the heap size before and after a full clean-up; GetTotalMemory(true) itself forces
        /// a collection, and the Collect, WaitForPendingFinalizers, Collect sequence lets objects
        /// freed by finalizers be reclaimed in the second pass.
        /// </summary>
        private void MemoryCleanUp(string message)
        {
            Logger.LogInfo(message);
            Logger.LogInfo("Memory used before memory clean up:   {0:N0}", GC.GetTotalMemory(forceFullCollection: true));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Logger.LogInfo("Memory used after memory clean up:   {0:N0}", GC.GetTotalMemory(forceFullCollection: true));
        }
    }
}
