// Stand-in for Google.Apis.CloudResourceManager.v1: projects.list.
using System.Collections.Generic;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;

namespace Google.Apis.CloudResourceManager.v1
{
    public class CloudResourceManagerService : StandInService
    {
        public CloudResourceManagerService(Initializer initializer) : base(initializer, "cloudresourcemanager", "")
        {
            Projects = new ProjectsResource(this);
        }

        public virtual ProjectsResource Projects { get; }
    }

    public class ProjectsResource
    {
        private readonly IClientService _service;
        public ProjectsResource(IClientService service) { _service = service; }

        public virtual ListRequest List() => new ListRequest(_service);

        public class ListRequest : StandInRequest<Data.ListProjectsResponse>
        {
            public ListRequest(IClientService service) : base(service, "list", "v1/projects") { }

            [RequestParameter("pageToken", RequestParameterType.Query)]
            public virtual string PageToken { get; set; }
        }
    }
}

namespace Google.Apis.CloudResourceManager.v1.Data
{
    public class ListProjectsResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string NextPageToken { get; set; }
        public virtual IList<Project> Projects { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Project : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string ProjectId { get; set; }
        public virtual string Name { get; set; }
        public virtual long? ProjectNumber { get; set; }
        public virtual string LifecycleState { get; set; }
        public virtual string ETag { get; set; }
    }
}
