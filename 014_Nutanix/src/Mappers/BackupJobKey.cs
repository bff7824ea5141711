/*
 * Holds the task id, start time, client, target and group used to tell backup jobs apart.
 */
namespace Nutanix.Mappers
{
    public class BackupJobKey
    {
        public string TaskId { get; set; }
        public long? StartTime { get; set; }
        public string Client { get; set; }
        public string Target { get; set; }
        public string Group { get; set; }
    }
}
