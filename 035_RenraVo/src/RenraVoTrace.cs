using System.Diagnostics;
using System.Linq;

namespace RenraVo
{
    public sealed class RenraVoTrace
    {
        /// <summary>
        /// Created on first use under _createLock so the config-applying constructor below runs
        /// exactly once, before any trace call.
        /// </summary>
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
                        // Creating an instance of LogFileWithLimit will apply the TraceSource configuration in the config file.
                        // The LogFileWithLimit constructor is implicitly called if this TraceSource was configured in the config file BEFORE
                        // the first time Trace.Write() or Trace.TraceEvent() is called.
                        // If Trace.Write() or Trace.TraceEvent() is called before the LogFileWithLimit constructor, no trace lines will ever appear.
                        LogWithLimit.LogFileWithLimit settings = new LogWithLimit.LogFileWithLimit(@".\RenraVo.exe.config", 1024, 25);

                        // SourceLevels.All lets every event through this source; what reaches disk
                        // depends on the listeners set up from the config file.
                        _ts = new TraceSource("RenraVo", SourceLevels.All);
                    }
                    return _ts;
                }
            }
        }
    }
}
