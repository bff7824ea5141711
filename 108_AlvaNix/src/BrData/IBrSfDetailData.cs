/*
 * Declares writable detail data: backup items by job index, and server messages counted with or
 * without ignored and info entries. It also holds server names, named and labelled levels, and a
 * partial job list flag. Two int getters expose the always-green error filter and mask.
 */
using System;

namespace AlvaNix.BrData
{
public interface IBrSfDetailData : IBrWritableData
{
void AddServerName(string strServerName);
int CountBackupItems();
int CountJobMessages();
int CountServerMessages(bool bCountIgnored = true, bool bCountInfo = true);
int CountServerNames();
IBrSfDetailItem GetBackupItem(int nJobIndex);
int GetErrorFilterAlwaysGreen();
int GetErrorMaskAlwaysGreen();
DateTime GetFromDate();
string GetGroupBy();
string GetLevelLabel(int nLevel);
string GetLevelName(int nLevel);
int GetServerId();
IBrSfBackupMessage GetServerMessage(int nMessageIndex);
string GetServerNameList();
bool HavePartialJobList();
bool HaveServerMessages();
void SetHavePartialJobList(bool bPartialJobList);
void SetLevelName(int nLevel, string strLabel, string strName);
void SetServerMessages(IBrSfServerMessages serverMessages);
}
}
