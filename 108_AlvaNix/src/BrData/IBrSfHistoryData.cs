/*
 * Declares a three-level tree of backup history items over a run of days addressed by day index.
 * Counts are given per level and per parent item, and each level has its own group-by setting.
 * Server update entries record each server's last success date. Always-green and always-red masks
 * and an orange flag complete the status data.
 */
using System;
using System.Collections.Generic;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrSfHistoryData : IBrWritableData
{
int CountDays();
int CountJobsForLevel1Day(IBrSfLevel1Item level1Item, int nDayIndex);
int CountLevel1();
int CountLevel2(IBrSfLevel1Item level1Item);
int CountLevel3(IBrSfLevel1Item level1Item, IBrSfLevel2Item level2Item);
int CountLevel1Rows();
int CountLevel2RowsByLevel1();
int CountLevel2and3RowsByLevel1();
int CountLevel2and3RowsForLevel1(IBrSfLevel1Item level1Item);
uint GetAlwaysGreenMask();
uint GetAlwaysRedMask();
bool GetIndicateOrangeStatus();
/// <summary>
/// The three overloads go one level deeper each: a level 1 item alone, then with a level 2 item,
/// then with a level 3 item.
/// </summary>
TBrBackupStatus GetBackupStatus(IBrSfLevel1Item level1Item, int nDayIndex);
TBrBackupStatus GetBackupStatus(IBrSfLevel1Item level1Item, IBrSfLevel2Item level2Item, int nDayIndex);
TBrBackupStatus GetBackupStatus(IBrSfLevel1Item level1Item, IBrSfLevel2Item level2Item, IBrSfLevel3Item level3Item, int nDayIndex);
Date GetDate(int nDayIndex);
DateTime GetDateTime(int nDayIndex);
IBcDateRange GetDateRange();
TBrSfGroup GetGroupBy(int nLevel);
string GetGroupByName(int nLevel);
string GetGroupByString(int nLevel);
IEnumerable<IBrSfLevel1Item> GetItems();
int CountServerUpdateEntries();
string GetServerUpdateName(int nItemIndex);
DateTime GetServerUpdateSuccessDate(int nItemIndex);
DateTime GetUpdateSuccessDateForServer(int nServerId);
void DeleteRedundantNodes();
}
}
