// Stand-in for Google.Apis.Container.v1 (projects.locations.clusters.list) and Google.Apis.BackupforGKE.v1
// (projects.locations.backupPlans.backups.list).
using System.Collections.Generic;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;

namespace Google.Apis.Container.v1
{
    public class ContainerService : StandInService
    {
        public ContainerService(Initializer initializer) : base(initializer, "container", "")
        {
            Projects = new ProjectsResource(this);
        }

        public virtual ProjectsResource Projects { get; }
    }

    public class ProjectsResource
    {
        public ProjectsResource(IClientService service) { Locations = new LocationsResource(service); }

        public virtual LocationsResource Locations { get; }

        public class LocationsResource
        {
            public LocationsResource(IClientService service) { Clusters = new ClustersResource(service); }

            public virtual ClustersResource Clusters { get; }

            public class ClustersResource
            {
                private readonly IClientService _service;
                public ClustersResource(IClientService service) { _service = service; }

                public virtual ListRequest List(string parent) => new ListRequest(_service) { Parent = parent };

                public class ListRequest : StandInRequest<Data.ListClustersResponse>
                {
                    public ListRequest(IClientService service) : base(service, "list", "v1/{+parent}/clusters") { }
                    [RequestParameter("parent", RequestParameterType.Path)] public virtual string Parent { get; set; }
                }
            }
        }
    }
}

namespace Google.Apis.Container.v1.Data
{
    public class ListClustersResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Cluster> Clusters { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Cluster : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string CurrentNodeVersion { get; set; }
        public virtual string ETag { get; set; }
    }
}

namespace Google.Apis.BackupforGKE.v1
{
    public class BackupforGKEService : StandInService
    {
        public BackupforGKEService(Initializer initializer) : base(initializer, "gkebackup", "")
        {
            Projects = new ProjectsResource(this);
        }

        public virtual ProjectsResource Projects { get; }
    }

    public class ProjectsResource
    {
        public ProjectsResource(IClientService service) { Locations = new LocationsResource(service); }

        public virtual LocationsResource Locations { get; }

        public class LocationsResource
        {
            public LocationsResource(IClientService service) { BackupPlans = new BackupPlansResource(service); }

            public virtual BackupPlansResource BackupPlans { get; }

            public class BackupPlansResource
            {
                public BackupPlansResource(IClientService service) { Backups = new BackupsResource(service); }

                public virtual BackupsResource Backups { get; }

                public class BackupsResource
                {
                    private readonly IClientService _service;
                    public BackupsResource(IClientService service) { _service = service; }

                    public virtual ListRequest List(string parent) => new ListRequest(_service) { Parent = parent };

                    public class ListRequest : StandInRequest<Data.ListBackupsResponse>
                    {
                        public ListRequest(IClientService service) : base(service, "list", "v1/{+parent}/backups") { }
                        [RequestParameter("parent", RequestParameterType.Path)] public virtual string Parent { get; set; }
                        [RequestParameter("filter", RequestParameterType.Query)] public virtual string Filter { get; set; }
                        [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
                    }
                }
            }
        }
    }
}

namespace Google.Apis.BackupforGKE.v1.Data
{
    public class ListBackupsResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Backup> Backups { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Backup : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string Uid { get; set; }
        public virtual string State { get; set; }
        public virtual bool? Manual { get; set; }
        public virtual long? SizeBytes { get; set; }
        public virtual int? ResourceCount { get; set; }
        public virtual object CreateTime { get; set; }
        public virtual object CompleteTime { get; set; }
        public virtual object RetainExpireTime { get; set; }
        public virtual ClusterMetadata ClusterMetadata { get; set; }
        public virtual string ETag { get; set; }
    }

    public class ClusterMetadata : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Cluster { get; set; }
        public virtual string ETag { get; set; }
    }
}
