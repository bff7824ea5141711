/*
 * Declares a GET query that yields a PoolResponse and adds no members.
 */
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;

public class PoolQuery : GetQueryBase<PoolResponse>
{
}
