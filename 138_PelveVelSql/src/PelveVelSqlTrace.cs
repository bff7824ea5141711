/*
 * Holds one process-wide TraceSource named "PelveVelSql", created lazily at level All on first
 * access under a lock, so every caller shares the same instance and listeners.
 */
using System.Diagnostics;

namespace PelveVelSql {
    public sealed class PelveVelSqlTrace
    {

        private static TraceSource _ts = null;

        // Create a lockobject for our sync block.
        private static readonly object _createLock = new object();

        public static TraceSource TraceSource
        {
            get
            {

                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        _ts = new TraceSource("PelveVelSql", SourceLevels.All);
                    }
                    return _ts;
                }
            }
        }
    }
}
