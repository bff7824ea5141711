/*
 * Provides one process-wide TraceSource named "DataDomainPlink", created on first access with all
 * source levels enabled.
 */
namespace DataDomainPlink
{
    using System.Diagnostics;

    public sealed class DataDomainPlinkTrace
    {
        private static TraceSource _ts = null;
        private static readonly object _createLock = new object();

        public static TraceSource TraceSource
        {
            get
            {
                // The lock covers both the null check and the return, so concurrent first reads
                // share one instance.
                lock (_createLock)
                {
                    if (_ts == null)
                    {
                        _ts = new TraceSource("DataDomainPlink", SourceLevels.All);
                    }
                    return _ts;
                }
            }
        }
    }
}
