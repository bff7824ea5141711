/*
 * A query typed to return a list of NodeResponse, with every setting inherited from GetQueryBase.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class NodesQuery : GetQueryBase<List<NodeResponse>>
    { }
}
