/*
 * Builds an inventory of CMDB clients from five kinds of OCI resources per compartment and gathers
 * their tags. CollectCmdbClients walks compartments one at a time. Each compartment runs five
 * Collect calls in a fixed order: volumes, boot volumes, volume groups, autonomous databases, then
 * DB systems. Each Collect lists resources through the repository and maps every item with the
 * matching ParseToCmdbClient overload. Mapping adds the resource's tags to _tags; Collect then
 * stamps the compartment name onto the client and stores it. Both dictionaries live on the
 * instance and are never cleared, so later calls also return everything gathered earlier.
 */
using Selrifen.ManagedAPI;
using Oci.IdentityService.Models;
using OracleCloud.Common;
using OracleCloud.Dal.Common;
using OracleCloud.IoC.Repositories;
using OracleCloud.IoC.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DbSystemSummary = Oci.MysqlService.Models.DbSystemSummary;

namespace OracleCloud.Bll
{
    public class InventoryService : IInventoryService, ICollectClientTags
    {
        protected readonly BackupJobServiceOptions _options;
        protected readonly IApiRepository _apiRepository;

        /// <summary>
        /// Keyed by lower-cased display name, with the first entry kept. Because volumes are
        /// collected first, a volume "DB1" and a database "db1" in the same run collide, and the
        /// volume's record stays.
        /// </summary>
        private readonly Dictionary<string, CmdbClient> _clients = new Dictionary<string, CmdbClient>();
        private readonly Dictionary<string, ClientTag> _tags = new Dictionary<string, ClientTag>();

        public InventoryService(BackupJobServiceOptions options, IApiRepository apiRepository)
        {
            _options = options;
            _apiRepository = apiRepository;
        }

        public List<ClientTag> GetClientTags()
        {
            return _tags.Values.ToList();
        }

        /// <summary>
        /// Returns every client held by the instance, including those from earlier calls, not only
        /// those found in these compartments.
        /// </summary>
        public async Task<List<CmdbClient>> CollectCmdbClients(List<Compartment> compartments)
        {
            foreach (Compartment compartment in compartments)
            {
                await CollectCmdbClients(compartment);
            }

            return _clients.Values.ToList();
        }

        #region private methods

        private async Task CollectCmdbClients(Compartment compartment)
        {
            // Null entries in the list are skipped silently.
            if (compartment == null)
                return;

            Utils.LogInfo("Collecting inventory in compartment {0}...", compartment.Name);

            Utils.LogInfo("Collecting volumes...");
            await Collect(() => _apiRepository.ListVolumes(compartment.Id), resource => ParseToCmdbClient(resource), compartment);
            Utils.LogInfo("Collecting boot volumes...");
            await Collect(() => _apiRepository.ListBootVolumes(compartment.Id), resource => ParseToCmdbClient(resource), compartment);
            Utils.LogInfo("Collecting volume groups...");
            await Collect(() => _apiRepository.ListVolumeGroups(compartment.Id), resource => ParseToCmdbClient(resource), compartment);
            Utils.LogInfo("Collecting autonomous databases...");
            await Collect(() => _apiRepository.ListAutonomousDatabases(compartment.Id), resource => ParseToCmdbClient(resource), compartment);
            Utils.LogInfo("Collecting db systems...");
            await Collect(() => _apiRepository.ListDbSystems(compartment.Id), resource => ParseToCmdbClient(resource), compartment);
        }

        /// <summary>
        /// Awaits the whole list before mapping. A null list throws NullReferenceException at
        /// ForEach. Mapping runs for every item, so tags are added even for resources whose client
        /// is later dropped as a duplicate.
        /// </summary>
        private async Task Collect<T>(Func<Task<List<T>>> fnList, Func<T, KeyValuePair<string, CmdbClient>> fnMap, Compartment compartment) where T : class
        {
            (await fnList()).ForEach(x =>
            {
                KeyValuePair<string, CmdbClient> client = fnMap(x);
                // Both account and contact take the compartment name, overwriting anything the
                // mapper set.
                client.Value.CmdbAccount = compartment.Name;
                client.Value.Contact = compartment.Name;
                // A resource without a display name produces a null key, and Dictionary throws
                // ArgumentNullException on it.
                AddCmdbClient(client);
            });
        }

        private void AddCmdbClient(KeyValuePair<string, CmdbClient> client)
        {
            if (!_clients.ContainsKey(client.Key))
            {
                _clients.Add(client.Key, client.Value);
            }
        }

        /// <summary>
        /// Tags are recorded before the client is built. The backup client name, record id and
        /// nickname all equal the lower-cased display name, so "Prod-Vol" becomes "prod-vol" in
        /// each and also serves as the key.
        /// </summary>
        private KeyValuePair<string, CmdbClient> ParseToCmdbClient(Oci.CoreService.Models.Volume resource)
        {
            TagManager.AddRange(_tags, TagManager.ParseTags(resource.DisplayName, resource.DefinedTags, resource.SystemTags, resource.FreeformTags, TagResourceOrigin.CMDBClient));

            return new KeyValuePair<string, CmdbClient>(resource.DisplayName?.ToLower(), new CmdbClient
            {
                CmdbBackupClientName = resource.DisplayName?.ToLower(),
                CmdbClientRecordId = resource.DisplayName?.ToLower(),
                ClientNickName = resource.DisplayName?.ToLower()
            });
        }

        private KeyValuePair<string, CmdbClient> ParseToCmdbClient(Oci.CoreService.Models.BootVolume resource)
        {
            TagManager.AddRange(_tags, TagManager.ParseTags(resource.DisplayName, resource.DefinedTags, resource.SystemTags, resource.FreeformTags, TagResourceOrigin.CMDBClient));

            return new KeyValuePair<string, CmdbClient>(resource.DisplayName?.ToLower(), new CmdbClient
            {
                CmdbBackupClientName = resource.DisplayName?.ToLower(),
                CmdbClientRecordId = resource.DisplayName?.ToLower(),
                ClientNickName = resource.DisplayName?.ToLower()
            });
        }

        private KeyValuePair<string, CmdbClient> ParseToCmdbClient(Oci.CoreService.Models.VolumeGroup resource)
        {
            // Passes null in place of system tags, unlike the other overloads.
            TagManager.AddRange(_tags, TagManager.ParseTags(resource.DisplayName, resource.DefinedTags, null, resource.FreeformTags, TagResourceOrigin.CMDBClient));

            return new KeyValuePair<string, CmdbClient>(resource.DisplayName?.ToLower(), new CmdbClient
            {
                CmdbBackupClientName = resource.DisplayName?.ToLower(),
                CmdbClientRecordId = resource.DisplayName?.ToLower(),
                ClientNickName = resource.DisplayName?.ToLower()
            });
        }

        private KeyValuePair<string, CmdbClient> ParseToCmdbClient(Oci.DatabaseService.Models.AutonomousDatabaseSummary resource)
        {
            TagManager.AddRange(_tags, TagManager.ParseTags(resource.DisplayName, resource.DefinedTags, resource.SystemTags, resource.FreeformTags, TagResourceOrigin.CMDBClient));

            return new KeyValuePair<string, CmdbClient>(resource.DisplayName?.ToLower(), new CmdbClient
            {
                CmdbBackupClientName = resource.DisplayName?.ToLower(),
                CmdbClientRecordId = resource.DisplayName?.ToLower(),
                ClientNickName = resource.DisplayName?.ToLower()
            });
        }

        /// <summary>
        /// DbSystemSummary here is the MySQL service model, through the alias at the top of the
        /// file.
        /// </summary>
        private KeyValuePair<string, CmdbClient> ParseToCmdbClient(DbSystemSummary resource)
        {
            TagManager.AddRange(_tags, TagManager.ParseTags(resource.DisplayName, resource.DefinedTags, resource.SystemTags, resource.FreeformTags, TagResourceOrigin.CMDBClient));

            return new KeyValuePair<string, CmdbClient>(resource.DisplayName?.ToLower(), new CmdbClient
            {
                CmdbBackupClientName = resource.DisplayName?.ToLower(),
                CmdbClientRecordId = resource.DisplayName?.ToLower(),
                ClientNickName = resource.DisplayName?.ToLower()
            });
        }

        #endregion
    }
}
