/*
 * Declares one backup volume's read-only details: client, server, product, library, target and
 * volume names, dates, level, error set and tape flag.
 */
using System;

namespace AlvaNix.BrData
{
public interface IBrSfVolFinderItem
{
string GetClientName();
int GetErrorSet();
DateTime GetExpireDate();
bool GetIsTargetTape();
DateTime GetJobDateTime();
string GetLevelName();
string GetLibraryName();
string GetProductName();
string GetServerName();
string GetTargetName();
int GetTargetId();
string GetVolumeName();
}
}
