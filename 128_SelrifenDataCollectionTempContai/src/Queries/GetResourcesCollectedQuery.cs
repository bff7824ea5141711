using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.TempContainer1.Domain.Queries;

/// <summary>
/// Defines a query to retrieve the collection status of any resources that were scheduled for collection.
/// </summary>
public class GetResourcesCollectedQuery
	: IQuery<IEnumerable<ResourcesCollectedData>>
{

}
