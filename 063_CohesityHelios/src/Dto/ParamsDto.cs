/*
 * A flat set of fields for one run: identifiers, client, target and group names, a start and end
 * time held as long, three separate byte counters, and message, error and policy text.
 */
namespace CohesityHelios.Dto
{
    public class ParamsDto
    {
        public string protectionEnvironmentType { get; set; }
        public string runId { get; set; }
        public string clientName { get; set; }
        public string targetName { get; set; }
        public string runType { get; set; }
        public long startTime { get; set; }
        public long endTime { get; set; }
        public string groupName { get; set; }
        public long bytesProtected { get; set; }
        public long bytesCount { get; set; }
        public long bytesBackedUp { get; set; }
        public string messageCode { get; set; }
        public string errorMessage { get; set; }
        public string policyName { get; set; }
    }
}
