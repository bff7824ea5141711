/*
 * Collects an inventory of Azure resources for every discovered subscription and writes it to the
 * repository in two bulk inserts. DoCollectPolicy runs each subscription through a fixed sequence
 * of queries: Recovery Services vault backup clients, file shares of qualifying storage accounts,
 * general resources, SQL servers, SQL managed instances and, when enabled, web apps. Results are
 * converted to CmdbClient records and appended to one list, while tags for the same resources go
 * into a shared bag. Nothing is stored until all subscriptions are processed, and clients are
 * de-duplicated by record id just before insertion.
 */
using AzureREST.Api.Dto;
using AzureREST.Api.ResponseModels;
using AzureREST.Helper;
using AzureREST.Services;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AzureREST;

public partial class AzureRestPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IMediaInventoryCollector, IPolicyCollector, IStorageCollector
{
    /// <summary>
    /// Nothing here catches exceptions, so a failing query for any subscription ends the method
    /// before either bulk insert runs.
    /// </summary>
    private async Task DoCollectPolicy()
    {
        AzureToPelroRix azureService = GetAzureToPelroRix(AzureRestBackupUpdateType.Policy);

        // Outside playback, server properties are checked and the service authenticates against
        // the management URL before any subscription is queried; the returned value is discarded.
        if (CaptureMode != Capture.Playback)
        {

            CheckServerProperties();
            _ = await azureService.Authenticate(AzureManagementUrlValue);
        }

        // Read once, so the web-app branch uses the same setting for every subscription.
        bool collectWebApps = CollectWebAppsData == YesNoSelection.Yes;

        List<CmdbClient> cmdbClients = [];
        // The bag is passed into each CollectTagsByClient call and also receives that call's
        // returned list, so tags from all subscriptions and resource kinds end up in one
        // collection.
        ConcurrentBag<ClientTag> Tags = [];


        //Loop by each suscription once validated the auth token
        List<AzureSubscriptionDto> azureSubscriptions = await DiscoverSubscriptionsToCollect(azureService);
        foreach (AzureSubscriptionDto item in azureSubscriptions)
        {

            //Get Recovery Services Vaults, if there is at least one vault proceed with the protected clients collection

            GetRecoveryServicesVaultsDto GetRecoveryServicesVaultsDto;
            GetRecoveryServicesVaultsDto = await azureService.GetRecoveryServicesVaults(item.subscriptionId);
            // Its result is not kept here; it is awaited before the vault backup clients are
            // requested for this subscription.
            await azureService.GetGraphVmResources(item.subscriptionId);

            // A null response or a null vault list is treated like an empty one, skipping backup
            // client collection for this subscription.
            if (GetRecoveryServicesVaultsDto?.AzureRecoveryServicesVaultDtos?.Any() == true)
            {

                foreach (AzureRecoveryServicesVaultDto azureRecoveryServicesVault in GetRecoveryServicesVaultsDto.AzureRecoveryServicesVaultDtos)
                {
                    string resourceGroupName = azureRecoveryServicesVault.GetResourceGroupName();
                    string vaultName = azureRecoveryServicesVault.name;
                    //Get backup infraestructure (backup container and items) by vault
                    GetBackupClientsDto backupClients = await azureService.GetRsvBackupClients(item.subscriptionId,
                        item.displayName,
                        resourceGroupName,
                        vaultName,
                        false);

                    // The same non-empty check guards both adding clients and collecting tags;
                    // tags are read from the protected item DTOs rather than from the Clients
                    // list.
                    if (backupClients != null && backupClients.Clients != null && backupClients.Clients.Any())
                    {
                        //Add clients for all backup types
                        cmdbClients.AddRange(CommonMethods.AsCustomCmdbClients(backupClients.Clients));

                    };

                    //Using protected items, collect Tags
                    if (backupClients != null && backupClients.Clients != null && backupClients.Clients.Any())
                    {
                        List<ClientTag> protectedItemTags = await CollectTagsByClient<AzureBackupProtectedItemDto>(
                            azureService, item.subscriptionId, backupClients.AzureBackupProtectedItemDtos, Tags, TagResourceOrigin.Client);

                        Tags.AddRange(protectedItemTags);

                    };

                }

            }

            //Storage Accounts Inventory

            List<StorageAccountDto> storageAccountDtos = await azureService.GetStorageAccounts(item.subscriptionId);

            // Accounts of any other kind are skipped before their file shares are requested; the
            // comparison ignores case, so "storagev2" also qualifies.
            foreach (StorageAccountDto StorageAccountDto in storageAccountDtos)
            {
                // Only need StorageV2 or FileStorage
                if (!(StorageAccountDto.kind.Equals("StorageV2", StringComparison.OrdinalIgnoreCase) ||
                    StorageAccountDto.kind.Equals("FileStorage", StringComparison.OrdinalIgnoreCase)))
                    continue;
                GetFileSharesRsp GetFileSharesRsp;
                GetFileSharesRsp = await azureService.GetFileShares(StorageAccountDto.id);

                cmdbClients.AddRange(azureService.GetFileSharesAsCmdbClients(GetFileSharesRsp.FileShares, item.displayName));

            }


            //Inventory Virtual Machines, Azure Files, and Sql Server, MSQL
            GetResourcesDto GetResourcesDto = await azureService.GetClientsPerSubscription(item.subscriptionId, item.displayName);

            // Resource tags are collected only when at least one client was returned, and they
            // come from AzureResourceDtos.
            if (GetResourcesDto.Clients != null && GetResourcesDto.Clients.Any())
            {
                cmdbClients.AddRange(CommonMethods.AsCustomCmdbClients(GetResourcesDto.Clients));

                //Using protected items, collect Tags
                List<ClientTag> resourcesTags = await CollectTagsByClient<AzureResourceDto>(
                    azureService, item.subscriptionId, GetResourcesDto.AzureResourceDtos, Tags, TagResourceOrigin.Client);

                Tags.AddRange(resourcesTags);
            }

            //SQL on Azure
            IList<ServerDto> servers = await azureService.GetSqlServers(item.subscriptionId);
            // The conversion runs even for an empty server list; only the tag lookup is skipped,
            // and the converted list is appended either way.
            IList<CmdbClient> SqlServers = azureService.GetSQLServersAsCmdbClients(servers, item.displayName);
            if (servers.Count > 0)
            {
                //Using protected items, collect Tags
                List<ClientTag> sqlServerTags = await CollectTagsByClient<ServerDto>(
                    azureService, item.subscriptionId, servers, Tags, TagResourceOrigin.Client);

                Tags.AddRange(sqlServerTags);
            }
            cmdbClients.AddRange(SqlServers);


            // Managed Instance
            servers = await azureService.GetSqlManagedInstances(item.subscriptionId);
            IList<CmdbClient> SqlServers2 = azureService.GetSQLServersAsCmdbClients(servers, item.displayName);
            if (servers.Count > 0)
            {
                List<ClientTag> sqlServerTags = await CollectTagsByClient<ServerDto>(
                    azureService, item.subscriptionId, servers, Tags, TagResourceOrigin.Client);

                Tags.AddRange(sqlServerTags);
            }
            cmdbClients.AddRange(SqlServers2);
            // Web Apps


            if (collectWebApps)
            {
                IList<AzureWebAppsDto> WebApps = await azureService.GetWebApps(item.subscriptionId);

                IList<CmdbClient> CmdbWebServers = azureService.GetWebAppsServersAsCmdbClients(WebApps, item.displayName);

                if (WebApps.Count > 0)
                {
                    List<ClientTag> webAppsTags = await CollectTagsByClient<AzureWebAppsDto>(
                        azureService, item.subscriptionId, WebApps, Tags, TagResourceOrigin.Client);

                    Tags.AddRange(webAppsTags);
                }

                cmdbClients.AddRange(CmdbWebServers);
            }
        }

        // Obtaining uniques instances on the list
        List<CmdbClient> uniqueCmdbClients = cmdbClients.DistinctBy(x => x.CmdbClientRecordId).ToList();
        Logger.LogDomInfo($"Submitting {uniqueCmdbClients.Count} Inventory Clients to repository...");
        Repository.CmdbClient.BulkInsert(uniqueCmdbClients);


        // Tags are not de-duplicated, and their insert is skipped when the bag is empty, while the
        // client insert above runs even with zero clients.
        if (Tags.Count > 0)
        {
            Logger.LogDomInfo($"Submitting {Tags.Count} Inventory Clients Tags to repository...");
            Repository.ClientTag.BulkInsert(Tags);
        }



    }
}
