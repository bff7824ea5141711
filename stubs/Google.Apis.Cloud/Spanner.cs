// Stand-in for Google.Apis.Spanner.v1: projects.instances.list, .databases.list, .backupOperations.list,
// .databaseOperations.list.
using System.Collections.Generic;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;

namespace Google.Apis.Spanner.v1
{
    public class SpannerService : StandInService
    {
        public SpannerService(Initializer initializer) : base(initializer, "spanner", "")
        {
            Projects = new ProjectsResource(this);
        }

        public virtual ProjectsResource Projects { get; }
    }

    public class ProjectsResource
    {
        public ProjectsResource(IClientService service) { Instances = new InstancesResource(service); }

        public virtual InstancesResource Instances { get; }

        public class InstancesResource
        {
            private readonly IClientService _service;

            public InstancesResource(IClientService service)
            {
                _service = service;
                Databases = new DatabasesResource(service);
                BackupOperations = new BackupOperationsResource(service);
                DatabaseOperations = new DatabaseOperationsResource(service);
            }

            public virtual DatabasesResource Databases { get; }
            public virtual BackupOperationsResource BackupOperations { get; }
            public virtual DatabaseOperationsResource DatabaseOperations { get; }

            public virtual ListRequest List(string parent) => new ListRequest(_service) { Parent = parent };

            public class ListRequest : StandInRequest<Data.ListInstancesResponse>
            {
                public ListRequest(IClientService service) : base(service, "list", "v1/{+parent}/instances") { }
                [RequestParameter("parent", RequestParameterType.Path)] public virtual string Parent { get; set; }
                [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
            }

            public class DatabasesResource
            {
                private readonly IClientService _service;
                public DatabasesResource(IClientService service) { _service = service; }

                public virtual ListRequest List(string parent) => new ListRequest(_service) { Parent = parent };

                public class ListRequest : StandInRequest<Data.ListDatabasesResponse>
                {
                    public ListRequest(IClientService service) : base(service, "list", "v1/{+parent}/databases") { }
                    [RequestParameter("parent", RequestParameterType.Path)] public virtual string Parent { get; set; }
                    [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
                }
            }

            public class BackupOperationsResource
            {
                private readonly IClientService _service;
                public BackupOperationsResource(IClientService service) { _service = service; }

                public virtual ListRequest List(string parent) => new ListRequest(_service) { Parent = parent };

                public class ListRequest : StandInRequest<Data.ListBackupOperationsResponse>
                {
                    public ListRequest(IClientService service) : base(service, "list", "v1/{+parent}/backupOperations") { }
                    [RequestParameter("parent", RequestParameterType.Path)] public virtual string Parent { get; set; }
                    [RequestParameter("filter", RequestParameterType.Query)] public virtual string Filter { get; set; }
                    [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
                }
            }

            public class DatabaseOperationsResource
            {
                private readonly IClientService _service;
                public DatabaseOperationsResource(IClientService service) { _service = service; }

                public virtual ListRequest List(string parent) => new ListRequest(_service) { Parent = parent };

                public class ListRequest : StandInRequest<Data.ListDatabaseOperationsResponse>
                {
                    public ListRequest(IClientService service) : base(service, "list", "v1/{+parent}/databaseOperations") { }
                    [RequestParameter("parent", RequestParameterType.Path)] public virtual string Parent { get; set; }
                    [RequestParameter("filter", RequestParameterType.Query)] public virtual string Filter { get; set; }
                    [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
                }
            }
        }
    }
}

namespace Google.Apis.Spanner.v1.Data
{
    public class ListInstancesResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Instance> Instances { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Instance : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual string ETag { get; set; }
    }

    public class ListDatabasesResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Database> Databases { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Database : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string DatabaseDialect { get; set; }
        public virtual string ETag { get; set; }
    }

    public class ListBackupOperationsResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Operation> Operations { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class ListDatabaseOperationsResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Operation> Operations { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Operation : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual bool? Done { get; set; }
        public virtual IDictionary<string, object> Metadata { get; set; }
        public virtual IDictionary<string, object> Response { get; set; }
        public virtual Status Error { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Status : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual int? Code { get; set; }
        public virtual string Message { get; set; }
        public virtual string ETag { get; set; }
    }
}
