// OCI.DotNetSDK.Identity: the clients, requests and responses of the operations the collector calls (see OciClient.cs).
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oci.Common;
using Oci.Common.Auth;
using Oci.Common.Retry;
using Oci.Common.Stubs;
using Oci.IdentityService.Models;
using Oci.IdentityService.Requests;
using Oci.IdentityService.Responses;

namespace Oci.IdentityService
{
    public class IdentityClient : OciClient
    {
        public IdentityClient(IBasicAuthenticationDetailsProvider authenticationDetailsProvider, ClientConfiguration clientConfiguration = null, string endpoint = null)
            : base(authenticationDetailsProvider, clientConfiguration, "IDENTITY", "identity", "20160918")
        {
            if (endpoint != null)
                SetEndpoint(endpoint);
        }

        public async Task<ListCompartmentsResponse> ListCompartments(ListCompartmentsRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, nextPage) = await Get("compartments", cancellationToken, ("compartmentId", request.CompartmentId), ("page", request.Page), ("limit", request.Limit));
            return new ListCompartmentsResponse { Items = Read<List<Compartment>>(body), OpcNextPage = nextPage };
        }

        public async Task<GetCompartmentResponse> GetCompartment(GetCompartmentRequest request, RetryConfiguration retryConfiguration = null, CancellationToken cancellationToken = default)
        {
            var (body, _) = await Get(string.Format("compartments/{0}", request.CompartmentId), cancellationToken);
            return new GetCompartmentResponse { Compartment = Read<Compartment>(body) };
        }

    }

}

namespace Oci.IdentityService.Requests
{
    public class ListCompartmentsRequest
    {
        public string CompartmentId { get; set; }
        public string Page { get; set; }
        public int? Limit { get; set; }
    }

    public class GetCompartmentRequest
    {
        public string CompartmentId { get; set; }
    }

}

namespace Oci.IdentityService.Responses
{
    using System.Collections.Generic;
    using Oci.IdentityService.Models;

    public class ListCompartmentsResponse
    {
        public List<Compartment> Items { get; set; }
        public string OpcNextPage { get; set; }
    }

    public class GetCompartmentResponse
    {
        public Compartment Compartment { get; set; }
    }

}
