/*
 * Holds a single SQL Server job in flat form, with timing, status and error text as strings, and a
 * content object whose property names use lowercase and snake_case.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;

namespace PhoenixREST.Api.Dto
{
    public class SqlServerJobDto
    {
        public long jobID { get; set; }
        public string jobType { get; set; }

        public string organizationName { get; set; }

        public SqlServerBackupcontent backupContent { get; set; }

        public string startTime { get; set; }

        public string endTime { get; set; }

        public string status { get; set; }

        public string resourceName { get; set; }

        public string resourceType { get; set; }

        public string errorCode { get; set; }

        public string errorMessage { get; set; }
    } 

    /// <summary>
    /// Names such as exclude_db_pattern are kept exactly as spelled, so any name-based mapping sees
    /// them in that form.
    /// </summary>
    public class SqlServerBackupcontent
    {
        public long? customerid { get; set; }
        /// <summary>
        /// An object array rather than a string array, so each element's type must be checked
        /// before use; the ID fields are nullable longs.
        /// </summary>
        public object[] exclude_db_pattern { get; set; }
        public long? id { get; set; }
        public bool include_all_instances { get; set; }
        public string[] include_instance_list { get; set; }
        public long? siteid { get; set; }
    }
}
