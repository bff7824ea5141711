/*
 * Reconciles collected Azure clients and tags, spreads backup storage cost over the protected
 * resources of each vault, and drops jobs carrying the log-chain-broken error.
 * ValidateProprietaryClientType and ProccessSqlClientsChanged change the caller's lists in place,
 * while GetTagsByClients builds a new filtered list. Cost collection relies on the vault-name
 * parser below it to map each cost row to that vault's resources, and only runs when the
 * CollectBackupCosts setting is Yes. Job filtering is controlled by the CollectLogChainBrokenError
 * property declared here.
 */
using AzureREST.Api.Dto;
using static AzureREST.Helper.Const;
using AzureREST.Mappers;
using AzureREST.Services;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AzureREST
{
    public partial class AzureRestPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IMediaInventoryCollector, IPolicyCollector, IStorageCollector
    {
        /// <summary>
        /// to keep only the tags of the clients that exists
        /// </summary>
        /// <param name="jobList"></param>
        /// <param name="combinedTags"></param>
        private List<ClientTag> GetTagsByClients(List<BackupJob> jobList, List<ClientTag> combinedTags)
        {
            // get job client names
            var clients = jobList.Select(cl => cl.ClientName).Distinct().ToList();
            // remove tags that have a different client name (keep only tags of the clients in the collected jobs)
            var selectedTags = combinedTags
                .Where(x => x.ClientName.Any(_ => clients.Contains(x.ClientName)))
                .ToList();

            // A tag is kept when its client name equals one of the distinct job client names. A
            // tag with an empty client name is dropped, because Any over a string with no
            // characters is false. The result is a new list, and combinedTags is left untouched.
            return selectedTags;
        }

        /// <summary>
        /// remove Azure VM when cloudSql is still presented, in the case that Azure VM do not have cloudSql instance running on it
        /// </summary>
        /// <param name="clients"></param>
        /// <returns></returns>
        private List<Client> ValidateProprietaryClientType(List<Client> clients)
        {
            // Returns the input as is, including null, unless it holds at least one CloudSQL
            // database client and at least one CloudVM client; types are matched by their
            // description strings.
            if (clients?.Exists(x => x.CanonicalClientType.Equals(CanClientType.CloudSQLDatabase.GetDescription())) != true || clients.Exists(x => x.CanonicalClientType.Equals(CanClientType.CloudVM.GetDescription())) != true)
                return clients; 
            var cloudSqlClients = clients.Where(x => x.CanonicalClientType.Equals(CanClientType.CloudSQLDatabase.GetDescription())).ToList();
            // For each cloud SQL client, any VM client with exactly the same name is removed from
            // the list in place, and the same list instance is returned. Example: [db1 VM, db1
            // SQL, web VM] becomes [db1 SQL, web VM].
            foreach (var cloudSqlVmClient in cloudSqlClients)
            {
                if (clients.Exists(x => x.ClientName.Equals(cloudSqlVmClient.ClientName) && x.CanonicalClientType.Equals(CanClientType.CloudVM.GetDescription())))
                    clients.RemoveAll(x => x.ClientName.Equals(cloudSqlVmClient.ClientName) && x.CanonicalClientType.Equals(CanClientType.CloudVM.GetDescription()));
            }
            return clients;
        }

        /// <summary>
        /// save the sql clients that cahnged their name
        /// </summary>
        /// <param name="sqlClientsChanged"></param>
        /// <param name="clients"></param>
        /// <param name="clientTags"></param>
        private void ProccessSqlClientsChanged(List<SqlClientChanged> sqlClientsChanged, List<Client> clients, List<ClientTag> clientTags)
        {
            // Nothing is renamed if either of these lists is null; a null tag list only skips the
            // tag renaming.
            if (sqlClientsChanged == null || clients == null)
                return;

            // Renames are applied in list order to the same objects, so a chain A to B followed by
            // B to C leaves the former A clients named C. Tags are renamed only when at least one
            // client had the old name.
            foreach (var clientChanged in sqlClientsChanged)
            {
                if (clients.Exists(x => x.ClientName.Equals(clientChanged.OldClientName)))
                {
                    foreach (var client in clients.Where(x => x.ClientName.Equals(clientChanged.OldClientName)))
                    {
                        client.ClientName = clientChanged.NewClientName;
                        if (clientTags != null) // client tags
                        {
                            if (clientTags.Exists(x => x.ClientName.Equals(clientChanged.OldClientName)))
                            {
                                // Once the first matching client has renamed all such tags, later
                                // clients with the same old name find none left.
                                foreach (var clientTag in clientTags.Where(x => x.ClientName.Equals(clientChanged.OldClientName)))
                                {
                                    clientTag.ClientName = clientChanged.NewClientName;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the cost details of protected resource instances within subscription 
        /// </summary>
        /// <returns></returns>
        private async Task<List<ResourceCostDetails>> CollectBackupCost(AzureToPelroRix azureToPelroRix, AzureSubscriptionDto subscription, Dictionary<string, List<string>> vaultToResources, DateTime startDateMinusBuffer, DateTime endDatePlusBuffer)
        {
            // Any setting other than Yes returns an empty list without calling the cost API.
            if (CollectBackupCosts != YesNoSelection.Yes)
                return new List<ResourceCostDetails>();

            var costDetails = new Dictionary<string, ResourceCostDetails>();
            var costTask = await azureToPelroRix.GetBackupStorageCost(subscription.subscriptionId, startDateMinusBuffer, endDatePlusBuffer);

            if (costTask != null)
            {
                var columns = costTask?.Columns;
                var rows = costTask?.Rows;

                // Columns are located by name, so column order in the response does not matter; a
                // missing column gives -1.
                int costIndex = columns.FindIndex(c => c.Name == "PreTaxCost");
                int dateIndex = columns.FindIndex(c => c.Name == "UsageDate");
                int resourceIdIndex = columns.FindIndex(c => c.Name == "ResourceId");
                int regionIndex = columns.FindIndex(c => c.Name == "ResourceLocation");
                int descIndex = columns.FindIndex(c => c.Name == "Meter");

                // If any expected column is absent, the whole subscription yields no costs rather
                // than partial rows.
                if (costIndex < 0 || dateIndex < 0 || resourceIdIndex < 0 || regionIndex < 0 || descIndex < 0)
                {
                    Logger.LogWarn("Unexpected Cost API schema – aborting cost collection.");
                    return new List<ResourceCostDetails>();
                }

                foreach (var row in rows)
                {
                    // UsageDate is expected as a yyyyMMdd value; a row in any other format throws
                    // here.
                    var date = DateTime.ParseExact(
                        row[dateIndex].ToString(), "yyyyMMdd", null);

                    var cost = Convert.ToDecimal(row[costIndex]);
                    var account = subscription.displayName;
                    var region = row[regionIndex]?.ToString();
                    var resourceId = row[resourceIdIndex]?.ToString();
                    // A resource ID without a vaults segment gives null, which the lookup below
                    // turns into an empty-string key, so such rows match only if the map has an
                    // empty-string vault.
                    var vaultName = ExtractVaultNameFromResourceId(resourceId);
                    var datestr = date.ToString("yyyy-MM-dd");
                    var description = row[descIndex]?.ToString();

                    // Only keep real costs and must have resourceId
                    if (cost > 0 && !string.IsNullOrEmpty(resourceId))
                    {
                        // Check if this vault has resources
                        if (vaultToResources.TryGetValue(vaultName ?? string.Empty, out var resources) && resources.Any())
                        {
                            // The row cost is split evenly over the vault's resources and rounded
                            // to ten decimals. A cost of 3 over 3 resources gives 1 each, while 1
                            // over 3 gives 0.3333333333, so the shares may not add back up
                            // exactly.
                            var perResourceCost = Math.Round(cost / resources.Count, 10); // per resource cost
                            foreach (var resource in resources)
                            {
                                var uniqueResourceId = $"{resourceId}({description})({resource})";
                                // The key joins account, region, resource ID with meter and
                                // protected resource, cost type and day. When two rows produce the
                                // same key, the first is kept and later ones are ignored rather
                                // than added together.
                                var key = $"{account}@{region}@{uniqueResourceId}@{"Backup"}@{datestr}";
                                if (key != null && !costDetails.ContainsKey(key))
                                {
                                    // CostPeriod is a yyyyMM number, year times 100 plus month, so
                                    // a March usage date in year Y gives Y*100+3. CostAmount uses
                                    // the invariant culture, so the decimal separator does not
                                    // depend on the machine's locale.
                                    var detail = new ResourceCostDetails
                                    {
                                        Account = subscription.displayName,
                                        Region = region,
                                        Vault = AzureRestPlugin.ExtractVaultNameFromResourceId(resourceId),
                                        ResourceId = uniqueResourceId,
                                        ResourceName = resource,
                                        Description = description,
                                        CostType = "Backup",
                                        CostProprietaryIdentifier = uniqueResourceId,
                                        CostPeriod = (date.Year * 100) + date.Month,
                                        CostDate = date.ToString("yyyy-MM-dd"),
                                        CostAmount = perResourceCost.ToString(System.Globalization.CultureInfo.InvariantCulture)
                                    };

                                    costDetails.Add(key, detail);
                                }
                            }
                        }
                    }
                }
            }

            // Holds one entry per unique key, and is empty when the API returned null.
            return costDetails.Values.ToList();
        }

        // Helper method to extract vault name from resource ID
        public static string ExtractVaultNameFromResourceId(string resourceId)
        {
            if (string.IsNullOrEmpty(resourceId))
                return null;

            // The ID is split on '/' and the segment after the first one exactly equal to "vaults"
            // (case-sensitive) is taken. For
            // ".../Microsoft.RecoveryServices/vaults/myVault/backupFabrics/..." the result is
            // "myVault". An ID ending in "vaults" returns null, while one ending in "vaults/"
            // returns an empty string.
            var parts = resourceId.Split('/');
            var vaultsIndex = Array.IndexOf(parts, "vaults");

            if (vaultsIndex >= 0 && vaultsIndex + 1 < parts.Length)
                return parts[vaultsIndex + 1];

            return null;
        }

        #region Log Chain Broken Filter

        /// <summary>
        /// A hidden setting that defaults to Yes, so jobs with this error are collected unless it
        /// is set to No.
        /// </summary>
        [PluginProperty(Default = YesNoSelection.Yes, IsHidden = true, Description = "Collect 'Log chain is broken' backup error")]
        public YesNoSelection CollectLogChainBrokenError { get; set; }

        /// <summary>
        /// Filters out backup jobs with 'Log chain is broken' error (Azure code 520157) if not collecting
        /// </summary>
        private List<BackupJob> FilterLogChainBrokenJobs(List<BackupJob> backupJobs)
        {
            // Only an explicit No filters; any other value returns the same list instance
            // unchanged.
            if (CollectLogChainBrokenError != YesNoSelection.No)
                return backupJobs;

            int beforeCount = backupJobs.Count;
            var filteredJobs = backupJobs.Where(job => !IsLogChainBrokenJob(job)).ToList();

            // The number of removed jobs is logged only when at least one was removed.
            int filteredCount = beforeCount - filteredJobs.Count;
            if (filteredCount > 0)
            {
                Logger.LogInfo($"Filtered {filteredCount} backup job(s) with 'Log chain is broken' error (AZR_520157).");
            }

            return filteredJobs;
        }

        /// <summary>
        /// Checks if a backup job contains the log chain broken error
        /// </summary>
        private static bool IsLogChainBrokenJob(BackupJob job)
        {
            // A job matches if any of its events carries the error code, with or without the AZR_
            // prefix and compared case-insensitively, or has a message containing the phrase in
            // any casing. A job with no events never matches.
            return job.BackupEvent.Any(ev =>
                string.Equals(ev.ProprietaryErrorCode, "AZR_520157", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(ev.ProprietaryErrorCode, "520157", StringComparison.OrdinalIgnoreCase) ||
                (!string.IsNullOrEmpty(ev.MessageText) && ev.MessageText.IndexOf("Log chain is broken", StringComparison.OrdinalIgnoreCase) >= 0));
        }

        #endregion
    }
}
