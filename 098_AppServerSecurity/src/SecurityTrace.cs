/*
 * Logs security messages at info level with a "Security: " prefix.
 */
using Common;

namespace AppServer.Security
{
    public sealed class SecurityTrace
    {
        public static void TraceLog(string logMessage)
        {
            Log.Info("Security: " + logMessage);
        }
    }
}
