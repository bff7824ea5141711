using Common;

namespace BLL
{
    /// <summary>
    /// Tracing helpers of the business layer.
    /// </summary>
    public sealed class BllTrace
    {
        /// <summary>
        /// Tracing functionality (basic)
        /// </summary>
        /// <param name="logMessage"></param>
        public static void TraceLog(string logMessage)
        {
            // Every message gets the "BLL: " prefix so business-layer lines stand out in the log.
            Log.Info("BLL: " + logMessage);
        }
        /// <summary>
        /// Tracing functionality (basic)
        /// </summary>
        /// <param name="logMessage"></param>
        public static void TraceError(string logMessage)
        {
            // Same prefix as TraceLog, written at error level.
            Log.Error("BLL: " + logMessage);
        }
    }
}
