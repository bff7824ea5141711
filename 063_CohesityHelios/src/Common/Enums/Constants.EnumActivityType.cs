/*
 * Lists the activity kinds, each mapped by DataConstants.BackupLevelNameMap to a reported backup
 * level.
 */
namespace CohesityHelios.Common.Enums;

public enum EnumActivityType
{
    ArchivalRunRegular,
    ArchivalRunFull,
    ArchivalRunLog,
    BackupRun,
    Restore,
    Unknown
}
