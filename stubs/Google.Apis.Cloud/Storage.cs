// Stand-in for Google.Apis.Storage.v1 (served, but its service always calls storage.googleapis.com, as the plugin
// sets no base URI): buckets.list, objects.list.
using System;
using System.Collections.Generic;
using Google.Apis.Services;
using Google.Apis.StandIn;
using Google.Apis.Util;

namespace Google.Apis.Storage.v1
{
    public class StorageService : StandInService
    {
        public StorageService(Initializer initializer) : base(initializer, "storage", "storage/v1/")
        {
            Buckets = new BucketsResource(this);
            Objects = new ObjectsResource(this);
        }

        public virtual BucketsResource Buckets { get; }
        public virtual ObjectsResource Objects { get; }
    }

    public class BucketsResource
    {
        private readonly IClientService _service;
        public BucketsResource(IClientService service) { _service = service; }

        public virtual ListRequest List(string project) => new ListRequest(_service) { Project = project };

        public class ListRequest : StandInRequest<Data.Buckets>
        {
            public ListRequest(IClientService service) : base(service, "list", "b") { }
            [RequestParameter("project", RequestParameterType.Query)] public virtual string Project { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }

    public class ObjectsResource
    {
        private readonly IClientService _service;
        public ObjectsResource(IClientService service) { _service = service; }

        public virtual ListRequest List(string bucket) => new ListRequest(_service) { Bucket = bucket };

        public class ListRequest : StandInRequest<Data.Objects>
        {
            public ListRequest(IClientService service) : base(service, "list", "b/{bucket}/o") { }
            [RequestParameter("bucket", RequestParameterType.Path)] public virtual string Bucket { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)] public virtual string PageToken { get; set; }
        }
    }
}

namespace Google.Apis.Storage.v1.Data
{
    public class Buckets : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Bucket> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Bucket : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual string Location { get; set; }
        public virtual DateTime? TimeCreated { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Objects : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual IList<Object> Items { get; set; }
        public virtual string NextPageToken { get; set; }
        public virtual string ETag { get; set; }
    }

    public class Object : Google.Apis.Requests.IDirectResponseSchema
    {
        public virtual string Name { get; set; }
        public virtual ulong? Size { get; set; }
        public virtual string ETag { get; set; }
    }
}
