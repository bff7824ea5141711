/*
 * String labels for two kinds of storage unit: a bucket and an account.
 */
namespace Selrifen.DataCollection.Connectors.GenericStorage.Infra
{
    public static class StorageUnitTypes
    {
        public const string S3Bucket = "Bucket";
        public const string AWSAccount = "Account";
    }
}
