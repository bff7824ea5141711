// OCI.DotNetSDK.Mysql: the clients, requests and responses of the operations the collector calls (see OciClient.cs).
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oci.Common;
using Oci.Common.Auth;
using Oci.Common.Retry;
using Oci.Common.Stubs;
using Oci.MysqlService.Models;
using Oci.MysqlService.Requests;
using Oci.MysqlService.Responses;

namespace Oci.MysqlService
{
    public class DbBackupsClient : OciClient
    {
        public DbBackupsClient(IBasicAuthenticationDetailsProvider authenticationDetailsProvider, ClientConfiguration clientConfiguration = null, string endpoint = null)
            : base(authenticationDetailsProvider, clientConfiguration, "DBBACKUPS", "mysql", "20190415")
        {
            if (endpoint != null)
                SetEndpoint(endpoint);
        }

        public async Task<ListBackupsResponse> ListBackups(ListBackupsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("backups", cancellationToken, ("compartmentId", request.CompartmentId), ("lifecycleState", request.LifecycleState), ("page", request.Page), ("limit", request.Limit));
            return new ListBackupsResponse { Items = Read<List<BackupSummary>>(body), OpcNextPage = nextPage };
        }

    }

    public class DbSystemClient : OciClient
    {
        public DbSystemClient(IBasicAuthenticationDetailsProvider authenticationDetailsProvider, ClientConfiguration clientConfiguration = null, string endpoint = null)
            : base(authenticationDetailsProvider, clientConfiguration, "DBSYSTEM", "mysql", "20190415")
        {
            if (endpoint != null)
                SetEndpoint(endpoint);
        }

        public async Task<ListDbSystemsResponse> ListDbSystems(ListDbSystemsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("dbSystems", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListDbSystemsResponse { Items = Read<List<DbSystemSummary>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetDbSystemResponse> GetDbSystem(GetDbSystemRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("dbSystems/{0}", request.DbSystemId), cancellationToken);
            return new GetDbSystemResponse { DbSystem = Read<DbSystem>(body) };
        }

    }

    public class WorkRequestsClient : OciClient
    {
        public WorkRequestsClient(IBasicAuthenticationDetailsProvider authenticationDetailsProvider, ClientConfiguration clientConfiguration = null, string endpoint = null)
            : base(authenticationDetailsProvider, clientConfiguration, "WORKREQUESTS", "mysql", "20190415")
        {
            if (endpoint != null)
                SetEndpoint(endpoint);
        }

        public async Task<ListWorkRequestsResponse> ListWorkRequests(ListWorkRequestsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("workRequests", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListWorkRequestsResponse { Items = Read<List<WorkRequestSummary>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetWorkRequestResponse> GetWorkRequest(GetWorkRequestRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("workRequests/{0}", request.WorkRequestId), cancellationToken);
            return new GetWorkRequestResponse { WorkRequest = Read<WorkRequest>(body) };
        }

    }

}

namespace Oci.MysqlService.Requests
{
    public class ListBackupsRequest
    {
        public string CompartmentId { get; set; }
        public Models.Backup.LifecycleStateEnum? LifecycleState { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class ListDbSystemsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetDbSystemRequest
    {
        public string DbSystemId { get; set; }
    }

    public class ListWorkRequestsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetWorkRequestRequest
    {
        public string WorkRequestId { get; set; }
    }

}

namespace Oci.MysqlService.Responses
{
    using System.Collections.Generic;
    using Oci.MysqlService.Models;

    public class ListBackupsResponse
    {
        public List<BackupSummary> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class ListDbSystemsResponse
    {
        public List<DbSystemSummary> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetDbSystemResponse
    {
        public DbSystem DbSystem { get; set; }
    }

    public class ListWorkRequestsResponse
    {
        public List<WorkRequestSummary> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetWorkRequestResponse
    {
        public WorkRequest WorkRequest { get; set; }
    }

}
