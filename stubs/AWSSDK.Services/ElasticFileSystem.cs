// Amazon Elastic File System (AWSSDK.ElasticFileSystem): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.ElasticFileSystem.Model;

namespace Amazon.ElasticFileSystem
{
    public class AmazonElasticFileSystemConfig : ServiceConfig
    {
    }

    public class AmazonElasticFileSystemException : AmazonServiceException
    {
        public AmazonElasticFileSystemException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonElasticFileSystemClient : ServiceClient
    {
        public AmazonElasticFileSystemClient() : this(null, new AmazonElasticFileSystemConfig()) { }
        public AmazonElasticFileSystemClient(RegionEndpoint region) : this(null, new AmazonElasticFileSystemConfig { RegionEndpoint = region }) { }
        public AmazonElasticFileSystemClient(AmazonElasticFileSystemConfig config) : this(null, config) { }
        public AmazonElasticFileSystemClient(AWSCredentials credentials) : this(credentials, new AmazonElasticFileSystemConfig()) { }
        public AmazonElasticFileSystemClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonElasticFileSystemConfig { RegionEndpoint = region }) { }
        public AmazonElasticFileSystemClient(AWSCredentials credentials, AmazonElasticFileSystemConfig config)
            : base(credentials, config, "MagnolioAPIService_v20150201", "elasticfilesystem", "EFS")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonElasticFileSystemException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeFileSystemsResponse> DescribeFileSystemsAsync(DescribeFileSystemsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeFileSystemsResponse>("DescribeFileSystems", request, cancellationToken);
    }
}

namespace Amazon.ElasticFileSystem.Model
{
    public class DescribeFileSystemsRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeFileSystemsResponse : AmazonWebServiceResponse
    {
    }
}
