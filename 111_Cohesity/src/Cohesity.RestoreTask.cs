/*
 * Data model for restore tasks. Each RestoreTask has an id, type and status text, a typed error,
 * start and end times, and a list of RestoreObject entries. Each entry points back to a protection
 * run and source through JobRunId, ProtectionSourceId and a JobUidInfo, which CopyRun in
 * CopyRun.cs also uses.
 */
using System.Collections.Generic;

namespace Cohesity
{
    public class RestoreTaskError
    {
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }

    public class JobUidInfo
    {
        public long Id { get; set; }
        public long ClusterId { get; set; }
    }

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
