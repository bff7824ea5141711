/*
 * Holds the SQL text and string tags shared by the backup capture code. Three queries on
 * media_volume_inventory_record find and rename duplicated volume names. The first returns each
 * volumename that occurs more than once, with its count. The second lists one name's rows with
 * their creation dates through @volumeName. The third renames the rows picked by @volumeOldName
 * and @creationdate to @volumeNewName. The other constants are plain strings: four name kinds of
 * capture and the rest serve as table names for captured data.
 */
using System;
using BackupExec;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace BackupExec{
    class BEX2012Constants
    {
        #region Duplicate Volumes SQL Query
        /// <summary>
        /// Rows are grouped by name first and HAVING then filters on the vol_count alias. A name
        /// stored three times comes back once with vol_count 3, and a unique name does not come
        /// back at all.
        /// </summary>
        public const String SELECT_VOLUME_DUPLICATE = "SELECT volumename," +
                                                               "COUNT(*) as vol_count " +
                                                       "FROM media_volume_inventory_record " +
                                                       "GROUP BY volumename "+
                                                       "HAVING vol_count > 1";
        #endregion

        #region Duplicate Volumes Select method
        public const String SELECT_VOLUMES = "SELECT volumename," +
                                                      "creationdate " +
                                               "FROM media_volume_inventory_record " +
                                               "WHERE volumename = @volumeName " +
                                               "ORDER BY volumename ASC";
        #endregion

        #region Update volume with new volume name method
        public const String UPDATE_VOLUMES_WITH_NEW_VOLUME_NAME = "UPDATE media_volume_inventory_record " +
                                                                    "SET volumename = @volumeNewName " +
                                                                    "WHERE volumename = @volumeOldName " +
                                                                    "AND creationdate = @creationdate";
        #endregion

        #region Constants used as tags by backup Capture
        /// <summary>
        /// Tags naming the kind of capture; each string value is identical to its constant's
        /// identifier.
        /// </summary>
        public const string JobsCapture = "JobsCapture";
        public const string MediaInventoryCapture = "MediaInventoryCapture";
        public const string MediaActivityCapture = "MediaActivityCapture";
        public const string PolicyCapture = "PolicyCapture";
        #endregion

        #region Constants used as TableName by capture
        /// <summary>
        /// The string value, not the identifier, is what serves as the table name, so changing a
        /// value changes the name the captured data goes under.
        /// </summary>
        public const string INPROGRESSJOBS_TAG = "InProgressJobsTag";
        public const string JOBHISTORYDETAILS_TAG = "JobHistoryDetailsTag";
        public const string JOBHISTORYSUMMARY_TAG = "JobHistorySummaryTag";
        public const string RESOURCECONTAINERS_TAG = "ResourceContainersTag";
        public const string RESOURCES_TAG = "ResourcesTag";
        public const string MEDIAOPERATIONS_TAG = "MediaOperationsTag";
        public const string JOBLOGS_TAG = "JobLogsTag";
        public const string VMINSTANCEUUID_TAG = "VmInstanceUUIDTag";
        public const string POLICIES_TAG = "PoliciesTag";
        public const string POLICYSCHEDULES_TAG = "PolicySchedulesTag";
        public const string POLICYCLIENTS_TAG = "PolicyClientsTag";
        public const string POLICYTARGETS_TAG = "PolicyTargetsTag";
        public const string MEDIAMOUNTS_TAG = "MediaMountsTag";
        public const string MEDIADEVICEINVENTORY_TAG = "MediaDeviceInventoryTag";
        public const string DEVICES_TAG = "DevicesTag";
        public const string MEDIA_POOL_INVENTORY_TAG = "MediaPoolInventoryTag";
        public const string MEDIA_POOLS_TAG = "MediaPoolsTag";
        public const string MEDIA_VOLUME_INVENTORY_TAG = "MediaVolumeInventoryTag";
        public const string MEDIA_VOLUME_INVENTORY_RECORD_TAG = "MediaVolumeInventoryRecordTag";
        public const string MEDIA_IMAGE_INVENTORY_TAG = "MediaImageInventoryTag";
        public const string MEDIA_IMAGE_INVENTORY_RECORD_TAG = "MediaImageInventoryRecordTag";
        public const string JOB_POLICY_TAG = "JobPolicyTag";
        public const string JOB_MEDIA_TYPE_TAG = "JobMediaTypeTag";
        #endregion
    }
}
