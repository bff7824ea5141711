using System;
using System.Diagnostics;
using LogWithLimit;

namespace DraleVan
{
	/// <summary>
	/// Class for TraceSource for application
	/// Allows all messages
	/// SourceLevels determine wich listeners will be used
	/// See the App.Config file for the definition of the listeners
	/// </summary>
	public sealed class DraleVanTrace
	{
		/// <summary>
		/// Returns the trace source for logging
		/// </summary>
		public static TraceSource TraceSource
		{
			get
			{
				lock (_createLock)
				{
					// Creating the source once under the lock gives every caller the same
					// TraceSource instance, so messages keep their order.
					if (_ts == null)
					{
						LogFileWithLimit rv = new LogFileWithLimit(".\\DraleVan.exe.config", 1024, 25);
						// SourceLevels.All passes every message, so the configured listeners
						// decide what is kept.
						_ts = new TraceSource("DraleVan", SourceLevels.All);
					}
					return _ts;
				}
			}
		}

		static TraceSource _ts = null;
		// _createLock is use to lock the access of the _ts variable when
		// using any thread that wants to write a trace message.
		static readonly Object _createLock = new Object();

	}
}
