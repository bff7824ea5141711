/*
 * Wraps a backup report reply. The JSON key backupReports maps onto Backups, while Message binds
 * by its own name.
 */
using Newtonsoft.Json;
using NetAppSnapCenter.Api.Dto;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.ResponseModels
{
    public class GetReportBackupsRsp
    {
        [JsonProperty("backupReports")]
        public List<ReportBackupDto> Backups { get; set; }

        public string Message { get; set; }
    }
}
