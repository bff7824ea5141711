/*
 * Prefixes each message with "Service: " and writes it at info level through Common.Log.
 */
namespace PelroRix
{
    public sealed class ServiceTrace
    {
        public static void TraceLog(string logMessage)
        {
            Common.Log.Info($"Service: { logMessage }");
        }
    }
}
