/*
 * Logging contract covering info and error messages, LogDom variants with an optional exception on
 * errors, and current-time text.
 */
using System;

namespace CohesityHelios.IoC.Common;

public interface IConnectorLogger
{
    string GetNowString();
    void LogInfo(string message);
    void LogError(string message);
    void LogDomInfo(string message);
    void LogDomError(string message, Exception ex = null);
}
