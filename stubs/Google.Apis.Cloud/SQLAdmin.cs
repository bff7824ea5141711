// Stand-in for Google.Apis.SQLAdmin.v1: instances.list, backupRuns.list.
using System.Collections.Generic;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;

namespace Google.Apis.SQLAdmin.v1
{
    public class SQLAdminService : StandInService
    {
        public SQLAdminService(Initializer initializer) : base(initializer, "sqladmin", "")
        {
            Instances = new InstancesResource(this);
            BackupRuns = new BackupRunsResource(this);
        }

        public virtual InstancesResource Instances { get; }
        public virtual BackupRunsResource BackupRuns { get; }
    }

    public class InstancesResource
    {
        private readonly IClientService _service;
        public InstancesResource(IClientService service) { _service = service; }

        public virtual ListRequest List(string project) => new ListRequest(_service) { Project = project };

        public class ListRequest : StandInRequest<Data.InstancesListResponse>
        {
            public ListRequest(IClientService service) : base(service, "list", "v1/projects/{project}/instances") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }

    public class BackupRunsResource
    {
        private readonly IClientService _service;
        public BackupRunsResource(IClientService service) { _service = service; }

        public virtual ListRequest List(string project, string instance) => new ListRequest(_service) { Project = project, Instance = instance };

        public class ListRequest : StandInRequest<Data.BackupRunsListResponse>
        {
            public ListRequest(IClientService service) : base(service, "list", "v1/projects/{project}/instances/{instance}/backupRuns") { }
            [RequestParameter("project", RequestParameterType.Path)] public virtual string Project { get; set; }
            [RequestParameter("instance", RequestParameterType.Path)] public virtual string Instance { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }
}

namespace Google.Apis.SQLAdmin.v1.Data
{
    public class InstancesListResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<DatabaseInstance> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class DatabaseInstance : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string Region { get; set; }
        public virtual string InstanceType { get; set; }
        public virtual string DatabaseVersion { get; set; }
        public virtual string ETag { get; set; }
    }

    public class BackupRunsListResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<BackupRun> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class BackupRun : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual long? Id { get; set; }
        public virtual string Kind { get; set; }
        public virtual string Instance { get; set; }
        public virtual string Description { get; set; }
        public virtual string Type { get; set; }
        public virtual object StartTime { get; set; }
        public virtual object EndTime { get; set; }
        public virtual OperationError Error { get; set; }
        public virtual string ETag { get; set; }
    }

    public class OperationError : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Code { get; set; }
        public virtual string Message { get; set; }
        public virtual string ETag { get; set; }
    }
}
