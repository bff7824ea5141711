/*
 * Carries the page size, time window, update type and job filter passed to the client's
 * GetBackupJobs call.
 */
using PelveVel.RestApi.Common;
using System;

namespace PelveVel.RestApi.Mappers
{
    public class JobRequestParams
    {
        public int PageSize { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public BackupUpdateType Type { get; set; }

        public string JobFilter { get; set; }
    }
}
