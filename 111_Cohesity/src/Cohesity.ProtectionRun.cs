/*
 * Links a job's name and id to its backup run and its list of copy runs.
 */
using System.Collections.Generic;

namespace Cohesity
{
    public class ProtectionRun
    {
        public string JobName { get; set; }
        public long JobId { get; set; }
        public BackupRun BackupRun { get; set; }
        public List<CopyRun> CopyRun { get; set; }
    }
}
