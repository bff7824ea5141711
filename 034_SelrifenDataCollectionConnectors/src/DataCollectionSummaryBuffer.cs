namespace Selrifen.DataCollection.Connectors.AWS;

/// <summary>
/// Lightweight container holding the field values of a data collection summary
/// and its resources. CollectionStatus defaults to "Success";
/// AddFailureAndMarkCollectionFailed flips it to "Failure" and captures the message.
/// </summary>
public sealed class DataCollectionSummaryBuffer
{
    /// <summary>
    /// Every string property defaults to empty rather than null.
    /// </summary>
    public string AccessType { get; set; } = string.Empty;

    public string AccessCredentials { get; set; } = string.Empty;

    public string AccountId { get; set; } = string.Empty;

    public string AccountAlias { get; set; } = string.Empty;

    public string Region { get; set; } = string.Empty;

    public string BackupProduct { get; set; } = string.Empty;

    public string CollectionType { get; set; } = string.Empty;

    /// <summary>
    /// "Success" or "Failure". Defaults to "Success".
    /// </summary>
    public string CollectionStatus { get; set; } = "Success";

    /// <summary>
    /// Last failure message recorded by AddFailureAndMarkCollectionFailed.
    /// </summary>
    public string? FailureMessage { get; set; }

    /// <summary>
    /// Entries are kept in insertion order; duplicates of a resource type are allowed.
    /// </summary>
    private readonly List<(string Type, string Status, string? Message)> _resources = new();

    /// <summary>
    /// Null arguments become empty strings, and the status always starts as "Success".
    /// </summary>
    public static DataCollectionSummaryBuffer Create(
        string accessType,
        string accessCredentials,
        string accountId,
        string accountAlias,
        string region,
        string backupProduct,
        string collectionType) => new()
    {
        AccessType        = accessType         ?? string.Empty,
        AccessCredentials = accessCredentials  ?? string.Empty,
        AccountId         = accountId          ?? string.Empty,
        AccountAlias      = accountAlias       ?? string.Empty,
        Region            = region             ?? string.Empty,
        BackupProduct     = backupProduct      ?? string.Empty,
        CollectionType    = collectionType     ?? string.Empty,
        CollectionStatus  = "Success"
    };

    /// <summary>
    /// Record a resource collection that completed cleanly.
    /// </summary>
    public void AddSuccess(string resourceType)
        => _resources.Add((resourceType, "Success", null));

    /// <summary>
    /// Record a resource collection failure without changing CollectionStatus.
    /// </summary>
    public void AddFailure(string resourceType, string failureMessage)
    {
        // CollectionStatus and FailureMessage are left as they are, so the summary can still
        // report success.
        _resources.Add((resourceType, "Failure", failureMessage));
    }

    /// <summary>
    /// Record a resource failure and immediately flip CollectionStatus to "Failure".
    /// </summary>
    public void AddFailureAndMarkCollectionFailed(string resourceType, string failureMessage)
    {
        AddFailure(resourceType, failureMessage);
        CollectionStatus = "Failure";
        // Overwrites any earlier message, so only the latest failure is kept.
        FailureMessage   = failureMessage;
    }

    /// <summary>
    /// Returns the live list, not a copy; later additions are visible to holders of the result.
    /// </summary>
    public IReadOnlyList<(string Type, string Status, string? Message)> GetResources() => _resources;
}
