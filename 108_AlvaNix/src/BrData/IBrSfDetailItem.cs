/*
 * Declares one keyed backup job row: client, server and target names, level, byte and file counts,
 * error count and set, and job and group times with durations in seconds. It also carries an
 * expiry date, a zero-bytes flag and job messages by index.
 */
using System;
using System.Collections.Generic;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrSfDetailItem : IBcKeyedItem
{
int CountJobMessages();
List<string> GetTargetNames();
double GetByteCount();
string GetClientName();
string GetDescription();
int GetErrorCount();
int GetErrorSet();
DateTime GetExpireDate();
int GetFileCount();
DateTime GetGroupDateTime();
int GetGroupDurationSec();
string GetGroupName();
string GetGroupSessionName();
DateTime GetJobDateTime();
int GetJobDurationSec();
IBrSfBackupMessage GetJobMessage(int nMessageIndex);
string GetLevelName();
int GetProprietaryLevelCode();
string GetProprietaryLevelName();
string GetServerDisplayName();
string GetTargetDisplayName();
bool IsError();
bool IsFilteredError();
bool IndicateZeroBytes();
}
}
