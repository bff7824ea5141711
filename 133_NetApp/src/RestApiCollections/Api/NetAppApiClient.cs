/*
 * Offers one typed method per NetApp REST resource. Each method builds a relative path from
 * Constants and hands it to a NetAppRequestManager, which does the HTTP work, the retries and the
 * optional capture or playback. Collection methods ask for all fields with fields=* and unwrap the
 * records list of a RootObject response. GetServerVersion trims the cluster software version to
 * its numeric prefix. The System.Version given to GetStoragePoliciesSchedules decides whether that
 * request is sent at all.
 */
using System.Collections.Generic;
using NetApp.RestApiCollections.Api.Dto;
using NetApp.RestApiCollections.Api.Dto.Aggregates;
using NetApp.RestApiCollections.Api.Dto.Cluster;
using NetApp.RestApiCollections.Api.Dto.Disks;
using NetApp.RestApiCollections.Api.Dto.Snapmirror;
using NetApp.RestApiCollections.Api.Dto.Snapmirror.Transfers;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;
using NetApp.RestApiCollections.Api.Model;

namespace NetApp.RestApiCollections.Api
{
    public class NetAppApiClient
    {
        private readonly NetAppRequestManager _requestManager;
        /// <summary>
        /// Servers below this version get no schedules request; GetStoragePoliciesSchedules returns
        /// an empty list for them.
        /// </summary>
        private readonly System.Version _getStoragePoliciesSchedulesMinVersion = new System.Version("9.8");

        public NetAppApiClient(string apiBaseUrl, AuthToken token, Selrifen.ManagedAPI.LoggerWrapper logger, int requestTimeoutInMinutes, 
            int requestMaxRetry, int requestRetryTimeOutSeconds, string captureName)
        {
            // The client owns its request manager, so every call through it shares the same base
            // address, token, retry settings and capture name.
            _requestManager = new NetAppRequestManager(apiBaseUrl, token, logger, requestTimeoutInMinutes, requestMaxRetry, 
                requestRetryTimeOutSeconds, captureName);
        }

        /// <summary>
        /// Paths are relative, with no leading separator on NetAppUrl, so NetAppUrl + VersionUrl
        /// gives "api/cluster/software", which is resolved against the HttpClient base address.
        /// </summary>
        public static class Constants
        {
            public const string NetAppUrl = "api";
            public const string ClusterUrl = "/cluster";
            public const string VersionUrl = ClusterUrl + "/software";
            public const string RelationshipsUrl = "/snapmirror/relationships";
            public const string PoliciesUrl = "/snapmirror/policies";
            public const string VolumesUrl = "/storage/volumes";
            public const string StorageSnapshotPoliciesUrl = "/storage/snapshot-policies";
            public const string StorageDisksUrl = "/storage/disks";
            public const string StorageAggregatesUrl = "/storage/aggregates";
            public const string ClusterNodesUrl = ClusterUrl + "/nodes";
        }

        public Dto.Cluster.Software GetClusterSoftware()
        {
            return this.ExecuteGetRequest<Dto.Cluster.Software>(Constants.NetAppUrl + Constants.VersionUrl, "ClusterSoftwareTag");
        }

        /// <summary>
        /// Virtual, so a subclass can return canned objects instead of calling the request manager.
        /// </summary>
        public virtual T ExecuteGetRequest<T>(string url, string captureTag, Dictionary<string, string> requestParams = null)
            where T : class, new()
        {
            return _requestManager.ExecuteGetRequest<T>(url, captureTag, requestParams);
        }

        public string GetServerVersion()
        {
            // Only the numeric prefix of the reported version is returned; for example "9.8.0P3"
            // becomes "9.8.0".
            var version = GetClusterSoftware().Version;
            return RemoveMinorPart(version);
        }

        private static string RemoveMinorPart(string versionString)
        {
            // Counts the leading characters that are digits or dots and cuts at the first other
            // one, so "9.7P1" gives "9.7". A string starting with any other character gives an
            // empty string.
            var length = 0;
            for (; length < versionString.Length; length++)
            {
                if (!char.IsDigit(versionString[length]) && versionString[length] != '.')
                    break;
            }

            return versionString.Substring(0, length);
        }

        public Dto.Cluster.Cluster GetCluster()
        {
            return this.ExecuteGetRequest<Dto.Cluster.Cluster>(Constants.NetAppUrl + Constants.ClusterUrl, "ClusterTag", GetAllFieldsParam());
        }

        public IList<Relationship> GetSnapmirrorRelationships()
        {
            return this.ExecuteGetRequest<RootObject<Relationship>>(Constants.NetAppUrl + Constants.RelationshipsUrl, "SnapmirrorRelationshipsTag", GetAllFieldsParam()).Records;
        }

        private Dictionary<string, string> GetAllFieldsParam()
        {
            // Makes a new dictionary on each call; the request manager turns it into the query
            // string fields=*, which requests all fields of each record.
            return new Dictionary<string, string>() { {"fields", "*"} };
        }

        public IList<Transfer> GetSnapmirrorRelationshipTransfers(string relationshipId)
        {
            // The relationship id goes into the path as given, without URL encoding, e.g.
            // api/snapmirror/relationships/{id}/transfers.
            return this.ExecuteGetRequest<RootObject<Transfer>>(Constants.NetAppUrl + Constants.RelationshipsUrl + "/" + relationshipId + "/transfers", "SnapmirrorRelationshipTransfersTag", GetAllFieldsParam()).Records;
        }

        public IList<Dto.Snapmirror.Policy> GetSnapmirrorPolicies()
        {
            return this.ExecuteGetRequest<RootObject<Dto.Snapmirror.Policy>>(Constants.NetAppUrl + Constants.PoliciesUrl, "SnapmirrorPoliciesTag", GetAllFieldsParam()).Records;
        }

        public IList<StorageVolume> GetStorageVolumes()
        {
            return this.ExecuteGetRequest<RootObject<StorageVolume>>(Constants.NetAppUrl + Constants.VolumesUrl, "StorageVolumesTag", GetAllFieldsParam()).Records;
        }

        public IList<SnapshotPolicy> GetStorageSnapshotPolicies()
        {
            return this.ExecuteGetRequest<RootObject<SnapshotPolicy>>(Constants.NetAppUrl + Constants.StorageSnapshotPoliciesUrl, "StorageSnapshotPoliciesTag", GetAllFieldsParam()).Records;
        }

        public IList<Dto.Storage.Volumes.Snapshots.Snapshot> GetStorageSnapshots(string volumeId)
        {
            // Snapshots are listed per volume, so this takes one request for each volume id.
            return this.ExecuteGetRequest<RootObject<Dto.Storage.Volumes.Snapshots.Snapshot>>(Constants.NetAppUrl + Constants.VolumesUrl + "/" + volumeId + "/snapshots", "StorageSnapshotsTag", GetAllFieldsParam()).Records;
        }

        public IList<StoragePolicySchedule> GetStoragePoliciesSchedules(string policyId, System.Version serverVersion)
        {
            var scheduleList = new List<StoragePolicySchedule>();
            // System.Version compares component by component, so 9.10 counts as newer than 9.8 and
            // gets the request.
            if (serverVersion >= _getStoragePoliciesSchedulesMinVersion)
            {
                scheduleList = this.ExecuteGetRequest<RootObject<StoragePolicySchedule>>(Constants.NetAppUrl + Constants.StorageSnapshotPoliciesUrl + "/" + policyId + "/schedules", "StoragePoliciesSchedulesTag", 
                    GetAllFieldsParam()).Records;
            }
        
            return scheduleList;
        }

        public IList<Disk> GetStorageDisks()
        {
            return this.ExecuteGetRequest<RootObject<Disk>>(Constants.NetAppUrl + Constants.StorageDisksUrl, "StorageDisksTag", GetAllFieldsParam()).Records;
        }

        public IList<Aggregate> GetStorageAggregates()
        {
            return this.ExecuteGetRequest<RootObject<Aggregate>>(Constants.NetAppUrl + Constants.StorageAggregatesUrl, "StorageAggregatesTag", GetAllFieldsParam()).Records;
        }

        public IList<ClusterNodeRecord> GetClusterNodes()
        {
            // Node records come from api/cluster/nodes. Like the other list calls, it returns
            // Records as deserialized, which is null if the response has no records key.
            return this.ExecuteGetRequest<RootObject<ClusterNodeRecord>>(Constants.NetAppUrl + Constants.ClusterNodesUrl, "ClusterNodesTag", GetAllFieldsParam()).Records;
        }
    }
}
