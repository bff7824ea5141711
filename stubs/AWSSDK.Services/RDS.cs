// Amazon RDS (AWSSDK.RDS): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.RDS.Model;

namespace Amazon.RDS
{
    public class AmazonRDSConfig : ServiceConfig
    {
    }

    public class AmazonRDSException : AmazonServiceException
    {
        public AmazonRDSException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonRDSClient : ServiceClient
    {
        public AmazonRDSClient() : this(null, new AmazonRDSConfig()) { }
        public AmazonRDSClient(RegionEndpoint region) : this(null, new AmazonRDSConfig { RegionEndpoint = region }) { }
        public AmazonRDSClient(AmazonRDSConfig config) : this(null, config) { }
        public AmazonRDSClient(AWSCredentials credentials) : this(credentials, new AmazonRDSConfig()) { }
        public AmazonRDSClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonRDSConfig { RegionEndpoint = region }) { }
        public AmazonRDSClient(AWSCredentials credentials, AmazonRDSConfig config)
            : base(credentials, config, "AmazonRDSv19", "rds", "RDS")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonRDSException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeDBInstancesResponse> DescribeDBInstancesAsync(DescribeDBInstancesRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBInstancesResponse>("DescribeDBInstances", request, cancellationToken);

        public Task<DescribeDBClustersResponse> DescribeDBClustersAsync(DescribeDBClustersRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBClustersResponse>("DescribeDBClusters", request, cancellationToken);

        public Task<DescribeDBSnapshotsResponse> DescribeDBSnapshotsAsync(DescribeDBSnapshotsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBSnapshotsResponse>("DescribeDBSnapshots", request, cancellationToken);

        public Task<DescribeDBClusterSnapshotsResponse> DescribeDBClusterSnapshotsAsync(DescribeDBClusterSnapshotsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBClusterSnapshotsResponse>("DescribeDBClusterSnapshots", request, cancellationToken);

        public Task<DescribeEventsResponse> DescribeEventsAsync(DescribeEventsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeEventsResponse>("DescribeEvents", request, cancellationToken);

        public Task<ListTagsForResourceResponse> ListTagsForResourceAsync(ListTagsForResourceRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListTagsForResourceResponse>("ListTagsForResource", request, cancellationToken);
    }
}

namespace Amazon.RDS.Model
{
    public class DescribeDBInstancesRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeDBInstancesResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeDBClustersRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeDBClustersResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeDBSnapshotsRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeDBSnapshotsResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeDBClusterSnapshotsRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeDBClusterSnapshotsResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeEventsRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeEventsResponse : AmazonWebServiceResponse
    {
    }

    public class ListTagsForResourceRequest : AmazonWebServiceRequest
    {
    }

    public class ListTagsForResourceResponse : AmazonWebServiceResponse
    {
    }
}
