/*
 * Declares a server's message list with a date, a server id, indexed messages and counts filtered
 * by ignored and info flags.
 */
using System;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrSfServerMessages : IUnknown
{
int CountMessages(bool bCountIgnored, bool bCountInfo);
DateTime GetDateOf();
IBrSfBackupMessage GetMessage(int nMessageIndex);
int GetServerId();
}
}
