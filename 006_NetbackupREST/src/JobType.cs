/*
 * String constants for job types, each value spelled exactly like its constant name. Comparisons
 * made with == match only that exact upper-case spelling. Several values use underscores, such as
 * REPLICA_IMPORT and APP_STATE_CAPTURE, while others run the words together, such as IMAGEDELETE
 * and SNAPREPLICATE. The two forms are therefore not interchangeable.
 */
namespace NetbackupREST
{
    public static class JobType
    {
        public const string BACKUP = "BACKUP";
        public const string ARCHIVE = "ARCHIVE";
        public const string RESTORE = "RESTORE";
        public const string VERIFY = "VERIFY";
        public const string DUPLICATE = "DUPLICATE";
        public const string IMPORT = "IMPORT";
        public const string DBBACKUP = "DBBACKUP";
        public const string VAULT = "VAULT";
        public const string LABEL = "LABEL";
        public const string ERASE = "ERASE";
        public const string TPREQ = "TPREQ";
        public const string TPCLEAN = "TPCLEAN";
        public const string TPFORMAT = "TPFORMAT";
        public const string VMPHYSINV = "VMPHYSINV";
        public const string DBRECOVER = "DBRECOVER";
        public const string MCONTENTS = "MCONTENTS";
        public const string IMAGEDELETE = "IMAGEDELETE";
        public const string LIVEUPDATE = "LIVEUPDATE";
        public const string GENERIC = "GENERIC";
        public const string REPLICATE = "REPLICATE";
        public const string REPLICA_IMPORT = "REPLICA_IMPORT";
        public const string SNAPDUPE = "SNAPDUPE";
        public const string SNAPREPLICATE = "SNAPREPLICATE";
        public const string SNAPIMPORT = "SNAPIMPORT";
        public const string APP_STATE_CAPTURE = "APP_STATE_CAPTURE";
        public const string INDEXING = "INDEXING";
        public const string INDEXCLEANUP = "INDEXCLEANUP";
        public const string SNAPSHOT = "SNAPSHOT";
        public const string SNAPINDEX = "SNAPINDEX";
        /// <summary>
        /// The four constants ending in _IR and INSTANT_RECOVERY are separate values, and this
        /// class groups none of them together.
        /// </summary>
        public const string ACTIVATE_IR = "ACTIVATE_IR";
        public const string DEACTIVATE_IR = "DEACTIVATE_IR";
        public const string REACTIVATE_IR = "REACTIVATE_IR";
        public const string STOP_IR = "STOP_IR";
        public const string INSTANT_RECOVERY = "INSTANT_RECOVERY";
        public const string RMAN_CATALOG = "RMAN_CATALOG";
        public const string LOCKVM = "LOCKVM";
        /// <summary>
        /// UNUSED and UNRECOGNIZED_VALUE are ordinary constants like the rest, and nothing in this
        /// class maps unknown strings to them.
        /// </summary>
        public const string UNUSED = "UNUSED";
        public const string UNRECOGNIZED_VALUE = "UNRECOGNIZED_VALUE";
    }
}
