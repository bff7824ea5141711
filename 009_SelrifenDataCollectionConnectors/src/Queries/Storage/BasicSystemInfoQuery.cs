/*
 * Declares a GET query whose result type is BasicSystemInfoResponse and adds no members.
 */
using EMCUnity.Dto;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;

public class BasicSystemInfoQuery : GetQueryBase<BasicSystemInfoResponse>
{
}
