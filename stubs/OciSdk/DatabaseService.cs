// OCI.DotNetSDK.Database: the clients, requests and responses of the operations the collector calls (see OciClient.cs).
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oci.Common;
using Oci.Common.Auth;
using Oci.Common.Retry;
using Oci.Common.Stubs;
using Oci.DatabaseService.Models;
using Oci.DatabaseService.Requests;
using Oci.DatabaseService.Responses;

namespace Oci.DatabaseService
{
    public class DatabaseClient : OciClient
    {
        public DatabaseClient(IBasicAuthenticationDetailsProvider authenticationDetailsProvider, ClientConfiguration clientConfiguration = null, string endpoint = null)
            : base(authenticationDetailsProvider, clientConfiguration, "DATABASE", "database", "20160918")
        {
            if (endpoint != null)
                SetEndpoint(endpoint);
        }

        public async Task<ListAutonomousDatabaseBackupsResponse> ListAutonomousDatabaseBackups(ListAutonomousDatabaseBackupsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("autonomousDatabaseBackups", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListAutonomousDatabaseBackupsResponse { Items = Read<List<AutonomousDatabaseBackupSummary>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetAutonomousDatabaseResponse> GetAutonomousDatabase(GetAutonomousDatabaseRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("autonomousDatabases/{0}", request.AutonomousDatabaseId), cancellationToken);
            return new GetAutonomousDatabaseResponse { AutonomousDatabase = Read<AutonomousDatabase>(body) };
        }

        public async Task<ListAutonomousDatabasesResponse> ListAutonomousDatabases(ListAutonomousDatabasesRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("autonomousDatabases", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListAutonomousDatabasesResponse { Items = Read<List<AutonomousDatabaseSummary>>(body), OpcNextPage = nextPage };
        }

    }

}

namespace Oci.DatabaseService.Requests
{
    public class ListAutonomousDatabaseBackupsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetAutonomousDatabaseRequest
    {
        public string AutonomousDatabaseId { get; set; }
    }

    public class ListAutonomousDatabasesRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

}

namespace Oci.DatabaseService.Responses
{
    using System.Collections.Generic;
    using Oci.DatabaseService.Models;

    public class ListAutonomousDatabaseBackupsResponse
    {
        public List<AutonomousDatabaseBackupSummary> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetAutonomousDatabaseResponse
    {
        public AutonomousDatabase AutonomousDatabase { get; set; }
    }

    public class ListAutonomousDatabasesResponse
    {
        public List<AutonomousDatabaseSummary> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

}
