/*
 * Lazily creates one shared TraceSource under a lock, so concurrent first calls from Main and the
 * worker task build a single instance. Before creating it, the getter constructs a
 * LogFileWithLimit from the config path with 1024 and 25, and does not keep the result.
 */
using System.Linq;
using System.Diagnostics;
using LogWithLimit;


namespace RunAIServices
{
    public sealed class Trace
    {
        private static readonly object _createLock = new object();
        private static volatile TraceSource _ts = null;

        public static TraceSource TraceSource
        {
            get
            {
                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        new LogFileWithLimit(
                            ".\\runaiservices.exe.config",
                            1024,
                            25
                            );
                        _ts = new TraceSource("RunAIServices", SourceLevels.All);
                    }
                }
                return _ts;
            }
        }
    }
}
