/*
 * Holds a metering status record with a start time, a consecutive failure count and a license key,
 * each tagged with a field name.
 */
using System;
using Common;

namespace Entities.AwsMetering
{
    public class AwsMeteringStatus
    {
        [FieldName("StartDatetime")]
        public DateTime? StartDatetime { get; set; }
        [FieldName("ConsecutiveFailures")]
        public int? ConsecutiveFailures { get; set; }
        [FieldName("LicenseKey")]
        public string LicenseKey { get; set; }
    }
}
