/*
 * Builds media inventory for one Azure subscription and appends it to the plugin's shared pool,
 * volume, image and bucket collections. The storage-account, vault and disk requests are all
 * started before any is awaited. Each vault's protected backup items are then fetched and mapped
 * against the subscription's disk list. The storage-account result is added last.
 */
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using AzureREST.Api.Dto;
using AzureREST.Mappers;

namespace AzureREST
{
    public partial class AzureRestPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IMediaInventoryCollector, IPolicyCollector, IStorageCollector
    {
        async Task SetupMediaInventory(AzureSubscriptionDto subscription)
        {
            // One waiter at a time gets past here, so runs that share this semaphore cannot
            // interleave writes to the shared collections or the mapper field.
            await semaphore.WaitAsync();
            try
            {
                var storageAccountMediaInventoryTask = ml.CollectStorageAccount(subscription);
                var allVaultsTask = azureToPelroRix.GetRecoveryServicesVaults(subscription.subscriptionId);
                var allDisksTask = azureToPelroRix.GetAzureDisks(subscription.subscriptionId);
                var diskRecords = await allDisksTask;
                var vaults = await allVaultsTask;
                // If the vault response or its list is null, no pool, volume or image records are
                // added, but bucket inventory is still collected.
                if (vaults?.AzureRecoveryServicesVaultDtos != null)
                {
                    foreach (var vault in vaults.AzureRecoveryServicesVaultDtos)
                    {
                        var rsvVault = vault;
                        var resourceGroupName = rsvVault.GetResourceGroupName();
                        string vaultName = rsvVault.name;
                        var backupDetails = await azureToPelroRix.GetRsvBackupClients(subscription.subscriptionId, string.Empty, resourceGroupName, vaultName, true);
                        // The mapper field is replaced for each vault, so after the loop it holds
                        // the last vault's mapper.
                        mapper = new AzureToSelrifenMapper(ml.Server, vaultName);
                        var poolRecords = mapper.MapMediaPoolInventoryRecords(backupDetails.AzureBackupProtectedItemDtos, diskRecords);
                        poolRecords.ForEach(p => combinedPoolInventoryRecords.Add(p));
                        var volumeRecords = mapper.MapMediaVolumeInventoryRecords(backupDetails.AzureBackupProtectedItemDtos, diskRecords);
                        volumeRecords.ForEach(v => combinedVolumeInventoryRecords.Add(v));
                        var imageRecords = mapper.MapMediaImageInventoryRecords(backupDetails.AzureBackupProtectedItemDtos, diskRecords, resourceGroupName);
                        imageRecords.ForEach(i => combinedImageInventoryRecords.Add(i));
                    }
                }
                // This is awaited only after all vaults are processed, so a failure here surfaces
                // after vault records were already added.
                var bucketInventory = await storageAccountMediaInventoryTask;
                bucketInventory.ForEach(s => this.bucketInventory.Add(s));
            }
            finally
            {
                // Releasing in finally means an exception from any await does not leave the
                // semaphore held.
                semaphore.Release();
            }
        }
    }
}
