namespace SelteNor
{
    using System.Diagnostics;
    using LogWithLimit;

    /// <summary>
    /// Create the trace source object for tracing and logging purposes.
    /// </summary>
    public sealed class SelteNorTrace
    {
        /// <summary>
        /// Trace the source attribute creater.
        /// </summary>
        private static TraceSource ts = null;

        /// <summary>
        /// Trace lock creater (read only).
        /// </summary>
        private static readonly object _createLock = new object();

        /// <summary>
        /// Gets the trace source for logging purposes.
        /// </summary>
        public static TraceSource TraceSource
        {
            // Creation is locked so that concurrent first reads build only one trace source and
            // set up the log file limit only once.
            get
            {
                lock (_createLock)
                {
                    if (ts == null)
                    {
                        // The log file limit is set up before the trace source exists; the
                        // instance is not kept.
                        new LogFileWithLimit(@".\SelteNor.exe.config", 1024, 25);
                        ts = new TraceSource("SelteNor", SourceLevels.All);
                    }

                    return ts;
                }
            }
        }
    }
}
