// Stand-in for Google.Apis.Dataflow.v1b3: projects.jobs.aggregated, projects.locations.jobs.get/getMetrics.
using System.Collections.Generic;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;

namespace Google.Apis.Dataflow.v1b3
{
    public class DataflowService : StandInService
    {
        public DataflowService(Initializer initializer) : base(initializer, "dataflow", "")
        {
            Projects = new ProjectsResource(this);
        }

        public virtual ProjectsResource Projects { get; }
    }

    public class ProjectsResource
    {
        public ProjectsResource(IClientService service)
        {
            Jobs = new JobsResource(service);
            Locations = new LocationsResource(service);
        }

        public virtual JobsResource Jobs { get; }
        public virtual LocationsResource Locations { get; }

        public class JobsResource
        {
            private readonly IClientService _service;
            public JobsResource(IClientService service) { _service = service; }

            public virtual AggregatedRequest Aggregated(string projectId) => new AggregatedRequest(_service) { ProjectId = projectId };

            public class AggregatedRequest : StandInRequest<Data.ListJobsResponse>
            {
                public AggregatedRequest(IClientService service) : base(service, "aggregated", "v1b3/projects/{projectId}/jobs:aggregated") { }
                [RequestParameter("projectId", RequestParameterType.Path)] public virtual string ProjectId { get; set; }
                [RequestParameter("filter", RequestParameterType.Query)] public virtual FilterEnum? Filter { get; set; }
                [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }

                public enum FilterEnum
                {
                    [StringValue("UNKNOWN")] UNKNOWN = 0,
                    [StringValue("ALL")] ALL = 1,
                    [StringValue("TERMINATED")] TERMINATED = 2,
                    [StringValue("ACTIVE")] ACTIVE = 3,
                }
            }
        }

        public class LocationsResource
        {
            public LocationsResource(IClientService service) { Jobs = new JobsResource(service); }

            public virtual JobsResource Jobs { get; }

            public class JobsResource
            {
                private readonly IClientService _service;
                public JobsResource(IClientService service) { _service = service; }

                public virtual GetRequest Get(string projectId, string location, string jobId) =>
                    new GetRequest(_service) { ProjectId = projectId, Location = location, JobId = jobId };

                public virtual GetMetricsRequest GetMetrics(string projectId, string location, string jobId) =>
                    new GetMetricsRequest(_service) { ProjectId = projectId, Location = location, JobId = jobId };

                public class GetRequest : StandInRequest<Data.Job>
                {
                    public GetRequest(IClientService service) : base(service, "get", "v1b3/projects/{projectId}/locations/{location}/jobs/{jobId}") { }
                    [RequestParameter("projectId", RequestParameterType.Path)] public virtual string ProjectId { get; set; }
                    [RequestParameter("location", RequestParameterType.Path)] public virtual string Location { get; set; }
                    [RequestParameter("jobId", RequestParameterType.Path)] public virtual string JobId { get; set; }
                    [RequestParameter("view", RequestParameterType.Query)] public virtual ViewEnum? View { get; set; }

                    public enum ViewEnum
                    {
                        [StringValue("JOB_VIEW_UNKNOWN")] JOBVIEWUNKNOWN = 0,
                        [StringValue("JOB_VIEW_SUMMARY")] JOBVIEWSUMMARY = 1,
                        [StringValue("JOB_VIEW_ALL")] JOBVIEWALL = 2,
                        [StringValue("JOB_VIEW_DESCRIPTION")] JOBVIEWDESCRIPTION = 3,
                    }
                }

                public class GetMetricsRequest : StandInRequest<Data.JobMetrics>
                {
                    public GetMetricsRequest(IClientService service) : base(service, "getMetrics", "v1b3/projects/{projectId}/locations/{location}/jobs/{jobId}/metrics") { }
                    [RequestParameter("projectId", RequestParameterType.Path)] public virtual string ProjectId { get; set; }
                    [RequestParameter("location", RequestParameterType.Path)] public virtual string Location { get; set; }
                    [RequestParameter("jobId", RequestParameterType.Path)] public virtual string JobId { get; set; }
                }
            }
        }
    }
}

namespace Google.Apis.Dataflow.v1b3.Data
{
    public class ListJobsResponse : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Job> Jobs { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Job : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string ProjectId { get; set; }
        public virtual string Location { get; set; }
        public virtual string CurrentState { get; set; }
        public virtual object CreateTime { get; set; }
        public virtual object CurrentStateTime { get; set; }
        public virtual PipelineDescription PipelineDescription { get; set; }
        public virtual string ETag { get; set; }
    }

    public class PipelineDescription : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<DisplayData> DisplayData { get; set; }
        public virtual string ETag { get; set; }
    }

    public class DisplayData : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Key { get; set; }
        public virtual string StrValue { get; set; }
        public virtual string ETag { get; set; }
    }

    public class JobMetrics : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<MetricUpdate> Metrics { get; set; }
        public virtual string ETag { get; set; }
    }

    public class MetricUpdate : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual MetricStructuredName Name { get; set; }
        public virtual object Scalar { get; set; }
        public virtual string ETag { get; set; }
    }

    public class MetricStructuredName : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string ETag { get; set; }
    }
}
