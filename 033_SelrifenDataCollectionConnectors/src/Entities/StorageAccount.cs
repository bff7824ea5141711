/*
 * Storage account record plus a separate blob service properties type. Id, Location and Name are
 * required; the encryption flags default to false and the strings to empty.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;

public class StorageAccount
{
	public required string Id { get; init; }
	public required string Location { get; init; }
	public required string Name { get; init; }
	public string ResourceGroupName { get; set; } = string.Empty;
	public DateTime CreationTime { get; init; }
	public bool EncryptionEnabled { get; set; } = false;
	public string EncryptionKeySource { get; set; } = string.Empty;
	public bool BlobEncryptionEnabled { get; set; } = false;
	public bool FileEncryptionEnabled { get; set; } = false;
	/// <summary>
	/// Nullable, so null marks an unset value apart from false.
	/// </summary>
	public bool? BlobVersioningEnabled { get; set; }
	public bool? VersionLevelImmutabilitySupportEnabled { get; set; }
}

public sealed class BlobServiceProperties
{
	public bool? IsVersioningEnabled { get; set; }
}
