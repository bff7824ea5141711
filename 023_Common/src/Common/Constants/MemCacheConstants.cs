/*
 * Cache timing values in seconds: 360 is 6 minutes and 3600 is 1 hour.
 */
namespace Common.Constants
{
    public class MemCacheConstants
    {
        public const int MAINTENANCE_INTERVAL = 360; //Seconds
        public const int MAX_TO_LIVE = 3600; // Seconds
    }
}
