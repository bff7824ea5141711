/*
 * Declares a timestamped message with text, an error set, a string error code, and a check that
 * takes show-ignored and show-info flags.
 */
using System;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrSfBackupMessage : IUnknown
{
DateTime GetDateTime();
int GetErrorSet();
string GetMessageText();
string GetProprietaryErrorCode();
bool IsError();
bool IsFilteredError();
bool OkToShow(bool bShowIgnored, bool bShowInfo);
}
}
