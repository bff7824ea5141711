/*
 * Display-name constants: the labels used for storage unit attributes, such as counts, encryption,
 * immutability, account, region and creation date, and the names of the two storage unit types.
 */
namespace Selrifen.DataCollection.Connectors.AWS.Infra.Consts;
public static class StorageUnitAttributeConsts
{
    public const string BucketCount = "Bucket Count";
    public const string StorageType = "Storage Type";
    public const string StorageName = "Storage Name";
    public const string Free = "Free";
    public const string Encryption = "Encryption";
    public const string ImmutabilityStatus = "Immutability Status (Lock Enabled)";
    public const string ImmutabilityMode = "Immutability Mode";
    public const string AccountId = "Account Id";
    public const string AccountName = "Account Name/Alias";
    public const string Region = "Region";
    public const string CreationDate = "Creation Date";
}

public static class StorageUnitTypes
{
    public const string S3Bucket = "S3 Bucket";
    public const string AWSAccount = " AWS Account";
}
