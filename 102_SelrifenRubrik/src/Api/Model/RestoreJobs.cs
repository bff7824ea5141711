/*
 * Models restore tasks: each RestoreTask carries its status, an optional error with code and
 * message, a time span and the objects it restores.
 */
using System;
using System.Collections.Generic;

namespace Selrifen.Rubrik.Api.Model
{
	public class RestoreTaskError
	{
		public string ErrorCode { get; set; }
		public string Message { get; set; }
	}

    public class JobUidInfo
    {
        public long Id { get; set; }
    }

    /// <summary>
    /// Each restored object is located by job run id, source id and the job's uid.
    /// </summary>
    public class RestoreObject
	{
		public long JobRunId { get; set; }
		public long ProtectionSourceId { get; set; }
        public JobUidInfo JobUid { get; set; }
	}

	public class RestoreTask
	{
		public long Id { get; set; }
		public string Type { get; set; }
		public string Status { get; set; }
		public RestoreTaskError Error { get; set; }
		public long StartTimeUsecs { get; set; }
		public long EndTimeUsecs { get; set; }
		public string Name { get; set; }
		public List<RestoreObject> Objects { get; set; }
	}
}
