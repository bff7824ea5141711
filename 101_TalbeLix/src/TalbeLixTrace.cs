/*
 * Provides one shared TraceSource named "TalbeLix", created on first access under a lock so
 * concurrent callers all receive the same instance; a LogFileWithLimit over the application's
 * config file is constructed just before it.
 */
using System.Diagnostics;
using LogWithLimit;

namespace TalbeLix
{
    public sealed class TalbeLixTrace
    {
        private static TraceSource _ts = null;
        private static readonly object _createLock = new object();

        public static TraceSource TraceSource
        {
            get
            {
                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        LogFileWithLimit LogFileWithLimit = new LogFileWithLimit(".\\TalbeLix.exe.config", 1024, 25);
                        _ts = new TraceSource("TalbeLix", SourceLevels.All);
                    }
                    return _ts;
                }
            }
        }
    }
}
