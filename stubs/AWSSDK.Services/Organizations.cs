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
    public class AccountStatus : ConstantClass
    {
        public static readonly AccountStatus ACTIVE = new AccountStatus("ACTIVE");
        public static readonly AccountStatus PENDING_CLOSURE = new AccountStatus("PENDING_CLOSURE");
        public static readonly AccountStatus SUSPENDED = new AccountStatus("SUSPENDED");

        public AccountStatus(string value) : base(value)
        {
        }

        public static implicit operator AccountStatus(string value) => value == null ? null : new AccountStatus(value);
    }

    public class AccountJoinedMethod : ConstantClass
    {
        public static readonly AccountJoinedMethod CREATED = new AccountJoinedMethod("CREATED");
        public static readonly AccountJoinedMethod INVITED = new AccountJoinedMethod("INVITED");

        public AccountJoinedMethod(string value) : base(value)
        {
        }

        public static implicit operator AccountJoinedMethod(string value) => value == null ? null : new AccountJoinedMethod(value);
    }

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

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode)
        {
            switch (errorCode)
            {
                case "AccessDenied": return new AccessDeniedException(message, ErrorType.Sender, errorCode, null, statusCode);
                case "InvalidInput": return new InvalidInputException(message, ErrorType.Sender, errorCode, null, statusCode);
                case "ParentNotFound": return new ParentNotFoundException(message, ErrorType.Sender, errorCode, null, statusCode);
                case "AWSOrganizationsNotInUse": return new AWSOrganizationsNotInUseException(message, ErrorType.Sender, errorCode, null, statusCode);
                default: return new AmazonOrganizationsException(message, ErrorType.Sender, errorCode, null, statusCode);
            }
        }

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
    public class AccessDeniedException : AmazonOrganizationsException
    {
        public AccessDeniedException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class InvalidInputException : AmazonOrganizationsException
    {
        public InvalidInputException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class ParentNotFoundException : AmazonOrganizationsException
    {
        public ParentNotFoundException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AWSOrganizationsNotInUseException : AmazonOrganizationsException
    {
        public AWSOrganizationsNotInUseException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class ListAccountsRequest : AmazonWebServiceRequest
    {
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class ListAccountsResponse : AmazonWebServiceResponse
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
        public string NextToken { get; set; }
    }

    public class ListRootsRequest : AmazonWebServiceRequest
    {
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class ListRootsResponse : AmazonWebServiceResponse
    {
        public string NextToken { get; set; }
        public List<Root> Roots { get; set; } = new List<Root>();
    }

    public class ListOrganizationalUnitsForParentRequest : AmazonWebServiceRequest
    {
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
        public string ParentId { get; set; }
    }

    public class ListOrganizationalUnitsForParentResponse : AmazonWebServiceResponse
    {
        public string NextToken { get; set; }
        public List<OrganizationalUnit> OrganizationalUnits { get; set; } = new List<OrganizationalUnit>();
    }

    public class ListAccountsForParentRequest : AmazonWebServiceRequest
    {
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
        public string ParentId { get; set; }
    }

    public class ListAccountsForParentResponse : AmazonWebServiceResponse
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
        public string NextToken { get; set; }
    }

    public class Account
    {
        public string Arn { get; set; }
        public string Email { get; set; }
        public string Id { get; set; }
        public AccountJoinedMethod JoinedMethod { get; set; }
        public DateTime JoinedTimestamp { get; set; }
        public string Name { get; set; }
        public AccountStatus Status { get; set; }
    }

    public class Root
    {
        public string Arn { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class OrganizationalUnit
    {
        public string Arn { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
