// Stand-in for Google.Apis.Compute.v1: zones.list, instances.list, snapshots.list, disks.get/list, resourcePolicies.get.
using System.Collections.Generic;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;

namespace Google.Apis.Compute.v1
{
    public class ComputeService : StandInService
    {
        public ComputeService(Initializer initializer) : base(initializer, "compute", "compute/v1/")
        {
            Zones = new ZonesResource(this);
            Instances = new InstancesResource(this);
            Snapshots = new SnapshotsResource(this);
            Disks = new DisksResource(this);
            ResourcePolicies = new ResourcePoliciesResource(this);
        }

        public virtual ZonesResource Zones { get; }
        public virtual InstancesResource Instances { get; }
        public virtual SnapshotsResource Snapshots { get; }
        public virtual DisksResource Disks { get; }
        public virtual ResourcePoliciesResource ResourcePolicies { get; }
    }

    public class ZonesResource
    {
        private readonly IClientService _service;
        public ZonesResource(IClientService service) { _service = service; }

        public virtual ListRequest List(string project) => new ListRequest(_service) { Project = project };

        public class ListRequest : StandInRequest<Data.ZoneList>
        {
            public ListRequest(IClientService service) : base(service, "list", "projects/{project}/zones") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }

    public class InstancesResource
    {
        private readonly IClientService _service;
        public InstancesResource(IClientService service) { _service = service; }

        public virtual ListRequest List(string project, string zone) => new ListRequest(_service) { Project = project, Zone = zone };

        public class ListRequest : StandInRequest<Data.InstanceList>
        {
            public ListRequest(IClientService service) : base(service, "list", "projects/{project}/zones/{zone}/instances") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("zone", RequestParameterType.Path)] public virtual string Zone { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }

    public class SnapshotsResource
    {
        private readonly IClientService _service;
        public SnapshotsResource(IClientService service) { _service = service; }

        public virtual ListRequest List(string project) => new ListRequest(_service) { Project = project };

        public class ListRequest : StandInRequest<Data.SnapshotList>
        {
            public ListRequest(IClientService service) : base(service, "list", "projects/{project}/global/snapshots") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }

    public class DisksResource
    {
        private readonly IClientService _service;
        public DisksResource(IClientService service) { _service = service; }

        public virtual GetRequest Get(string project, string zone, string disk) => new GetRequest(_service) { Project = project, Zone = zone, Disk = disk };
        public virtual ListRequest List(string project, string zone) => new ListRequest(_service) { Project = project, Zone = zone };

        public class GetRequest : StandInRequest<Data.Disk>
        {
            public GetRequest(IClientService service) : base(service, "get", "projects/{project}/zones/{zone}/disks/{disk}") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("zone", RequestParameterType.Path)] public virtual string Zone { get; set; }
            [RequestParameter("disk", RequestParameterType.Path)] public virtual string Disk { get; set; }
        }

        public class ListRequest : StandInRequest<Data.DiskList>
        {
            public ListRequest(IClientService service) : base(service, "list", "projects/{project}/zones/{zone}/disks") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("zone", RequestParameterType.Path)] public virtual string Zone { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }

    public class ResourcePoliciesResource
    {
        private readonly IClientService _service;
        public ResourcePoliciesResource(IClientService service) { _service = service; }

        public virtual GetRequest Get(string project, string region, string resourcePolicy) =>
            new GetRequest(_service) { Project = project, Region = region, ResourcePolicy = resourcePolicy };

        public class GetRequest : StandInRequest<Data.ResourcePolicy>
        {
            public GetRequest(IClientService service) : base(service, "get", "projects/{project}/regions/{region}/resourcePolicies/{resourcePolicy}") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("region", RequestParameterType.Path)] public virtual string Region { get; set; }
            [RequestParameter("resourcePolicy", RequestParameterType.Path)] public virtual string ResourcePolicy { get; set; }
        }
    }
}

namespace Google.Apis.Compute.v1.Data
{
    public class ZoneList : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Zone> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Zone : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string ETag { get; set; }
    }

    public class InstanceList : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Instance> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Instance : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual ulong? Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string MachineType { get; set; }
        public virtual string PrivateIpv6GoogleAccess { get; set; }
        public virtual IList<AttachedDisk> Disks { get; set; }
        public virtual IList<NetworkInterface> NetworkInterfaces { get; set; }
        public virtual string ETag { get; set; }
    }

    public class AttachedDisk : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string DeviceName { get; set; }
        public virtual string Source { get; set; }
        public virtual string ETag { get; set; }
    }

    public class NetworkInterface : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string NetworkIP { get; set; }
        public virtual string ETag { get; set; }
    }

    public class SnapshotList : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Snapshot> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Snapshot : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual ulong? Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string CreationTimestamp { get; set; }
        public virtual string Status { get; set; }
        public virtual string SourceDisk { get; set; }
        public virtual long? StorageBytes { get; set; }
        public virtual IList<string> StorageLocations { get; set; }
        public virtual bool? AutoCreated { get; set; }
        public virtual string ETag { get; set; }
    }

    public class DiskList : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Disk> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Disk : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual IList<string> Users { get; set; }
        public virtual string CreationTimestamp { get; set; }
        public virtual long? SizeGb { get; set; }
        public virtual IList<string> ResourcePolicies { get; set; }
        public virtual string ETag { get; set; }
    }

    public class ResourcePolicy : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual ResourcePolicySnapshotSchedulePolicy SnapshotSchedulePolicy { get; set; }
        public virtual string ETag { get; set; }
    }

    public class ResourcePolicySnapshotSchedulePolicy : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual ResourcePolicySnapshotSchedulePolicyRetentionPolicy RetentionPolicy { get; set; }
        public virtual string ETag { get; set; }
    }

    public class ResourcePolicySnapshotSchedulePolicyRetentionPolicy : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual int? MaxRetentionDays { get; set; }
        public virtual string ETag { get; set; }
    }
}
