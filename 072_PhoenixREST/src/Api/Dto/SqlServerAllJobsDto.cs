/*
 * Shapes one job from SqlServerAllJobsRsp, carrying resource identity, the backup content
 * selection, the shared execution, environment and data-transfer blocks, estimation figures and,
 * for restores, source and destination servers. As in HyperVAllJobsDto, the constructor creates
 * every nested object, so each stays empty rather than null when the payload leaves it out.
 * SqlServerJobBackupContentDto uses snake_case property names, and with no attributes to rename
 * them, these are the payload keys they bind to.
 */
namespace PhoenixREST.Api.Dto
{
    public class SqlServerAllJobsDto
    {
        public long jobID { get; set; }
        public string organizationName { get; set; }
        public string jobType {  get; set; }
        public string resourceName { get; set; }
        public string resourceType {  get; set; }
        /// <summary>
        /// These two IDs are int while jobID is long, so values for them must fit within
        /// 2,147,483,647.
        /// </summary>
        public int resourceID { get; set; }
        public int backupsetID { get; set; }

        public SqlServerJobBackupContentDto backupContent { get; set; }

        public PhoenixCommonJobObj.PhoenixJobExecutionDetailsDto executionDetails { get; set; }
        public PhoenixCommonJobObj.PhoenixJobEnvironmentDetailsDto environmentDetails { get; set; }

        public string RemediateUrl { get; set; }
        public string backupPolicyName { get; set; }
        public SqlServerJobEstimationDetailsDto estimationDetails { get; set; }
        public PhoenixCommonJobObj.PhoenixJobDataTransferInfoDto dataTransfer { get; set; }
        public string sourceServerName { get; set; }
        public string destinationServerName { get; set; }
        public SqlServerAllJobsDto()
        {
            backupContent = new SqlServerJobBackupContentDto();
            executionDetails = new PhoenixCommonJobObj.PhoenixJobExecutionDetailsDto();
            environmentDetails = new PhoenixCommonJobObj.PhoenixJobEnvironmentDetailsDto();
            estimationDetails = new SqlServerJobEstimationDetailsDto();
            dataTransfer = new PhoenixCommonJobObj.PhoenixJobDataTransferInfoDto();
        }
    }

    public class SqlServerJobBackupContentDto
    {
        public long? customerid { get; set; }
        public string[] db_names_mapped_to_backupset { get; set; }

        public string[] exclude_db_pattern { get; set; }
        public long? id { get; set; }
        public bool include_all_dbs { get; set; }

        public bool include_all_instances { get; set; }

        /// <summary>
        /// These two arrays are typed object[], not string[], so each element keeps whatever form
        /// Json.NET gives it: a JValue for a scalar and a JObject for a nested object.
        /// </summary>
        public object[] include_db_list { get; set; }

        public object[] include_db_pattern { get; set; }

        public string[] include_instance_list { get; set; }

        public long? siteid { get; set; }

    }

    /// <summary>
    /// The scanned size and estimation time are each held both as text and as a nullable number;
    /// nullable counts let a value missing from the payload stay null instead of reading as zero.
    /// </summary>
    public class SqlServerJobEstimationDetailsDto
    {
        public string backupType { get; set; }
        public string sourceDataScanned { get; set; }
        public long? sourceDataScannedInBytes { get; set; }
        public long? dbsChanged { get; set; }
        public long? dbsAdded { get; set; }
        public long? dbsRemoved { get; set; }
        public string estimationTimeTaken { get; set; }
        public long? estimationTimeTakenInSeconds { get; set; }

    }
}
