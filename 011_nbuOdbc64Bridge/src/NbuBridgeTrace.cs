/*
 * Keeps one shared TraceSource named nbuOdbc64Bridge, created lazily under a lock; a
 * LogFileWithLimit is constructed with the config path once, just before it.
 */
using System.Diagnostics;

using LogWithLimit;

namespace nbuOdbc64Bridge
{
    public sealed class NbuBridgeTrace
    {
        private static readonly object _createLock = new object();

        private static TraceSource _ts = null;

        public static TraceSource TraceSource
        {
            get
            {
                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        // The LogFileWithLimit object is not kept; only its constructor runs.
                        new LogFileWithLimit(".\\nbuOdbc64Bridge.exe.config", 1024, 25);
                        _ts = new TraceSource("nbuOdbc64Bridge", SourceLevels.All);
                    }

                    return _ts;
                }
            }
        }
    }
}
