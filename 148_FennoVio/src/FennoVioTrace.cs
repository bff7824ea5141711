using LogWithLimit;
using System.Diagnostics;

namespace FennoVio
{
    public sealed class FennoVioTrace
    {
        private static TraceSource _ts = null;
        private static readonly object _createLock = new object();

        public static TraceSource TraceSource
        {
            get
            {
                lock (_createLock)
                {
                    // The lock makes concurrent first callers share one TraceSource, built only
                    // once.
                    if (null == _ts)
                    {
                        // Need to create the LogFileWithLimit so the logging will be picked from our log file
                        var FennoVioLog = new LogFileWithLimit(".\\FennoVio.exe.config", 1024, 25);

                        // Created after the log file object so its listeners write to that file.
                        _ts = new TraceSource("FennoVio", SourceLevels.All);
                    }

                    return (_ts);
                }
            }
        }
    }
}
