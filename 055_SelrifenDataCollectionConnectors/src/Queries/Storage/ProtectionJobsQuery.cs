/*
 * A query typed to return a list of ProtectionJob, adding no members of its own.
 */
using Selrifen.DataCollection.Core.Domain;
using Cohesity;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class ProtectionJobsQuery : GetQueryBase<List<ProtectionJob>>
    {
    }
}
