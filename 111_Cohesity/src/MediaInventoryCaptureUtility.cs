/*
 * Collects the cluster data needed for media inventory through CohesityRestService, storing each
 * result under a tag when capturing and reading it back instead of calling the cluster during
 * playback. Cluster entities go through GetEntityWithCapture, which stores the raw JSON token and
 * builds objects from it with ObjectFactory. The three media inventory lists are built locally and
 * stored in data contract serialized form. The constructor reads the tenant list at once, so
 * construction makes a tenant request (or plays one back) and fills the _tenants list that
 * GetViewBoxesWithCapture iterates.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using System;
using System.Collections.Generic;
using System.Linq;
using Cohesity.Factory;
using Cohesity.Common;

namespace Cohesity
{
    class MediaInventoryCaptureUtility
    {
        private RequestManager _requestManager;
        private CohesityRestService _cohesityRestService;
        private string _captureName;
        private string _serverName;

        private ObjectFactory _objectFactory;

        /// <summary>
        /// Filled by the constructor; it is an empty list when the tenant request threw.
        /// </summary>
        private List<Tenant> _tenants;
        private bool _isMultiTenancyEnabled;

        public MediaInventoryCaptureUtility(RequestManager requestManager, string serverName)
        {
            _requestManager = requestManager;
            _cohesityRestService = new CohesityRestService(requestManager);
            _serverName = serverName;
            _captureName = "MediaInventoryCapture";
            _objectFactory = new ObjectFactory();

            _tenants = GetTenantsWithCapture();
        }

        /// <summary>
        /// During playback, the stored token for tag is returned as a successful response and
        /// restApiCall is never invoked. Otherwise the live response is written under tag only when
        /// it succeeded and capturing is on. A failed live response throws CollectBackupException
        /// with the same message whatever T is. Both paths end in ObjectFactory.Factory&lt;T&gt;,
        /// which builds T from the token.
        /// </summary>
        private T GetEntityWithCapture<T>(string tag, Func<TokenResponse> restApiCall) where T : class, new()
        {
            TokenResponse tokenResponse = new TokenResponse();

            if (CaptureUtil.Get(this._captureName).PlayingBack(tag))
            {
                tokenResponse.Token = CaptureUtil.Get(this._captureName).ReadPlayback(tag);
                tokenResponse.Success = true;
            }
            else
            {
                tokenResponse = restApiCall.Invoke();
                if (tokenResponse.Success)
                {
                    if (CaptureUtil.Get(this._captureName).Capturing(tag))
                    {
                        CaptureUtil.Get(this._captureName).WriteCapture(tag, tokenResponse.Token);
                    }
                }
                else
                {
                    throw new CollectBackupException("Could not collect cluster info");
                }
            }

            return _objectFactory.Factory<T>(tokenResponse);
        }

        /// <summary>
        /// Any exception, including the CollectBackupException from a failed response, is logged as
        /// a warning and leaves an empty tenant list, so construction does not fail over tenants.
        /// Multi-tenancy is marked on only when at least one tenant came back.
        /// </summary>
        private List<Tenant> GetTenantsWithCapture()
        {
            List<Tenant> tenants = new List<Tenant>();

            try
            {
                tenants = GetEntityWithCapture<List<Tenant>>("TenantsTag", () => {

                    return _cohesityRestService.GetTenants();
                });
            }
            catch(Exception e)
            {
                Logger.LogWarn($"Error while trying to get the tenants: {e.Message}");
            }

            _tenants = tenants;
            _isMultiTenancyEnabled = _tenants != null && _tenants.Count > 0;

            return tenants;
        }

        public string GetCaptureName()
        {
            return _captureName;
        }

        public bool IsMultiTenancyEnabled()
        {
            return _cohesityRestService.IsMultiTenancyEnabled();
        }

        /// <summary>
        /// With multi-tenancy on, it queries once per tenant under that tenant's impersonation
        /// header and appends the results; a null result counts as empty. The same tag is used for
        /// every tenant, so each tenant's capture and playback go through one tag. Without
        /// multi-tenancy a single request is made, and its result, possibly null, is returned as
        /// is.
        /// </summary>
        public List<ViewBox> GetViewBoxesWithCapture(string tag)
        {
            List<ViewBox> viewBoxes = new List<ViewBox>();

            if (IsMultiTenancyEnabled())
            {
                foreach (var tenant in _tenants)
                {
                    var viewBoxesTenant = GetEntityWithCapture<List<ViewBox>>(tag, () =>
                    {
                        return _cohesityRestService.GetViewBoxes(tenant.tenantId);
                    }) ?? new List<ViewBox>();

                    // Logs the per-tenant count, e.g. "3 total" for three view boxes.
                    LogHelper.AddLog("/viewBoxes", tenant.tenantId, $"{viewBoxesTenant.Count} total");

                    viewBoxes.AddRange(viewBoxesTenant);
                }
            }
            else
            {
                viewBoxes = GetEntityWithCapture<List<ViewBox>>(tag, () => {
                    return _cohesityRestService.GetViewBoxes();
                });
            }


            return viewBoxes;
        }

        /// <summary>
        /// Partitions, views and cluster info are single requests sent without a tenant header, so
        /// they are not split by tenant.
        /// </summary>
        public List<ClusterPartition> GetClusterPartitionsWithCapture(string tag)
        {
            var clusterPartitions = GetEntityWithCapture<List<ClusterPartition>>(tag, () =>
            {
                return _cohesityRestService.GetClasterPartitions();
            });

            return clusterPartitions;
        }

        public List<View> GetViewsWithCapture(string tag)
        {
            var views = GetEntityWithCapture<List<View>>(tag, () =>
            {
                return _cohesityRestService.GetViews();
            });

            return views;
        }

        public ClusterInfo GetClusterInfoWithCapture(string tag)
        {
            var clusterInfo = GetEntityWithCapture<ClusterInfo>(tag, () => {
                return _cohesityRestService.GetClusterInfo();
            });

            return clusterInfo;
        }

        /// <summary>
        /// During playback, the stored text is deserialized as an array and copied into a list.
        /// Otherwise the list is built locally and, when capturing, stored with data contract
        /// serialization so playback can read it back. The volume and image methods below follow
        /// the same steps.
        /// </summary>
        public List<MediaPoolInventory> GetMediaPoolInventoryWithCapture(string tag)
        {
            var mediaPoolInventoryList = new List<MediaPoolInventory>();
            if (CaptureUtil.Get().PlayingBack(tag))
                mediaPoolInventoryList = CaptureUtil.Get(_captureName)
                    .DataContractDeserializeObject<MediaPoolInventory[]>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            else
            {
                mediaPoolInventoryList = GetMediaPoolInventory();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                    CaptureUtil.Get(_captureName).WriteCapture(tag,
                        CaptureUtil.Get(_captureName).DataContractSerializeObject(mediaPoolInventoryList));
            }

            return mediaPoolInventoryList;
        }

        public List<MediaVolumeInventory> GetMediaVolumeInventoryWithCapture(string tag)
        {
            var mediaVolumeInventoryList = new List<MediaVolumeInventory>();
            if (CaptureUtil.Get().PlayingBack(tag))
                mediaVolumeInventoryList = CaptureUtil.Get(_captureName)
                    .DataContractDeserializeObject<MediaVolumeInventory[]>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            else
            {
                mediaVolumeInventoryList = GetMediaVolumeInventory();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                    CaptureUtil.Get(_captureName).WriteCapture(tag,
                        CaptureUtil.Get(_captureName).DataContractSerializeObject(mediaVolumeInventoryList));
            }

            return mediaVolumeInventoryList;
        }

        public List<MediaImageInventory> GetMediaImageInventoryWithCapture(string tag)
        {
            var mediaImageInventoryList = new List<MediaImageInventory>();
            if (CaptureUtil.Get().PlayingBack(tag))
                mediaImageInventoryList = CaptureUtil.Get(_captureName)
                    .DataContractDeserializeObject<MediaImageInventory[]>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            else
            {
                mediaImageInventoryList = GetMediaImageInventory();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                    CaptureUtil.Get(_captureName).WriteCapture(tag,
                        CaptureUtil.Get(_captureName).DataContractSerializeObject(mediaImageInventoryList));
            }

            return mediaImageInventoryList;
        }

        /// <summary>
        /// Builds a one-record list with InventoryID 1 for this server, stamped with the current
        /// UTC time converted by ToSelrifenDate; no cluster request is made.
        /// </summary>
        private List<MediaPoolInventory> GetMediaPoolInventory()
        {
            return new List<MediaPoolInventory>
            {
                new MediaPoolInventory
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                }
            };
        }

        /// <summary>
        /// Same single-record shape as GetMediaPoolInventory, for volumes.
        /// </summary>
        private List<MediaVolumeInventory> GetMediaVolumeInventory()
        {
            return new List<MediaVolumeInventory>
            {
                new MediaVolumeInventory
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                }
            };
        }

        /// <summary>
        /// Same single-record shape as GetMediaPoolInventory, for images.
        /// </summary>
        private List<MediaImageInventory> GetMediaImageInventory()
        {
            return new List<MediaImageInventory>
            {
                new MediaImageInventory
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                }
            };
        }
    }
}
