// AWS Identity and Access Management (AWSSDK.IdentityManagement): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.IdentityManagement.Model;

namespace Amazon.IdentityManagement
{
    public class AmazonIdentityManagementServiceConfig : ServiceConfig
    {
    }

    public class AmazonIdentityManagementServiceException : AmazonServiceException
    {
        public AmazonIdentityManagementServiceException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public interface IAmazonIdentityManagementService : IDisposable
    {
        Task<GetPolicyResponse> GetPolicyAsync(GetPolicyRequest request, CancellationToken cancellationToken = default);
        Task<GetPolicyVersionResponse> GetPolicyVersionAsync(GetPolicyVersionRequest request, CancellationToken cancellationToken = default);
        Task<ListAccountAliasesResponse> ListAccountAliasesAsync(ListAccountAliasesRequest request, CancellationToken cancellationToken = default);
        Task<ListAccountAliasesResponse> ListAccountAliasesAsync(CancellationToken cancellationToken = default);
    }

    public class AmazonIdentityManagementServiceClient : ServiceClient, IAmazonIdentityManagementService
    {
        public AmazonIdentityManagementServiceClient() : this(null, new AmazonIdentityManagementServiceConfig()) { }
        public AmazonIdentityManagementServiceClient(RegionEndpoint region) : this(null, new AmazonIdentityManagementServiceConfig { RegionEndpoint = region }) { }
        public AmazonIdentityManagementServiceClient(AmazonIdentityManagementServiceConfig config) : this(null, config) { }
        public AmazonIdentityManagementServiceClient(AWSCredentials credentials) : this(credentials, new AmazonIdentityManagementServiceConfig()) { }
        public AmazonIdentityManagementServiceClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonIdentityManagementServiceConfig { RegionEndpoint = region }) { }
        public AmazonIdentityManagementServiceClient(AWSCredentials credentials, AmazonIdentityManagementServiceConfig config)
            : base(credentials, config, "AWSIdentityManagementV20100508", "iam", "IAM")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonIdentityManagementServiceException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<GetPolicyResponse> GetPolicyAsync(GetPolicyRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetPolicyResponse>("GetPolicy", request, cancellationToken);

        public Task<GetPolicyVersionResponse> GetPolicyVersionAsync(GetPolicyVersionRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetPolicyVersionResponse>("GetPolicyVersion", request, cancellationToken);

        public Task<ListAccountAliasesResponse> ListAccountAliasesAsync(ListAccountAliasesRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListAccountAliasesResponse>("ListAccountAliases", request, cancellationToken);

        public Task<ListAccountAliasesResponse> ListAccountAliasesAsync(CancellationToken cancellationToken = default) =>
            InvokeAsync<ListAccountAliasesResponse>("ListAccountAliases", new ListAccountAliasesRequest(), cancellationToken);
    }
}

namespace Amazon.IdentityManagement.Model
{
    public class GetPolicyRequest : AmazonWebServiceRequest
    {
        public string PolicyArn { get; set; }
    }

    public class GetPolicyResponse : AmazonWebServiceResponse
    {
        public ManagedPolicy Policy { get; set; }
    }

    public class GetPolicyVersionRequest : AmazonWebServiceRequest
    {
        public string PolicyArn { get; set; }
        public string VersionId { get; set; }
    }

    public class GetPolicyVersionResponse : AmazonWebServiceResponse
    {
        public PolicyVersion PolicyVersion { get; set; }
    }

    public class ListAccountAliasesRequest : AmazonWebServiceRequest
    {
        public string Marker { get; set; }
        public int MaxItems { get; set; }
    }

    public class ListAccountAliasesResponse : AmazonWebServiceResponse
    {
        public List<string> AccountAliases { get; set; } = new List<string>();
        public bool IsTruncated { get; set; }
        public string Marker { get; set; }
    }

    public class ManagedPolicy
    {
        public string Arn { get; set; }
        public int AttachmentCount { get; set; }
        public DateTime CreateDate { get; set; }
        public string DefaultVersionId { get; set; }
        public string Description { get; set; }
        public bool IsAttachable { get; set; }
        public string Path { get; set; }
        public string PolicyId { get; set; }
        public string PolicyName { get; set; }
        public DateTime UpdateDate { get; set; }
    }

    public class PolicyVersion
    {
        public DateTime CreateDate { get; set; }
        public string Document { get; set; }
        public bool IsDefaultVersion { get; set; }
        public string VersionId { get; set; }
    }
}
