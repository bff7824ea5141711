/*
 * Holds two small data carriers: an access result that starts successful with zero error and
 * warning counts, and a set of path prefix, policy file and schedule file paths.
 */
using Newtonsoft.Json;

using Selrifen.ManagedAPI;

namespace DataProtector
{
    internal class PathAccessStatus
    {
        public bool Status { get; set; }
        public uint NumberOfErrors { get; set; }
        public uint NumberOfWarnings { get; set; }
        public PathAccessStatus() {
            Status = true;
            NumberOfErrors = NumberOfWarnings = 0;
        }
    }
    internal class PolicyFileSet
    {
        public string PathPrefix { get; set; }
        public string PolicyFilePath { get; set; }
        public string ScheduleFilePath { get; set; }
    }
}
