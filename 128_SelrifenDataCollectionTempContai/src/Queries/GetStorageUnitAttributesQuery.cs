using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.TempContainer1.Domain.Queries;

/// <summary>
/// Defines a query to retrieve all storage attributes
/// </summary>
/// <remarks>
/// By including attributes, this becomes a single datastore to collect and display every resource on.
/// </remarks>
public class GetStorageUnitAttributesQuery
	: IQuery<IEnumerable<StorageUnitAttribute>>
{
}
