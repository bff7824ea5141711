using System.Diagnostics;
using LogWithLimit;

namespace PrPrune
{
	/// <summary>
	/// Holds one TraceSource for the whole process, created lazily on first use and returned on
	/// every later call.
	/// </summary>
	public sealed class PrPruneTrace
	{
		/// <summary>Lock object guarding creation of the static trace source.</summary>
		private static readonly object _createLock = new object();

		/// <summary>Private field for static instantiation of traceSource.</summary>
		private static TraceSource _ts = null;

		/// <summary>Returns a TraceSource for Logging purposes.</summary>
		public static TraceSource TraceSource
		{
			get
			{
				lock (_createLock)
				{
					// Creation happens under the lock, so concurrent first callers all get the
					// same instance.
					if (_ts == null)
					{                       
                        //set the log file size and number of old log file to keep
                         var list = new LogFileWithLimit(@".\dbprune.exe.config", 1024, 25);
                        //set traces to write out to log file
                         _ts = new TraceSource("PrPrune", SourceLevels.All);
					}

					return _ts;
				}
			}
		}    
	}
}
