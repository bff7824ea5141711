/*
 * Leaf tree node that records backup ids and a status per day index and takes a level 2 parent.
 */
namespace AlvaNix.BrData
{
public interface IBrSfLevel3Item : IBrSfTreeItem
{
void AddBackupJob(int nDayIndex, long nBackupId);
TBrBackupStatus GetBackupStatus(int nDayIndex);

void SetBackupStatus(int nDayIndex, long nBackupId, ref TBrBackupStatus backupStatus, bool bConsiderBest);

void SetParentItem(TBrSfLevel2Item level2Item);
}
}
