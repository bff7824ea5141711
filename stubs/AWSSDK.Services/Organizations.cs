// AWS Organizations (AWSSDK.Organizations): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.Organizations.Model;

namespace Amazon.Organizations
{
    public class AmazonOrganizationsConfig : ServiceConfig
    {
    }

    public class AmazonOrganizationsException : AmazonServiceException
    {
        public AmazonOrganizationsException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonOrganizationsClient : ServiceClient
    {
        public AmazonOrganizationsClient() : this(null, new AmazonOrganizationsConfig()) { }
        public AmazonOrganizationsClient(RegionEndpoint region) : this(null, new AmazonOrganizationsConfig { RegionEndpoint = region }) { }
        public AmazonOrganizationsClient(AmazonOrganizationsConfig config) : this(null, config) { }
        public AmazonOrganizationsClient(AWSCredentials credentials) : this(credentials, new AmazonOrganizationsConfig()) { }
        public AmazonOrganizationsClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonOrganizationsConfig { RegionEndpoint = region }) { }
        public AmazonOrganizationsClient(AWSCredentials credentials, AmazonOrganizationsConfig config)
            : base(credentials, config, "AWSOrganizationsV20161128", "organizations", "Organizations")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonOrganizationsException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<ListAccountsResponse> ListAccountsAsync(ListAccountsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListAccountsResponse>("ListAccounts", request, cancellationToken);

        public Task<ListRootsResponse> ListRootsAsync(ListRootsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListRootsResponse>("ListRoots", request, cancellationToken);

        public Task<ListOrganizationalUnitsForParentResponse> ListOrganizationalUnitsForParentAsync(ListOrganizationalUnitsForParentRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListOrganizationalUnitsForParentResponse>("ListOrganizationalUnitsForParent", request, cancellationToken);

        public Task<ListAccountsForParentResponse> ListAccountsForParentAsync(ListAccountsForParentRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListAccountsForParentResponse>("ListAccountsForParent", request, cancellationToken);
    }
}

namespace Amazon.Organizations.Model
{
    public class ListAccountsRequest : AmazonWebServiceRequest
    {
    }

    public class ListAccountsResponse : AmazonWebServiceResponse
    {
    }

    public class ListRootsRequest : AmazonWebServiceRequest
    {
    }

    public class ListRootsResponse : AmazonWebServiceResponse
    {
    }

    public class ListOrganizationalUnitsForParentRequest : AmazonWebServiceRequest
    {
    }

    public class ListOrganizationalUnitsForParentResponse : AmazonWebServiceResponse
    {
    }

    public class ListAccountsForParentRequest : AmazonWebServiceRequest
    {
    }

    public class ListAccountsForParentResponse : AmazonWebServiceResponse
    {
    }
}
