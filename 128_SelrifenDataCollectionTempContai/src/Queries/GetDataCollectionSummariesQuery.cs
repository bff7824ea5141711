using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.TempContainer1.Domain.Queries;

/// <summary>
/// Defines a query to retrieve all of the <see cref="DataCollectionSummary" /> entities.
/// </summary>
public class GetDataCollectionSummariesQuery
	: IQuery<IEnumerable<DataCollectionSummary>>
{
}
