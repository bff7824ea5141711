/*
 * Holds SQL server and database data: a server has an elastic pool name and databases, each with
 * status and date strings.
 */
using System.Collections.Generic;

namespace AzureREST.Api.Dto
{
    public class ServerDto : BaseAzureResourceDto
    {
        public string elasticPoolName { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public List<DatabaseDto> databases { get; set; } = new List<DatabaseDto>();
    }

    public class DatabaseDto : BaseAzureResourceDto
    {
        public DatabaseProperties properties { get; set; }
    }

    public class DatabaseProperties
    {
        public string collation { get; set; }
        public string status { get; set; }
        public string creationDate { get; set; }
        public string earliestRestorePoint { get; set; }
    }
}
