/*
 * Shared constants: log folder and output file names, the media inventory capture name and its
 * tags, a default byte count, SQL text over the media_volume_inventory_record table, the block
 * size, names of update kinds, and display text for each transport type. The const values are
 * compiled into callers; the SQL strings take named parameters that callers must bind.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp.Manage;

namespace NetApp
{
    class NetAppConstants
    {
        // Folders
        public const string LOGS_FOLDER_NAME = "LogFiles";

        // Output files
        public const string SNAPMIRROR_SHOW_COMMAND_OUTPUT_FILE_NAME = "snapmirror_show.out";
        public const string SNAPSHOT_SHOW_COMMAND_OUTPUT_FILE_NAME = "snapshot_show.out";
        public const string VERSION_COMMAND_OUTPUT_FILE_NAME = "version.out";
        public const string SPI_PAGE_CONTENT_FILE_NAME = "spi_page.xml";

		// Capture Names
		public const string MEDIA_INVENTORY_CAPTURE = "MediaInventoryCapture";

        // Media Inventory Capture Tags
        public const string SERVER_VERSION_TAG = "ServerVersionTag";
        public const string SNAPMIRROR_CONFIGURATION_TAG = "SnapMirrorConfigurationTag";
        public const string MEDIA_DEVICE_INVENTORY_TAG = "MediaDeviceInventoryTag";
        public const string MEDIA_DEVICE_INVENTORY_RECORD_TAG = "MediaDeviceInventoryRecordTag";
        public const string MEDIA_POOL_INVENTORY_TAG = "MediaPoolInventoryTag";
        public const string MEDIA_POOL_INVENTORY_RECORD_TAG = "MediaPoolInventoryRecordTag";
        public const string MEDIA_VOLUME_INVENTORY_TAG = "MediaVolumeInventoryTag";
        public const string MEDIA_VOLUME_INVENTORY_RECORD_TAG = "MediaVolumeInventoryRecordTag";
        public const string MEDIA_SNAPSHOT_INFO_TAG = "MediaSnapshotInfoTag";
        public const string MEDIA_IMAGE_INVENTORY_TAG = "MediaImageInventoryTag";
        public const string MEDIA_IMAGE_INVENTORY_SNAPVAULT_RECORD_TAG = "MediaImageInventorySnapvaultRecordTag";
        public const string MEDIA_IMAGE_INVENTORY_SNAPMIRROR_RECORD_TAG = "MediaImageInventorySnapmirrowRecordTag";
        public const string MEDIA_IMAGE_INVENTORY_RECORD_TAG = "MediaImageInventoryRecordTag";

        public const int BYTECOUNT_DEFAULT = 0;


        // SQL Queries
        public const string SELECT_VOLUME_DUPLICATE = @"SELECT UPPER(volumename), 
                                                               COUNT(*) as vol_count 
                                                       FROM media_volume_inventory_record 
                                                       GROUP BY UPPER(volumename)
                                                       HAVING vol_count > 1";

        public const string SELECT_VOLUMES_CASE_INSENSITIVE = @"SELECT volumename
                                                                FROM media_volume_inventory_record 
                                                                WHERE UPPER(volumename) = UPPER(@volumeName) 
                                                                ORDER BY volumename ASC";

        /// <summary>
        /// Matches the old name exactly and with case, so only rows with that spelling are renamed;
        /// other spellings found by the query above need their own call.
        /// </summary>
        public const string UPDATE_VOLUMES_WITH_NEW_VOLUME_NAME = @"UPDATE media_volume_inventory_record 
                                                                    SET volumename = @volumeNewName
                                                                    WHERE volumename = @volumeOldName";

        public const string DELETE_VOLUME = @"DELETE FROM media_volume_inventory_record 
                                              WHERE volumename = @volumeName";


        
        // Define the block size
        public const int BLOCK_SIZE = 1024;


        // Common
        public const string CREATE_SNAPSHOT_DEST = "CreateSnapshotDest";

        public const string SCHEDULED_UPDATE = "ScheduledUpdate";
        public const string MANUAL_UPDATE = "ManualUpdate";
        public const string STORAGE_EFFICIENT_SNAPSHOT_ROTATION = "StorageEfficientSnapshotRotation";

        /// <summary>
        /// Holds only HTTP and HTTPS; looking up any other transport type with the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<NaServer.TRANSPORT_TYPE, String> TRANSPORT_DESCRIPTION = new Dictionary<NaServer.TRANSPORT_TYPE, String>
        { 
            { NaServer.TRANSPORT_TYPE.HTTP, "HTTP" }, 
            { NaServer.TRANSPORT_TYPE.HTTPS, "HTTPS" } 
        };
    }
}
