using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.TempContainer1.Domain.Commands;

/// <summary>
/// Defines a command to insert a metric about a resource that was collected.
/// </summary>
public class InsertResourcesCollectedCommand
	: ICommand
{
	/// <summary>
	/// The natural key of the data collection summary.
	/// </summary>
	public required string DataCollectionSummaryKey { get; init; }

	/// <summary>
	/// The type of resource that was collected (i.e. S3, EBS).
	/// </summary>
	public required string ResourceType { get; init; }

	/// <summary>
	/// The number of resources that were collected.
	/// </summary>
	public required int ResourcesCollected { get; init; }

	/// <summary>
	/// The status of how the collection went (i.e. failed, successful).
	/// </summary>
	public required string CollectionStatus { get; init; }

	/// <summary>
	/// The failure message if the collection failed.
	/// </summary>
	public string? FailureMessage { get; init; }
}
