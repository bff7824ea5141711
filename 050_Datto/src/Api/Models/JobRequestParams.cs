/*
 * Query settings for fetching jobs: page size, start and end of the time window, and which
 * BackupUpdateType to fetch.
 */
using System;

namespace Datto.Api.Models
{
    public class JobRequestParams
    {
        public int PageSize { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public Common.BackupUpdateType Type { get; set; }
    }

}
