/*
 * Fixed strings that code compares against text fields from the API, plus a small enum. Matching
 * with == is ordinal and case-sensitive, so each constant must equal the API text exactly;
 * AssetDto.IsVMWareVM, for instance, relies on ASSETS.VMWARE.
 */
namespace PowerProtectDM
{
    public static class JOB_TYPE
    {
        public const string TASKJOB = "TASK";
        public const string JOB = "JOB";
        public const string JOB_GROUP = "JOB_GROUP";
    }

    public static class SUBCATEGORY_JOB
    {
        /// <summary>
        /// Exact subcategory texts; a missing or differently spelled subcategory matches none of
        /// them.
        /// </summary>
        public const string SYNTHETIC_FULL = "SYNTHETIC_FULL";
        public const string FULL = "FULL";
        public const string LOG = "LOG";
        public const string CUMULATIVE = "CUMULATIVE";
        public const string DIFFERENTIAL = "DIFFERENTIAL";
        public const string INCREMENTAL = "INCREMENTAL";
    }

    public static class ASSETS
    {
        public const string NAS = "NAS_SHARE";
        public const string VMWARE = "VMWARE_VIRTUAL_MACHINE";
        public const string FILE_SYSTEM = "FILE_SYSTEM";
        public const string KUBERNETES = "KUBERNETES";
        public const string SQL_DATABASE = "MICROSOFT_SQL_DATABASE";
        public const string ORACLE_DATABASE = "ORACLE_DATABASE";
        public const string SAP_HANA_DATABASE = "SAP_HANA_DATABASE";
        public const string MICROSOFT_EXCHANGE = "MICROSOFT_EXCHANGE_DATABASE";
        public const string VMAX_STORAGE = "VMAX_STORAGE_GROUP";
        public const string CLOUD = "CLOUD_NATIVE_ENTITY";
        public const string DR = "DR";
    }

    /// <summary>
    /// Two category texts; JobActivityDto.Category may be null, and null equals neither.
    /// </summary>
    public static class CATEGORY_JOB
    {
        public const string PROTECT = "PROTECT";
        public const string OTHER = "OTHER";
    }

    /// <summary>
    /// FAILED and CANCELED share their text with STATUS_STEP, so a string alone does not tell which
    /// set it came from.
    /// </summary>
    public static class STATUS_JOB
    {
        public const string JobOK = "OK";
        public const string JobOK_WITH_ERRORS = "OK_WITH_ERRORS";
        public const string JobCANCELED = "CANCELED";
        public const string JobFAILED = "FAILED";
        public const string JobUNKNOWN = "UNKNOWN";
        public const string JobSKIPPED = "SKIPPED";
        public const string COMPLETED = "COMPLETED";
    }

    public static class STATUS_STEP
    {
        public const string QUEUED = "QUEUED";
        public const string RUNNING = "RUNNING";
        public const string SUCCESS = "SUCCESS";
        public const string WARNING = "WARNING";
        public const string FAILED = "FAILED";
        public const string CANCELED = "CANCELED";
    }

    /// <summary>
    /// No explicit values: BackupLog is 0 and InProgressJobs is 1, so reordering the members
    /// changes any stored or compared number.
    /// </summary>
    public enum BackupUpdateType
    {
        BackupLog,
        InProgressJobs,
    }
}
