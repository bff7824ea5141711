/*
 * Models a protection report as an error result plus five lists of ObjectForProtectionDto, grouped
 * as protected, unprotected, unprotected-backup, failed-backup and not-backed-up.
 * GetReportProtectionRsp wraps a list of these reports. ErrorsResultDto has the same two fields as
 * the error results in the backup response models.
 */
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.Dto
{
    public class ReportProtectionDto
    {
        public ErrorsResultDto Result { get; set; }
        public List<ObjectForProtectionDto> ProtectedObjects { get; set; }
        public List<ObjectForProtectionDto> UnprotectedObjects { get; set; }
        public List<ObjectForProtectionDto> UnprotectedBackupObjects { get; set; }
        public List<ObjectForProtectionDto> FailedBackupObjects { get; set; }
        public List<ObjectForProtectionDto> NotBackedUpObjects { get; set; }
    }

    public class ErrorsResultDto
    {
        public string _message { get; set; }
        /// <summary>
        /// Nullable, so a report without an error code reads as null, not 0.
        /// </summary>
        public int? _errorCode { get; set; }
    }

    public class ObjectForProtectionDto
    {
        public int? HostId { get; set; }
        public int? ObjectTypeId { get; set; }
        public int? PolicyId { get; set; }
        public string PolicyName { get; set; }
        public int? ProtectionGroupId { get; set; }
        public string ProtectionGroupName { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Id { get; set; }
        public string Host { get; set; }
        public bool? Deleted { get; set; }
    }
}
