/*
 * Shared constants; TimeoutInSeconds (7200 s, two hours) is TimeoutWatcher's fallback timeout.
 */
namespace Selrifen.DataCollection.Common;

public class ApplicationConstants
{
    public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
    public const string RestSqlProvider = "restsql";
    public const double TimeoutInSeconds = 7200;
}
