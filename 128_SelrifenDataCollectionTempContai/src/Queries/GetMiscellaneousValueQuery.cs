using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.TempContainer1.Domain.Queries;

/// <summary>
/// Defines a query to retrieve a miscellaneous value by its key.
/// </summary>
public class GetMiscellaneousValueQuery
	: IQuery<string>
{
	/// <summary>
	/// The key to lookup.
	/// </summary>
	public required string Key { get; init; }
}
