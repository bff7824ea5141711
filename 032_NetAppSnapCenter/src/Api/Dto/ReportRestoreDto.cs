/*
 * Describes one row of a restore report: job id, timing strings, status, error text, plugin and
 * job name, with the restored resource nested as a ReportRestoreResource.
 */
namespace NetAppSnapCenter.Api.Dto
{
    public class ReportRestoreDto
    {
        public int? SmJobId { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Duration { get; set; }
        public string Status { get; set; }
        public ReportRestoreResource Resource { get; set; }
        public string SmJobError { get; set; }
        public string PluginCode { get; set; }
        public string PluginName { get; set; }
        public string JobName { get; set; }
    }
}
