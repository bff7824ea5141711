using LogWithLimit;
using System.Diagnostics;

namespace VmClientMapping
{
    /// <summary>
    /// Holds our code and helper functions for configuring tracing.
    /// </summary>
    public sealed class VmClientMappingTrace
    {
        private static TraceSource _ts = null;               // _ts will lazy instatiated to pickup the .config file values
        private static readonly object _createLock = new object();   // A lock to support lazy creation of the logging object

        /// <summary>
        /// A lazy loaded static reference to a traces source
        /// </summary>
        public static TraceSource TraceSource
        {
            // Every caller goes through this lock, so the first caller builds the source once;
            // later callers only take the lock and read it back.
            get
            {
                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        //  Make sure our Log With Limit class is initialized
                        var _lfwl = new LogFileWithLimit(@".\VmClientMapping.exe.config", 1024, 25);

                        // Built after the LogFileWithLimit call so the source is created with that
                        // setup already done, and so it picks up the .config values on first use.
                        _ts = new TraceSource("VmClientMapping", SourceLevels.All);
                    }
                    return _ts;
                }
            }
        }
    }
}
