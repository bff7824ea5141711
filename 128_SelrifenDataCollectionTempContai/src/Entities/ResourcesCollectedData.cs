namespace Selrifen.DataCollection.TempContainer1.Domain.Entities;

/// <summary>
/// Stores the metrics for resources that were collected in this collection run.
/// </summary>
public class ResourcesCollectedData
{
	/// <summary>
	/// The natural key of the data collection summary.
	/// </summary>
	public required string SummaryKey { get; init; }

	/// <summary>
	/// The type of resource that was collected (i.e. S3, EBS).
	/// </summary>
	public string? ResourceType { get; init; }

	/// <summary>
	/// The number of resources that were collected.
	/// </summary>
	public long? ResourcesCollected { get; init; }

	/// <summary>
	/// The status of how the collection went (i.e. failed, successful).
	/// </summary>
	public string? CollectionStatus { get; init; }

	/// <summary>
	/// The failure message if the collection failed.
	/// </summary>
	public string? FailureMessage { get; init; }
}
