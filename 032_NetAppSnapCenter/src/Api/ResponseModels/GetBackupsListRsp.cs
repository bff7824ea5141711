/*
 * Wraps a backup list reply in the same shape as GetBackupDetailsRsp. Each entry reuses
 * BackupDetailsDto, and this reply has its own error type holding a message and a nullable code.
 */
using NetAppSnapCenter.Api.Dto;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.ResponseModels
{
    public class GetBackupsListRsp
    {
        public List<BackupDetailsDto> Backups { get; set; }
        public GetBackupsListErrorsResult Result { get; set; }
        public int? TotalCount { get; set; }
        public int? DisplayCount { get; set; }
        public string Message { get; set; }
    }

    public class GetBackupsListErrorsResult
    {
        public string _message { get; set; }

        public int? _errorCode { get; set; }
    }
}
