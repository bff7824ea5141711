using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.TempContainer1.Domain.Commands;

/// <summary>
/// Defines a command to add a data point to the <see cref="DataCollectionSummary" /> entity.
/// </summary>
public class InsertDataCollectionSummaryCommand
	: ICommand
{
	/// <summary>
	/// The natural key of the data collection summary.
	/// </summary>
	public required string DataCollectionSummaryKey { get; init; }

	/// <summary>
	/// How the data was collected for the account (CloudWatch API vs. SQL queries).
	/// </summary>
	public required string AccessType { get; init; }

	/// <summary>
	/// Custom logic identifier or connection string the collection is being done against.
	/// </summary>
	public required string AccessCredentials { get; init; }

	/// <summary>
	/// The account identifier (i.e. AWS account identifier).
	/// </summary>
	public required string AccountId { get; init; }

	/// <summary>
	/// The account's alias (i.e. AWS account name).
	/// </summary>
	public required string AccountAlias { get; init; }

	/// <summary>
	/// The organization for the account (i.e. AWS region name).
	/// </summary>
	public required string Region { get; init; }

	/// <summary>
	/// The backup product for the environment (i.e. AWS Backup).
	/// </summary>
	public required string BackupProduct { get; init; }

	/// <summary>
	/// How the collection was done (i.e. logs only or logs + resources).
	/// </summary>
	public required string CollectionType { get; init; }

	/// <summary>
	/// The status of how the collection went (i.e. failed, successful).
	/// </summary>
	public required string CollectionStatus { get; init; }

	/// <summary>
	/// The failure message if the collection failed.
	/// </summary>
	public string? FailureMessage { get; init; }
}
