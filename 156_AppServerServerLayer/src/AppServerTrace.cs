using Common;

namespace AppServer.ServerLayer
{
    /// <summary>
    /// All logging from the AppServer goes through this.
    /// </summary>
    public sealed class AppServerTrace
    {
        /// <summary>
        /// Traces an informational message
        /// </summary>
        /// <param name="logMessage">the message string</param>
        public static void TraceLog(string logMessage)
        {
            Log.Info($"AppServer: {logMessage}");
        }

        /// <summary>
        /// Traces an error message
        /// </summary>
        public static void ErrorLog(string logMessage)
        {
            Log.Error($"AppServer: {logMessage}");
        }
    }
}
