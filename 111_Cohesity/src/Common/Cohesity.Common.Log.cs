/*
 * Formats an endpoint, tenant id and message into one line and logs it at info level.
 */
using Selrifen.ManagedAPI;

namespace Cohesity.Common
{
    internal class LogHelper
    {
        public static void AddLog(string endpoint, string tenantId, string message)
        {
            Logger.LogInfo($"{endpoint} - Tenant ID: {tenantId} - {message}");
        }
    }
}
