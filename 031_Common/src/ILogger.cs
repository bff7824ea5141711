using System;

namespace Common
{
    /// <summary>
    ///     <para>Logging with timing of operations for performance logging (implemented by Logger).</para>
    /// </summary>
    public interface ILogger
    {
        void Fatal(string message);
        void Fatal(string message, Exception ex);
        void Fatal(Exception ex, string message = "");
        void Error(string message);
        void Error(string message, Exception ex);
        void Error(Exception ex, string message = "");
        void Warn(string message);
        void Warn(string message, Exception ex);
        void Warn(Exception ex, string message = "");
        void Info(string message);
        void Info(string message, Exception ex);
        void Info(Exception ex, string message = "");
        void Debug(string logMessage);
        T TimeFunction<T>(string operationName, Func<T> operation);
        void TimeAction(string operationName, Action operation);
        IPerfMon StartTimer(string operationName);
    }
}
