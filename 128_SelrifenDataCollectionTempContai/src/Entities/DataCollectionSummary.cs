namespace Selrifen.DataCollection.TempContainer1.Domain.Entities;

/// <summary>
/// Stores a single data point for an extended attribute (database object).
/// </summary>
public class DataCollectionSummary
{
	/// <summary>
	/// The natural key of the data collection summary.
	/// </summary>
	public required string SummaryKey { get; init; }

	/// <summary>
	/// The natural identifier of the collection request.
	/// </summary>
	public string? RequestId { get; init; }

	/// <summary>
	/// The date/time the row was inserted into the database.
	/// </summary>
	public DateTime? InsertionTime { get; init; }

	/// <summary>
	/// How the data was collected for the account (CloudWatch API vs. SQL queries).
	/// </summary>
	public string? AccessType { get; init; }

	/// <summary>
	/// Custom logic identifier or connection string the collection is being done against.
	/// </summary>
	public string? AccessCredentials { get; init; }

	/// <summary>
	/// The account identifier (i.e. AWS account identifier).
	/// </summary>
	public string? AccountId { get; init; }

	/// <summary>
	/// The account's alias (i.e. AWS account name).
	/// </summary>
	public string? AccountAlias { get; init; }

	/// <summary>
	/// The organization for the account (i.e. AWS region name).
	/// </summary>
	public string? Region { get; init; }

	/// <summary>
	/// The backup product for the environment (i.e. AWS Backup).
	/// </summary>
	public string? BackupProduct { get; init; }

	/// <summary>
	/// How the collection was done (i.e. logs only or logs + resources).
	/// </summary>
	public string? CollectionType { get; init; }

	/// <summary>
	/// The status of how the collection went (i.e. failed, successful).
	/// </summary>
	public string? CollectionStatus { get; init; }

	/// <summary>
	/// The failure message if the collection failed.
	/// </summary>
	public string? FailureMessage { get; init; }
}
