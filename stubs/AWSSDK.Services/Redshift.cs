// Amazon Redshift (AWSSDK.Redshift): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.Redshift.Model;

namespace Amazon.Redshift
{
    public class AmazonRedshiftConfig : ServiceConfig
    {
    }

    public class AmazonRedshiftException : AmazonServiceException
    {
        public AmazonRedshiftException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonRedshiftClient : ServiceClient
    {
        public AmazonRedshiftClient() : this(null, new AmazonRedshiftConfig()) { }
        public AmazonRedshiftClient(RegionEndpoint region) : this(null, new AmazonRedshiftConfig { RegionEndpoint = region }) { }
        public AmazonRedshiftClient(AmazonRedshiftConfig config) : this(null, config) { }
        public AmazonRedshiftClient(AWSCredentials credentials) : this(credentials, new AmazonRedshiftConfig()) { }
        public AmazonRedshiftClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonRedshiftConfig { RegionEndpoint = region }) { }
        public AmazonRedshiftClient(AWSCredentials credentials, AmazonRedshiftConfig config)
            : base(credentials, config, "RedshiftServiceVersion20121201", "redshift", "Redshift")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonRedshiftException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeClustersResponse> DescribeClustersAsync(DescribeClustersRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeClustersResponse>("DescribeClusters", request, cancellationToken);

        public Task<DescribeClusterSnapshotsResponse> DescribeClusterSnapshotsAsync(DescribeClusterSnapshotsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeClusterSnapshotsResponse>("DescribeClusterSnapshots", request, cancellationToken);
    }
}

namespace Amazon.Redshift.Model
{
    public class DescribeClustersRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeClustersResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeClusterSnapshotsRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeClusterSnapshotsResponse : AmazonWebServiceResponse
    {
    }
}
