// OCI.DotNetSDK.Core: the clients, requests and responses of the operations the collector calls (see OciClient.cs).
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oci.Common;
using Oci.Common.Auth;
using Oci.Common.Retry;
using Oci.Common.Stubs;
using Oci.CoreService.Models;
using Oci.CoreService.Requests;
using Oci.CoreService.Responses;

namespace Oci.CoreService
{
    public class BlockstorageClient : OciClient
    {
        public BlockstorageClient(IBasicAuthenticationDetailsProvider authenticationDetailsProvider, ClientConfiguration clientConfiguration = null, string endpoint = null)
            : base(authenticationDetailsProvider, clientConfiguration, "BLOCKSTORAGE", "iaas", "20160918")
        {
            if (endpoint != null)
                SetEndpoint(endpoint);
        }

        public async Task<ListVolumeBackupsResponse> ListVolumeBackups(ListVolumeBackupsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("volumeBackups", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListVolumeBackupsResponse { Items = Read<List<VolumeBackup>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetVolumeResponse> GetVolume(GetVolumeRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("volumes/{0}", request.VolumeId), cancellationToken);
            return new GetVolumeResponse { Volume = Read<Volume>(body) };
        }

        public async Task<GetVolumeBackupPolicyAssetAssignmentResponse> GetVolumeBackupPolicyAssetAssignment(GetVolumeBackupPolicyAssetAssignmentRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("volumeBackupPolicyAssignments", cancellationToken, ("assetId", request.AssetId), ("page", request.Page), ("limit", request.Limit));
            return new GetVolumeBackupPolicyAssetAssignmentResponse { Items = Read<List<VolumeBackupPolicyAssignment>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetVolumeBackupPolicyResponse> GetVolumeBackupPolicy(GetVolumeBackupPolicyRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("volumeBackupPolicies/{0}", request.PolicyId), cancellationToken);
            return new GetVolumeBackupPolicyResponse { VolumeBackupPolicy = Read<VolumeBackupPolicy>(body) };
        }

        public async Task<ListVolumesResponse> ListVolumes(ListVolumesRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("volumes", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListVolumesResponse { Items = Read<List<Volume>>(body), OpcNextPage = nextPage };
        }

        public async Task<ListVolumeGroupBackupsResponse> ListVolumeGroupBackups(ListVolumeGroupBackupsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("volumeGroupBackups", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListVolumeGroupBackupsResponse { Items = Read<List<VolumeGroupBackup>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetVolumeGroupResponse> GetVolumeGroup(GetVolumeGroupRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("volumeGroups/{0}", request.VolumeGroupId), cancellationToken);
            return new GetVolumeGroupResponse { VolumeGroup = Read<VolumeGroup>(body) };
        }

        public async Task<ListVolumeGroupsResponse> ListVolumeGroups(ListVolumeGroupsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("volumeGroups", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListVolumeGroupsResponse { Items = Read<List<VolumeGroup>>(body), OpcNextPage = nextPage };
        }

        public async Task<ListBootVolumeBackupsResponse> ListBootVolumeBackups(ListBootVolumeBackupsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("bootVolumeBackups", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListBootVolumeBackupsResponse { Items = Read<List<BootVolumeBackup>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetBootVolumeResponse> GetBootVolume(GetBootVolumeRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("bootVolumes/{0}", request.BootVolumeId), cancellationToken);
            return new GetBootVolumeResponse { BootVolume = Read<BootVolume>(body) };
        }

        public async Task<ListBootVolumesResponse> ListBootVolumes(ListBootVolumesRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("bootVolumes", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListBootVolumesResponse { Items = Read<List<BootVolume>>(body), OpcNextPage = nextPage };
        }

    }

}

namespace Oci.CoreService.Requests
{
    public class ListVolumeBackupsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetVolumeRequest
    {
        public string VolumeId { get; set; }
    }

    public class GetVolumeBackupPolicyAssetAssignmentRequest
    {
        public string AssetId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetVolumeBackupPolicyRequest
    {
        public string PolicyId { get; set; }
    }

    public class ListVolumesRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class ListVolumeGroupBackupsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetVolumeGroupRequest
    {
        public string VolumeGroupId { get; set; }
    }

    public class ListVolumeGroupsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class ListBootVolumeBackupsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetBootVolumeRequest
    {
        public string BootVolumeId { get; set; }
    }

    public class ListBootVolumesRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

}

namespace Oci.CoreService.Responses
{
    using System.Collections.Generic;
    using Oci.CoreService.Models;

    public class ListVolumeBackupsResponse
    {
        public List<VolumeBackup> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetVolumeResponse
    {
        public Volume Volume { get; set; }
    }

    public class GetVolumeBackupPolicyAssetAssignmentResponse
    {
        public List<VolumeBackupPolicyAssignment> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetVolumeBackupPolicyResponse
    {
        public VolumeBackupPolicy VolumeBackupPolicy { get; set; }
    }

    public class ListVolumesResponse
    {
        public List<Volume> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class ListVolumeGroupBackupsResponse
    {
        public List<VolumeGroupBackup> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetVolumeGroupResponse
    {
        public VolumeGroup VolumeGroup { get; set; }
    }

    public class ListVolumeGroupsResponse
    {
        public List<VolumeGroup> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class ListBootVolumeBackupsResponse
    {
        public List<BootVolumeBackup> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetBootVolumeResponse
    {
        public BootVolume BootVolume { get; set; }
    }

    public class ListBootVolumesResponse
    {
        public List<BootVolume> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

}
