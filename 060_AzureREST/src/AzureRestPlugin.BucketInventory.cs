/*
 * Builds a storage inventory for one Azure subscription. It lists the subscription's storage
 * accounts through the helper returned by GetAzureToPelroRix for the MediaInventory update type.
 * For each account it requests four sets of service metrics: blob, file, queue and table. Each set
 * becomes its own MediaBucketInventory record, so an account yields four entries. The entries
 * share the account name, region, creation date and subscription id, and differ in subtype, size
 * and object count.
 */
using Selrifen.ManagedAPI;
using AzureREST.Helper;
using AzureREST.Services;
using AzureREST.Api.Dto;
using AzureREST.Api;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.Capture;
using System.Collections.Concurrent;

namespace AzureREST
{
    public partial class AzureRestPlugin : SelrifenPlugin, IBackupCollector, IMediaInventoryCollector, IPolicyCollector, ITestConnection, IInProgressJobsCollector, IStorageCollector
    {
        /// <summary>
        /// Returns four records per storage account, in blob, file share, queue, table order. A
        /// subscription with no storage accounts yields an empty list.
        /// </summary>
        public async Task<IEnumerable<MediaBucketInventory>> GetMediaInventory(AzureSubscriptionDto subscription)
        {
            AzureToPelroRix azureToPelroRix = GetAzureToPelroRix(AzureRestBackupUpdateType.MediaInventory);
            List<MediaBucketInventory> result = new List<MediaBucketInventory>();
            var storageAccounts = await azureToPelroRix.GetStorageAccounts(subscription.subscriptionId);
            foreach (StorageAccountDto storageAccountDto in storageAccounts)
            {
                // Slots 0 to 3 hold blob, file, queue and table metrics. The reads below depend on
                // that order.
                List<MetricsDto>[] lstMetrics = new List<MetricsDto>[4];
                // When CaptureMode is anything other than Capture.None, the four metric requests
                // are awaited one after another in a fixed order. Otherwise they run concurrently.
                if (CaptureMode != Capture.None)
                {
                    lstMetrics[0] = await azureToPelroRix.GetMetrics(MetricsResource.blobServices, storageAccountDto.id);
                    lstMetrics[1] = await azureToPelroRix.GetMetrics(MetricsResource.fileServices, storageAccountDto.id);
                    lstMetrics[2] = await azureToPelroRix.GetMetrics(MetricsResource.queueServices, storageAccountDto.id);
                    lstMetrics[3] = await azureToPelroRix.GetMetrics(MetricsResource.tableServices, storageAccountDto.id);
                }
                else
                {
                    // Task.WhenAll returns results in argument order, so this array has the same
                    // slot layout as the sequential branch.
                    lstMetrics = await Task.WhenAll(azureToPelroRix.GetMetrics(MetricsResource.blobServices, storageAccountDto.id),
                                                   azureToPelroRix.GetMetrics(MetricsResource.fileServices, storageAccountDto.id),
                                                   azureToPelroRix.GetMetrics(MetricsResource.queueServices, storageAccountDto.id),
                                                   azureToPelroRix.GetMetrics(MetricsResource.tableServices, storageAccountDto.id)
                    );
                }                
                // These names only give readable aliases to the four slots.
                var metricsBlobCountRsp = lstMetrics[0];
                var metricsFileCountRsp = lstMetrics[1];
                var metricsQueueCountRsp = lstMetrics[2];
                var metricsTableCountRsp = lstMetrics[3];

                // The creation time is converted to UTC before ToSelrifenDate. It is computed once
                // and reused by all four records of this account.
                long creationDateTime = storageAccountDto.properties.creationTime.ToUniversalTime().ToSelrifenDate();

                // Size and ObjectCount take the metric with the matching name, then its first
                // timeseries, then that series' first data point, and read its Total. If any step
                // finds nothing, the value becomes 0. For example, if no "BlobCount" metric is
                // returned, ObjectCount is 0.
                result.Add(new MediaBucketInventory
                {
                    BucketName = storageAccountDto.name,
                    BucketSubtype = "BLOB",
                    BucketCreationDate = creationDateTime,
                    AccountId = subscription.subscriptionId,
                    Region = storageAccountDto.location,
                    Size = metricsBlobCountRsp.FirstOrDefault(o => o.Name.Value == "BlobCapacity")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0,
                    ObjectCount = metricsBlobCountRsp.FirstOrDefault(o => o.Name.Value == "BlobCount")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0
                });

                // The file share entry reads the "FileCapacity" and "FileCount" metrics from slot
                // 1.
                result.Add(new MediaBucketInventory
                {
                    BucketName = storageAccountDto.name,
                    BucketSubtype = "File Share",
                    BucketCreationDate = creationDateTime,
                    AccountId = subscription.subscriptionId,
                    Region = storageAccountDto.location,
                    Size = metricsFileCountRsp.FirstOrDefault(o => o.Name.Value == "FileCapacity")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0,
                    ObjectCount = metricsFileCountRsp.FirstOrDefault(o => o.Name.Value == "FileCount")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0
                });

                // The queue entry reads the "QueueCapacity" and "QueueCount" metrics from slot 2.
                result.Add(new MediaBucketInventory
                {
                    BucketName = storageAccountDto.name,
                    BucketSubtype = "Queue",
                    BucketCreationDate = creationDateTime,
                    AccountId = subscription.subscriptionId,
                    Region = storageAccountDto.location,
                    Size = metricsQueueCountRsp.FirstOrDefault(o => o.Name.Value == "QueueCapacity")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0,
                    ObjectCount = metricsQueueCountRsp.FirstOrDefault(o => o.Name.Value == "QueueCount")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0
                });

                // The table entry reads the "TableCapacity" and "TableCount" metrics from slot 3.
                result.Add(new MediaBucketInventory
                {
                    BucketName = storageAccountDto.name,
                    BucketSubtype = "Table",
                    BucketCreationDate = creationDateTime,
                    AccountId = subscription.subscriptionId,
                    Region = storageAccountDto.location,
                    Size = metricsTableCountRsp.FirstOrDefault(o => o.Name.Value == "TableCapacity")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0,
                    ObjectCount = metricsTableCountRsp.FirstOrDefault(o => o.Name.Value == "TableCount")?.Timeseries.FirstOrDefault()?.Data.FirstOrDefault()?.Total ?? 0
                });
            }
            
            // Entries are grouped by account, in the order GetStorageAccounts returned the
            // accounts.
            return result;
        }
    }
}
