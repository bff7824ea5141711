/*
 * Reads inventory, snapshot, event and alert lists from the cluster's REST gateway and returns
 * them as DTO lists. Each public getter builds a query with count=100 and hands it to
 * ExecutePagedGetRequest. That method requests one page after another through
 * NutanixRequestManager. It authenticates when no token is held, or when the stored authentication
 * location is not the login-success path. Each page is deserialized into a response model. The
 * model's Metadata decides whether another page follows, and its named list property supplies the
 * items. GetAllEventsAndAlerts takes protection domains and snapshots fetched earlier and tags
 * each event and alert with its domain.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Nutanix.Api.Models;
using Nutanix.Api.ResponseModels;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Nutanix.Api
{
    public class NutanixRestApiClient
    {
        /// <summary>
        /// Owns the credential. ExecutePagedGetRequest reads ApiCredential.Token and
        /// AuthenticationLocation from it around every request.
        /// </summary>
        private readonly NutanixRequestManager _requestManager;
        private const string PrismGateWayRest = "/PrismGateway/services/rest/";
        private const string v1 = "v1/";
        private const string v2 = "v2.0/";
        private const string ProtectionDomainsUrl = "/PrismGateway/services/rest/v2.0/protection_domains";
        private const string SnapshotsUrl = "/PrismGateway/services/rest/v2.0/protection_domains/dr_snapshots";
        private const string StorageContainersUrl = "/PrismGateway/services/rest/v2.0/storage_containers";
        private const string VmsUrl = "/PrismGateway/services/rest/v2.0/vms";

        /// <summary>
        /// {0} takes the protection domain name as it is, without URL escaping. Events use the v2.0
        /// path and alerts the v1 path.
        /// </summary>
        private const string ProtectionDomainEventsUrlTemplate = "/PrismGateway/services/rest/v2.0/protection_domains/{0}/events";
        private const string ProtectionDomainAlertsUrlTemplate = "/PrismGateway/services/rest/v1/protection_domains/{0}/alerts";
        private const string StoragePoolsUrl = "/PrismGateway/services/rest/v1/storage_pools";
        private const string DisksUrl = "/PrismGateway/services/rest/v1/virtual_disks";
        private const string VolumeGroupsUrl = "/PrismGateway/services/rest/v2.0/volume_groups";

        public NutanixRestApiClient(NutanixRestApiCredential apiCredential)
        {
            _requestManager = new NutanixRequestManager(apiCredential);
        }

        public bool Authenticate()
        {
            return _requestManager.Authenticate();
        }

        /// <summary>
        /// For each protection domain, fetches its events and then its alerts within the job's time
        /// window. It attaches the domain to every item and the domain's snapshots to every event.
        /// A null protectionDomains gives two empty lists. snapshots must be non-null whenever a
        /// domain is given, because FindAll is called on it.
        /// </summary>
        public (List<EventDto>,List<AlertDto>) GetAllEventsAndAlerts(JobRequestParams jobRequestParams, List<ProtectionDomainDto> protectionDomains, List<SnapshotDto> snapshots)
        {
            var events = new List<EventDto>();
            var alerts = new List<AlertDto>();
            if (protectionDomains != null)
            {
                foreach (var protectionDomain in protectionDomains)
                {
                    var url = string.Format(ProtectionDomainEventsUrlTemplate, protectionDomain.Name);
                    // One query list serves both the events and the alerts calls.
                    // ExecutePagedGetRequest replaces its page entry at the start of every loop,
                    // so the page left behind by the events call is not reused. ToUniversalTime
                    // shifts Local and Unspecified times to UTC and keeps Utc times as they are.
                    var requestParams = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("start_time_in_usecs", Selrifen.ManagedAPI.SelrifenUtils.DateTimeToEpochTimeMicroSeconds(jobRequestParams.StartTime.ToUniversalTime()).ToString()),
                        new KeyValuePair<string, string>("end_time_in_usecs", Selrifen.ManagedAPI.SelrifenUtils.DateTimeToEpochTimeMicroSeconds(jobRequestParams.EndTime.ToUniversalTime()).ToString()),
                        new KeyValuePair<string, string>("count", 100.ToString())
                    };
                    var tempEvents = ExecutePagedGetRequest<EventRsp, EventDto>(url, requestParams, "Entities");
                    tempEvents.ForEach(x => x.ProtectionDomainDto = protectionDomain);
                    // Matching is by exact, case-sensitive name, and every event of this domain
                    // gets the same list instance.
                    var snapshotsForSpecificProtectionDomain = snapshots.FindAll(x => x.ProtectionDomainName == protectionDomain.Name);
                    tempEvents.ForEach(x => x.SnapshotDtos = snapshotsForSpecificProtectionDomain);
                    events.AddRange(tempEvents);

                    var alertUrl = string.Format(ProtectionDomainAlertsUrlTemplate, protectionDomain.Name);
                    var tempAlerts = ExecutePagedGetRequest<AlertRsp, AlertDto>(alertUrl, requestParams, "Entities");
                    tempAlerts.ForEach(x => x.ProtectionDomainDto = protectionDomain);
                    alerts.AddRange(tempAlerts);
                }
            }
            return (events, alerts);
        }
        public List<ProtectionDomainDto> GetAllProtectionDomains()
        {
            var requestParams = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("count", 100.ToString())
            };
            var protectionDomains = ExecutePagedGetRequest<ProtectionDomainRsp, ProtectionDomainDto>(ProtectionDomainsUrl, requestParams, "Entities");
            return protectionDomains;
        }
        /// <summary>
        /// Besides the page size, asks for NIC configuration so that VmDto.VmNics can be filled.
        /// </summary>
        public List<VmDto> GetAllVms()
        {
            var requestParams = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("count", 100.ToString()),
                new KeyValuePair<string, string>("include_vm_nic_config", "true"),
            };
            var vms = ExecutePagedGetRequest<VmRsp, VmDto>(VmsUrl, requestParams, "Entities");
            return vms;
        }

        /// <summary>
        /// Snapshots of all protection domains come from the single dr_snapshots endpoint.
        /// GetAllEventsAndAlerts later groups them by ProtectionDomainName.
        /// </summary>
        public List<SnapshotDto> GetAllSnapshots()
        {
            var requestParams = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("count", 100.ToString())
            };
            var snapshots = ExecutePagedGetRequest<SnapshotRsp, SnapshotDto>(SnapshotsUrl, requestParams, "Entities");
            return snapshots;
        }
        public List<StorageContainerDto> GetAllStorageContainers()
        {
            var requestParams = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("count", 100.ToString())
            };
            var storageContainers = ExecutePagedGetRequest<StorageContainerRsp, StorageContainerDto>(StorageContainersUrl, requestParams, "Entities");
            return storageContainers;
        }

        public List<StoragePoolDto> GetAllStoragePools()
        {
            var requestParams = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("count", 100.ToString())
            };
            var storagePools = ExecutePagedGetRequest<StoragePoolRsp, StoragePoolDto>(StoragePoolsUrl, requestParams, "Entities");
            return storagePools;
        }
        public List<VolumeGroupDto> GetAllVolumeGroups()
        {
            var requestParams = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("count", 100.ToString())
            };
            var volumeGroups = ExecutePagedGetRequest<VolumeGroupRsp, VolumeGroupDto>(VolumeGroupsUrl, requestParams, "Entities");
            return volumeGroups;
        }
        public List<DiskDto> GetAllDisks()
        {
            var requestParams = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("count", 100.ToString())
            };
            var disks = ExecutePagedGetRequest<DiskRsp, DiskDto>(DisksUrl, requestParams, "Entities");
            return disks;
        }
        /// <summary>
        /// Requests page 1, 2 and onward, appending each page's items, until HasNextPage returns
        /// false or a page comes back null. T is the response model and U the item type.
        /// listPropertyName names the List&lt;U&gt; property on T. The caller's requestParams is
        /// changed in place and keeps a page entry afterwards. The same empty headers dictionary
        /// goes with every request.
        /// </summary>
        public List<U> ExecutePagedGetRequest<T,U>(string url, List<KeyValuePair<string, string>> requestParams, string listPropertyName) where T : class, new()
                                                                                                                where U : class, new()
        {
            var headers = new Dictionary<string, string>();
            var items = new List<U>();

            int pageNumber = 0;
            bool hasNextPage;
            do
            {
                // Removes every page entry from an earlier loop or earlier call before adding the
                // current one, so exactly one page value is sent.
                requestParams.RemoveAll(x => x.Key == "page");
                pageNumber += 1;
                requestParams.Add(new KeyValuePair<string, string>("page", pageNumber.ToString()));
                // Authenticates before the request when no token is held yet, for example on the
                // first call.
                if (string.IsNullOrEmpty(_requestManager.ApiCredential.Token))
                {
                    Authenticate();
                }
                var model = _requestManager.ExecuteGetRequest<T>(url, requestParams, headers);
               // If the stored location is not the login-success path (compared ignoring case,
               // with null counting as a mismatch), re-authenticates and repeats the same page
               // once. The repeated result is used without checking the location again.
               if (!"/PrismGateway/nmb/loginsuccess".Equals(_requestManager.ApiCredential.AuthenticationLocation, StringComparison.OrdinalIgnoreCase))
                {
                    Authenticate();
                    model = _requestManager.ExecuteGetRequest<T>(url, requestParams, headers);
                }
                // A null model ends paging and returns the items gathered so far.
                if (model != null)
                {
                    hasNextPage = HasNextPage(model);
                    var pageItems = GetItemsListFromModel<T, U>(model, listPropertyName);
                    if (pageItems != null)
                    {
                        items.AddRange(pageItems);
                    }
                }
                else
                {
                    hasNextPage = false;
                }
            }
            while (hasNextPage);

            return items;
        }

        /// <summary>
        /// Reads the named property by reflection, so the name must match a public property of T. A
        /// value that is not a List&lt;U&gt; becomes null through the cast, and the caller then
        /// adds nothing for that page.
        /// </summary>
        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName) where T : class, new() where U : class, new()
        {
            var entities = model.GetType().GetProperty(listPropertyName).GetValue(model);
            return entities as List<U>;
        }

        /// <summary>
        /// Example with count=100: TotalEntities 250 and EndIndex 100 on page 1 gives true, while
        /// EndIndex 250 on page 3 gives false. If TotalEntities is null or 0, Count is used
        /// instead. Missing metadata or a null EndIndex ends paging.
        /// </summary>
        private bool HasNextPage<T>(T model) where T : class, new()
        {
            var metadata = model.GetType().GetProperty("Metadata").GetValue(model) as MetadataDto;
            if (metadata != null)
            {
                if (metadata.TotalEntities != null && metadata.TotalEntities > 0)
                {
                    return metadata.EndIndex != null && metadata.EndIndex < metadata.TotalEntities;
                }
                else if (metadata.Count != null && metadata.Count > 0)
                {
                    return metadata.EndIndex != null && metadata.EndIndex < metadata.Count;
                }
            }
            return false;
        }
    }
}
