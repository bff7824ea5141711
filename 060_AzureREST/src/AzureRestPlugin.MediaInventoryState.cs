using AzureREST.Mappers;
using AzureREST.Services;
using Selrifen.ManagedAPI;
using System.Collections.Concurrent;
using System.Threading;

namespace AzureREST
{
    public partial class AzureRestPlugin
    {
        // What SetupMediaInventory (AzureRestPlugin.MediaInventorySetup.cs) reads and fills for one subscription a call: the plugin
        // (its Server and storage accounts), the one media inventory service and semaphore of the pass, the mapper of
        // the vault last mapped, and the records of all subscriptions so far. DoCollectMediaInventory runs the same
        // steps inline on its own locals; nothing in the tree calls SetupMediaInventory yet.
        private AzureRestPlugin ml => this;

        private SemaphoreSlim _mediaInventorySemaphore;
        private SemaphoreSlim semaphore => _mediaInventorySemaphore ??= new SemaphoreSlim(MaximumNumberOfParallelCollections);

        private AzureToPelroRix _mediaInventoryService;
        private AzureToPelroRix azureToPelroRix => _mediaInventoryService ??= GetAzureToPelroRix(AzureRestBackupUpdateType.MediaInventory);

        private AzureToSelrifenMapper mapper;

        private readonly ConcurrentBag<MediaPoolInventoryRecord> combinedPoolInventoryRecords = new ConcurrentBag<MediaPoolInventoryRecord>();
        private readonly ConcurrentBag<MediaVolumeInventoryRecord> combinedVolumeInventoryRecords = new ConcurrentBag<MediaVolumeInventoryRecord>();
        private readonly ConcurrentBag<MediaImageInventoryRecord> combinedImageInventoryRecords = new ConcurrentBag<MediaImageInventoryRecord>();
        private readonly ConcurrentBag<MediaBucketInventory> bucketInventory = new ConcurrentBag<MediaBucketInventory>();
    }
}
