/*
 * Shared query shape with init-only URL, tenant and protocol, plus a settable attempt count and
 * auth.
 */
using Cohesity;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;

public interface IGetQueryBase
{
    int Attempt { get; set; }
    string ApiUrl { get; init; }
    string TenantId { get; init; }
    SecurityProtocolEnum SecurityProtocol { get; init; }
    CohesityAuth Auth { get; set; }
}
