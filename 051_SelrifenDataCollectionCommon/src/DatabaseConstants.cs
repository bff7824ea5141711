/*
 * Database constants: activity-log message length 255, placeholder "Unknown", and SQL Server's
 * default port.
 */
namespace Selrifen.DataCollection.Common;

public static class DatabaseConstants
{
    public const int ActivityLog_MessageTextLength = 255;
    public const string UnknownValue = "Unknown";
    public const int SqlServerDefaultPort = 1433;
}
