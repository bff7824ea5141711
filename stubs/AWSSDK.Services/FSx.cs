// Amazon FSx (AWSSDK.FSx): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.FSx.Model;

namespace Amazon.FSx
{
    public class AmazonFSxConfig : ServiceConfig
    {
    }

    public class AmazonFSxException : AmazonServiceException
    {
        public AmazonFSxException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonFSxClient : ServiceClient
    {
        public AmazonFSxClient() : this(null, new AmazonFSxConfig()) { }
        public AmazonFSxClient(RegionEndpoint region) : this(null, new AmazonFSxConfig { RegionEndpoint = region }) { }
        public AmazonFSxClient(AmazonFSxConfig config) : this(null, config) { }
        public AmazonFSxClient(AWSCredentials credentials) : this(credentials, new AmazonFSxConfig()) { }
        public AmazonFSxClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonFSxConfig { RegionEndpoint = region }) { }
        public AmazonFSxClient(AWSCredentials credentials, AmazonFSxConfig config)
            : base(credentials, config, "AWSSimbaAPIService_v20180301", "fsx", "FSx")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonFSxException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeFileSystemsResponse> DescribeFileSystemsAsync(DescribeFileSystemsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeFileSystemsResponse>("DescribeFileSystems", request, cancellationToken);

        public Task<DescribeBackupsResponse> DescribeBackupsAsync(DescribeBackupsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeBackupsResponse>("DescribeBackups", request, cancellationToken);

        public Task<DescribeDataRepositoryTasksResponse> DescribeDataRepositoryTasksAsync(DescribeDataRepositoryTasksRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDataRepositoryTasksResponse>("DescribeDataRepositoryTasks", request, cancellationToken);
    }
}

namespace Amazon.FSx.Model
{
    public class DescribeFileSystemsRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeFileSystemsResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeBackupsRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeBackupsResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeDataRepositoryTasksRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeDataRepositoryTasksResponse : AmazonWebServiceResponse
    {
    }
}
