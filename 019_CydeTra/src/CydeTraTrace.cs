/*
 * Hands out one shared TraceSource named AzureMetering at all levels, creating it lazily under a
 * lock. Just before creating it, the getter sets up a LogFileWithLimit against the app config
 * file.
 */
using LogWithLimit;
using System.Diagnostics;

namespace CydeTra
{
    public sealed class CydeTraTrace
    {
        static TraceSource _ts = null;
        public static TraceSource TraceSource
        {
            get
            {
                // Every get takes the lock, so concurrent first calls create only one source.
                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        string APP_CONFIG_FILENAME = ".\\CydeTra.exe.config";
                        int MaxLogSizeKB = 1024;
                        int NumberOfSizeLimitedLogs = 25;
                        // Constructed only for its side effects, once, with a 1024 KB size and a
                        // count of 25; the instance is not kept.
                        new LogFileWithLimit(APP_CONFIG_FILENAME, MaxLogSizeKB, NumberOfSizeLimitedLogs);
                        _ts = new TraceSource("AzureMetering", SourceLevels.All);
                    }
                    return _ts;
                }
            }
        }

        // This is created after _ts
        private static readonly object _createLock = new object();
    }
}
