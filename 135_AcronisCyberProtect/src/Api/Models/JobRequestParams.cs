/*
 * Inputs for activity and resource queries: page size, time window, and which kind of backup
 * update to fetch.
 */
using AcronisCyberProtect.Common;
using System;

namespace AcronisCyberProtect.Api.Models
{
    public class JobRequestParams
    {
        public int PageSize { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public BackupUpdateType Type { get; set; }
    }
}
