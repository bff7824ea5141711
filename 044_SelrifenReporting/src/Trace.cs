/*
 * Logging wrapper that prefixes every message with "Selrifen.Reporting: " and forwards it to
 * Common.Log at info, warning or error level. The two-argument error overload appends the
 * exception's message and stack trace, separated by commas.
 */
namespace Selrifen.Reporting
{
    public sealed class Trace
    {
        public static void TraceLog(string logMessage)
        {
            Common.Log.Info("Selrifen.Reporting: " + logMessage);
        }

        /// <summary>
        /// ex must not be null, since its Message and StackTrace are read directly.
        /// </summary>
        public static void TraceErrorLog(string logMessage, System.Exception ex)
        {
            Common.Log.Error(string.Concat(new string[]
            {
                "Selrifen.Reporting: ",
                logMessage,
                ", ",
                ex.Message,
                ", ",
                ex.StackTrace
            }));
        }

        public static void TraceErrorLog(string logMessage)
        {
            Common.Log.Error("Selrifen.Reporting: " + logMessage);
        }

        public static void TraceWarnLog(string logMessage)
        {
            Common.Log.Warn("Selrifen.Reporting: " + logMessage);
        }
    }
}
