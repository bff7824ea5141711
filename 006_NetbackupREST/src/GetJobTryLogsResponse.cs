/*
 * Shapes two forms of job try-log responses: V8 has one data object whose attributes hold plain
 * log strings. V9 has a list of data objects, each holding message entries.
 */
using System.Collections.Generic;

namespace NetbackupREST
{
	public class JobTryLogDetailsV8
	{
		public List<string> Log { get; set; }
	}

	public class JobTryLogsDataV8
	{
		public JobTryLogDetailsV8 Attributes { get; set; }

		/// <summary>
		/// Returns an instance whose Attributes is null, unlike FileListData.Empty, which fills in
		/// an empty list.
		/// </summary>
		internal static JobTryLogsDataV8 Empty()
		{
			return new JobTryLogsDataV8();
		}
	}

	public class GetJobTryLogsResponseV8
	{
		public JobTryLogsDataV8 Data { get; set; }
	}

	public class TryLogEntryV9
	{
		public string Message { get; set; }
	}

	public class JobTryLogDetailsV9
	{
		public List<TryLogEntryV9> TryLogEntries { get; set; }
	}

	public class JobTryLogsDataV9
	{
		public JobTryLogDetailsV9 Attributes { get; set; }
	}

	public class GetJobTryLogsResponseV9
	{
		public List<JobTryLogsDataV9> Data { get; set; }
	}
}
