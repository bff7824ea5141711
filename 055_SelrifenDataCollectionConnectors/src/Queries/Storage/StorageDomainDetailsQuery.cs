/*
 * A query typed to return a list of StorageDomainDetailsResponse, adding nothing to the settings
 * GetQueryBase already provides.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;
using Cohesity;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class StorageDomainDetailsQuery : GetQueryBase<List<StorageDomainDetailsResponse>>
    {
    }
}
