/*
 * Declares the members shared by all three tree levels. These are an id, a name with a settable
 * display name, and hints. Per day index there are byte, file and error data that can be added or
 * accumulated, backup job counts, backup id lists and a server status. Error checks cover any
 * errors and consecutive error days against a minimum count.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrSfTreeItem : IUnknown
{
void AccumulateBackupDetails(int nDayIndex, double nByteCount, int nErrorSet, int nFileCount);
void AddBackupDetails(int nDayIndex, double nByteCount, int nErrorSet, int nFileCount);
int CountBackupJobs(int nDayIndex);
double GetByteCount(int nDayIndex);
int GetErrorSet(int nDayIndex);
int GetFileCount(int nDayIndex);
string GetHint();
string GetHint(int nDayIndex, TBrBackupStatus backupStatus);
int GetId();
string GetName();
string GetBackupIdList(int nDayIndex, bool bUsePeriod = false);
TBrBackupStatus GetServerStatus(int nDayIndex);
string GetSingleBackupId(int nDayIndex);
bool GetTargetNameReplaced();
bool HasConsecutiveErrorDays(int minFailedAttempts);
bool HasSomeErrors();
void SetDisplayName(string strName);
void SetHint(string strHint);
void SetId(int nItemId);
void SetServerStatus(int nDayIndex, TBrBackupStatus backupStatus);
void SetTargetNameReplaced(bool bReplaced);
}
}
