/*
 * Describes one server's data collection operation: the server, its status and last error, timing,
 * schedule group, collection hosts, product type, zone and queue details. Most properties carry a
 * FieldName string and a FieldForDisplay label such as "Last Updated". The id properties and
 * CommandType have no label, and StatusDescription has only a label. Many values are nullable, so
 * an operation that has not run or been queued can leave its times, durations and counts empty.
 */
using System;
using Common;
using Common.Enums;
namespace Entities
{
    public class DatabaseOperation
    {
        [FieldName("server_id")]
        public int ServerId { get; set; }

        [FieldName("serverfqname"), FieldForDisplay("Name")]
        public string ServerFqName { get; set; }

        [FieldName("statuscode"), FieldForDisplay("Status")]
        public EStatusCode Status { get; set; }

        /// <summary>
        /// StatusDescription has a display label but no FieldName, and this class does not derive
        /// it from Status, so whatever fills it must set it directly.
        /// </summary>
        [FieldForDisplay("StatusDescription")]
        public string StatusDescription { get; set; }

        [FieldName("successdatetime"), FieldForDisplay("Last Updated")]
        public DateTime? SuccessDateTime { get; set; }

        [FieldName("errormessagetext"), FieldForDisplay("Last Error")]
        public string ErrorMessageText { get; set; }

        [FieldName("attentionflag"), FieldForDisplay("Flag")]
        public string AttentionFlag { get; set; }

        /// <summary>
        /// The setter is private, so code outside this class cannot assign RequestorName.
        /// </summary>
        [FieldName("requestorname"), FieldForDisplay("Requestor")]
        public string RequestorName { get; private set; }

        [FieldName("priority"), FieldForDisplay("Priority")]
        public byte? Priority { get; set; }

        /// <summary>
        /// Duration is held as an int? while its label reads h:m:s, and this class does no
        /// conversion between the two.
        /// </summary>
        [FieldName("duration"), FieldForDisplay("Duration (h:m:s)")]
        public int? Duration { get; set; }

        [FieldName("consecutivefailures"), FieldForDisplay("Consecutive Failures")]
        public int? ConsecutiveFailures { get; set; }

        /// <summary>
        /// Days and hours since the last success are separate nullable values, and neither is
        /// computed from SuccessDateTime here.
        /// </summary>
        [FieldName("days_since_last_successful"), FieldForDisplay("Days since last successful")]
        public int? DaysSinceLastSuccessful { get; set; }

        [FieldName("hours_since_last_successful"), FieldForDisplay("Hours since last successful")]
        public int? HoursSinceLastSuccessful { get; set; }

        [FieldName("updatedays"), FieldForDisplay("Update days")]
        public int UpdateDays { get; set; }

        [FieldName("schedulegroup"), FieldForDisplay("Schedule Group")]
        public string ScheduleGroupName { get; set; }

        /// <summary>
        /// ScheduleYesNo is a string, not a bool, even though its label reads Enabled.
        /// </summary>
        [FieldName("scheduledyesno"), FieldForDisplay("Enabled")]
        public string ScheduleYesNo { get; set; }

        [FieldName("timezonesetting"), FieldForDisplay("Time Zone")]
        public string TimeZoneSetting { get; set; }

        /// <summary>
        /// HostNodeId and AssignedHostId are separate nullable ids, each paired with a host name,
        /// so the data collection server and the assigned one can differ or be missing.
        /// </summary>
        [FieldName("hostnode_id")]
        public int? HostNodeId { get; set; }

        [FieldName("hostname"), FieldForDisplay("Data Collection Server")]
        public string HostName { get; set; }

        [FieldName("assignedhost_id")]
        public int? AssignedHostId { get; set; }

        [FieldName("assignedhostname"), FieldForDisplay("Assigned DCS")]
        public string AssignedHostName { get; set; }

        [FieldName("productname"), FieldForDisplay("Product type")]
        public string BackupProductName { get; set; }

        [FieldName("queueddatetime"), FieldForDisplay("Queued Date/Time")]
        public DateTime? QueuedDateTime { get; set; }

        [FieldName("request_id")]
        public int? RequestId { get; set; }

        [FieldName("product_id")]
        public int ProductId { get; set; }

        [FieldName("executionstarttime"), FieldForDisplay("Execution Start Date/Time")]
        public DateTime? ExecutionStartTime { get; set; }

        [FieldName("executionendtime"), FieldForDisplay("Execution End Date/Time")]
        public DateTime? ExecutionEndTime { get; set; }

        [FieldName("commandtype")]
        public string CommandType { get; set; }

        [FieldName("description_short"), FieldForDisplay("Operation Type")]
        public string CommandTypeDescription { get; set; }

        [FieldName("fqzonename"), FieldForDisplay("Zone")]
        public string ServerZoneName { get; set; }

        [FieldName("schedulegroup_id")]
        public int ScheduleGroupId { get; set; }
    }
}
