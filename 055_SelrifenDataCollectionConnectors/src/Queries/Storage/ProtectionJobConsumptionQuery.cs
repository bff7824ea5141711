/*
 * A query typed to return one ProtectionJobConsumptionResponse, declaring no members beyond those
 * GetQueryBase supplies.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;
using Cohesity;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class ProtectionJobConsumptionQuery : GetQueryBase<ProtectionJobConsumptionResponse>
    {
    }
}
