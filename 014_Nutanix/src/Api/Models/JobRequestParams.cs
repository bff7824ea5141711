/*
 * Holds a job's time window and update type. GetAllEventsAndAlerts turns StartTime and EndTime
 * into UTC query values.
 */
using Nutanix.Common;
using System;

namespace Nutanix.Api.Models
{
    public class JobRequestParams
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public BackupUpdateType Type { get; set; }
    }
}
