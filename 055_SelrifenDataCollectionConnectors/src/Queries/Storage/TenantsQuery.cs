/*
 * A query typed to return a list of Tenant, with Attempt, the target fields and Auth all
 * inherited.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;
using Cohesity;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class TenantsQuery : GetQueryBase<List<Tenant>>
    {
    }
}
