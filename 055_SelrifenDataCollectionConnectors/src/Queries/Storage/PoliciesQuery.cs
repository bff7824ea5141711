/*
 * A query typed to return a list of PolicyResponse; it adds nothing to GetQueryBase's attempt,
 * target and Auth fields.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class PoliciesQuery : GetQueryBase<List<PolicyResponse>>
    {
    }
}
