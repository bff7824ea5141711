/*
 * Wraps a backup details reply: a Backups list, an error Result with a message and nullable code,
 * nullable total and display counts, and a message. GetBackupsListRsp has the same shape.
 */
using NetAppSnapCenter.Api.Dto;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.ResponseModels
{
    public class GetBackupDetailsRsp
    {
        public List<BackupDetailsDto> Backups { get; set; }
        public GetBackupDetailsErrorResult Result { get; set; }
        public int? TotalCount { get; set; }
        public int? DisplayCount { get; set; }
        public string Message { get; set; }
    }

    public class GetBackupDetailsErrorResult
    {
        public string _message { get; set; }

        public int? _errorCode { get; set; }
    }
}
