/*
 * Lazily builds one shared TraceSource named "Rules" under a lock, constructing a LogFileWithLimit
 * for the config file just before it.
 */
using System.Diagnostics;
using LogWithLimit;

namespace Rules
{
    public sealed class RulesTrace
    {
        private static TraceSource _ts = null;
        private static readonly object _createLock = new object();

        public static TraceSource TraceSource
        {
            get
            {
                lock (_createLock)
                {
                    // The check happens inside the lock, so concurrent first calls create only one
                    // instance.
                    if (_ts == null)
                    {
                        new LogFileWithLimit(@".\rules.exe.config", 1024, 25);
                        _ts = new TraceSource("Rules", SourceLevels.All);
                    }

                    return _ts;
                }
            }

        }
    }
}
