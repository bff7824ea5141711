/*
 * Data collection kinds; members take implicit values 0 through 6 in order.
 */
namespace Selrifen.DataCollection.Common.Enums;

public enum DataCollectionType
{
    BackupJob,
    InProgessJob,
    Storage,
    Policies,
    DisasterRecovery,
    LegacyStorageFramework,
    MediaActivity
}
