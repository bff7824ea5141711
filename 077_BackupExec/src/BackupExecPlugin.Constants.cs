using System.IO;
using Selrifen.ManagedAPI;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Dynamic;
using System.Collections.Generic;

namespace BackupExec
{
	public partial class BackupExecPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaActivityCollector, IMediaInventoryCollector, IPolicyCollector
	{
		#region Constants

		/// <summary>
		/// Tape alert warnings, each a product tag, the alert text and the category it is reported
		/// under. The tag is not a key: BEX_E806 appears three times with different texts and
		/// categories. Only the second entry lands in Hardware, so a matching row has to be picked
		/// by its text, not by its tag. The hex and decimal notes in the block comments are kept as
		/// written and are not read by the code.
		/// </summary>
		static ErrorTab[] tapeAlertWarnings = {
			new(/* - 0x805 / 16389: Hardware Failure of the library is predicted */ "BEX_E805", "Warning - A hardware failure of the library is predicted", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new(/* - 0x806 / 16390: A pending I/O request is terminated */ "BEX_E806", "Warning - A severe error occurred while reading or writing data", ErrorSet.BACKUP_MEDIA_IO_ERROR)
			, new(/* - 0x806 / 16390: Temprature outside the spec. */ "BEX_E806", "Warning - Environmental conditions inside the tape drive are outside the specified temperature range", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new("BEX_E806", "Warning - Library security has been compromised", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new(/* - 0x809 / 16393: MAM was removed after installation */ "BEX_E809", "Warning - Media statistics have been lost some time in the past", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new(/* - 0x80A / 16394: wrong code was downloaded into drive */ "BEX_E810", "Warning - The firmware download has failed because you have tried to use the incorrect firmware", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new("BEX_E811", "Warning - The memory in the tape cartridge has failed, which reduces performance", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new(/* - 0x80C / 16396: wrong cartirdge type was used for the drive */ "BEX_E812", "Warning - The tape cartridge is not data grade", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new("BEX_E813", "Warning - The tape drive has a problem with the host interface", ErrorSet.BACKUP_MEDIA_IO_ERROR)
			, new("BEX_E814", "Warning - The tape drive is having problems writing data", ErrorSet.BACKUP_MEDIA_IO_ERROR)
			, new(/* - 0x80F / 16399: drive is having problems reading data */ "BEX_E815", "Warning - The tape drive may have a hardware fault", ErrorSet.BACKUP_MEDIA_IO_ERROR)
			, new(/* - 0x810 / 16400: drive has identified an unrecoverable broken snapped tape, etc */ "BEX_E816", "Warning - There is a potential problem with a drive ejecting cartridge", ErrorSet.BACKUP_NOT_AN_ERROR)
			, new(/* - 0x811 / 16401: drive may need cleaning */ "BEX_E817", "Warning - The tape drive is due for a routine cleaning", ErrorSet.BACKUP_NOT_AN_ERROR)
			};

		static ErrorTab[] errorTab = {
		    /* 0-999 */
			new(	            @"BEX_N000", @"[0-9]+ items? (were|was) skipped", ErrorSet.BACKUP_NOT_AN_ERROR),
		    /* 1000-1099 */
			new(/* - was introduced in B.E. 12.5 */ @"BEX_E101", @"Remote Agent for Windows Servers not detected on .+\.", ErrorSet.BACKUP_NETWORK_ERROR),
			new(/* - was introduced in B.E. 12.5 */ @"BEX_E102", @".*OFO: Initialization failure on: "".+""\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
		    /* 2000-2999 */
			new(/* - 0xE0001F48 */ @"BEX_E200", @"Storage device "".+"" reported an error", ErrorSet.BACKUP_SOFTWARE_ERROR),
		    /* 3000-3099 */
			new(/* - 0xA000836 / ACC_DENIED_FOR_FILE */ @"BEX_E300", @"Access denied to file", ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
			new(/* - 0xA000836 / ACC_DENIED_FOR_DIR */ @"BEX_E300", @"Access denied to directory", ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
			new(/* - 0xA000836 / none */ @"BEX_E300", @"Access is denied\.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
			new(/* - 0xA000836 / none */ @"BEX_E300", @"The directory or file was not found, or could not be accessed\.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
			new(/* - 0xA000836 / none */ @"BEX_E300", @"Directory .+ was not found, or could not be accessed\.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
			new(/* - 0xA000836 / none */ @"BEX_E300", @"File .+ was not found, or could not be accessed\.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR),
			new(/* - 0xA0000843 / MSG_FAIL_QUERY / warning / 6203 - Cannot open backup device ... Device error or device off-line. */ @"BEX_E301", @"An error occurred on a query to", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0001861 / MSG_BACKUP_LOG_DISALLOWED */ @"BEX_E302", @"BACKUP LOG is not allowed while the trunc. log on chkpt. option is enabled", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0001865 / MSG_CANT_BACKUP_DIR */ @"BEX_E303", @"Directory not found. Can not backup directory", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0001900 / MSG_IDR_FILE_COPY_FAILURE */ @"BEX_E304", @"Error copying the machine specific Intelligent Disaster Recovery information", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA0002055 / none */ @"BEX_E305", @"Error - Mount failed.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xE000214D - 0xA0002055 / none */ @"BEX_E305", @"Unable to attach to .+\.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA0002055 / none */ @"BEX_E305", @"Media mount failed\.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA0002225 / MSG_OFO_ABORT_SET */ @"BEX_E307", @"OFO: Error during backup. Set has been aborted.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0002229 / MSG_OFO_NO_DISK_SPACE */ @"BEX_E308", @"OFO: Not enough disk space on device running OFO to create or increment the static volume.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0002235 / MSG_RAWS_NOT_PRESENT */ @"BEX_E309", @"Remote Agent for Windows NT/2000 not present - performing standard backup", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0002235 / none */ @"BEX_E309", @"Remote Agent not detected on", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0x80001012 / none - 0xA001203F / E_DEVICE_DETACHED */ @"BEX_E310", @"The device is not connected.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA00122E0 / MSG_OFO_USER_CANCEL_ON_MEDIA */ @"BEX_E311", @"The media operation was terminated by the user.", ErrorSet.BACKUP_ABORTED_ERROR),
			new(/* - 0xA00122E6 / MSG_OFO_DRIVE_IO_ERROR */ @"BEX_E312", @"The request could not be performed because of an I/O device error", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA00122E7 / MSG_OFO_INTERNAL_ERROR */ @"BEX_E313", @"The semaphore timeout period has expired", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
			new(/* - 0x005270 / MAGHIST_HDWERR_NYT */ @"BEX_E314", @"The tape cartridge has reached the end of its calculated useful life:", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA00122EC / MSG_OFO_UNABLE_TO_OPEN - The operating system cannot access the following file.  Possible causes of this error include network problems, media failure of the device housing the database or recent file mapping changes.*/ @"BEX_E315", @"Unable to open the item", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00122ED / MSG_OFO_UNEXPECTED_EOM  - A backup set ended unexpectedly. This is likely due to a hardware problem.*/ @"BEX_E316", @"Unexpected end of backup set encountered", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new(/* NT AntivirusError for MSG_OFO_UNEXPECTED_EOM  - An unexpected end of data was encountered. This is likely due to a hardware problem.*/ @"BEX_E316", @"End of data set was unexpectedly encountered\.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA00122EF / MSG_OFO_USER_ABORT_LOAD */ @"BEX_E317", @"User aborted a Physical Volume Library operation.", ErrorSet.BACKUP_ABORTED_ERROR),
			new(/* - 0xA00122F0 / MSG_OFO_PVL_FAILURE */ @"BEX_E318", @"Unable to acquire device or media.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA00122F6 / MSG_OFO_JOB_CANCELED*/ @"BEX_E319", @"Job completion status: Canceled", ErrorSet.BACKUP_ABORTED_ERROR),
			new(/* - 0xA00122F7 / MSG_OFO_JOB_ABORTED*/ @"BEX_E320", @"Job completion status: Aborted", ErrorSet.BACKUP_ABORTED_ERROR),
			new(/* - 0xA00122F8 / MSG_OFO_JOB_FAILED */ @"BEX_E321", @"Job completion status: Failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - 0xA00122F9 / MSG_OFO_CONNECTION_LOST */ @"BEX_E322", @"The connection to the data to backup has been lost. Backup set canceled.", ErrorSet.BACKUP_TIMEOUT_ERROR),
			new(/* - 0xA00122FF / MSG_DIR_NOT_FOUND */ @"BEX_E323", @"Directory not found. Cannot backup directory", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0012309 / MSG_OFO_CONNECTION_LOST */ @"BEX_E324", @"The network connection to the Backup Exec Remote Agent has been lost.", ErrorSet.BACKUP_NETWORK_ERROR),
			new(/* - 0xA001230C / MSG_OFO_USER_ABORT_UNLOAD */ @"BEX_E325", @"User canceled a Physical Volume Library operation.", ErrorSet.BACKUP_ABORTED_ERROR),
			new(/* - 0xA0014819 / ERROR_NETWORK_ID_NOT_SPECIFIED */ @"BEX_E326", @"A network ID was not specified for the specified network interface.", ErrorSet.BACKUP_NETWORK_ERROR),
			new(/* - 0xA00150FA / ERROR_LOG_IS_MIRROR - A log backup was attempted on database.... the database is a mirrored database. This backup is not allowed.*/ @"BEX_E327", @"A log backup was attempted on database", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00151D  / ERR_MASTER_CANT_CONN_TO_VICTIM - ERR_MASTER_CANT_CONN_TO_VICTIM / E_CANT_CONNECT_TO_VICTIM */ @"BEX_E328", @"The Media Server was unable to connect to Remote Machine", ErrorSet.BACKUP_NETWORK_ERROR),
			new(/* - 0xA00151F  / ERR_MASTER_USE_STANDARD_BKUP then WARN_MASTER_WILL_TRY_LOCAL - The option to troubleshoot the network connection was selected. */ @"BEX_E329", @"The Media Server will fall back on the local agent to try and complete the operation.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0015129 / E_INIT_COMM_FAIL */ @"BEX_E330", @"Unable to initialize Remote Agent", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA0015507 / "The requested source duplicate backup sets catalog record could not be found." */ @"BEX_E331", @"The requested source duplicate backup sets catalog record could not be found.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA001579E / "Unable to create a snapshot of the virtual machine.  The virtual machine may be too busy to quiesce to take the snapshot." - The virtual machine may be too busy to quiesce to take the snapshot. */ @"BEX_E332", @"Unable to create a snapshot of the virtual machine. The virtual machine may be too busy to quiesce to take the snapshot.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - 0xA001579F / TASK_UNKNOWN_ERROR - An unknown error has occurred.  Please address the other errors for this job and rerun the job. */ @"BEX_E333", @"Unspecified error", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - 0xA001579F / TASK_UNKNOWN_ERROR - An unknown error has occurred.  Please address the other errors for this job and rerun the job. */ @"BEX_E333", @"An unknown error has occurred\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - 0xA00157A1 / "The requested source duplicate backup sets catalog record could not be found.  Perhaps the media containing the source backup sets was previously deleted." */ @"BEX_E334", @"The requested source duplicate backup sets catalog record could not be found.  Perhaps the media containing the source backup sets was previously deleted.", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
			new(/* - 0xA00157A2 / "Unable to find the metadata for a disk of the virtual machine." */ @"BEX_E335", @"Unable to find the metadata for a disk of the virtual machine.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00157A3 / "Unable to open a disk of the virtual machine." */ @"BEX_E336", @"Unable to open a disk of the virtual machine.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00157A5 / "Backup Exec could not log on to the server with the logon account specified for it.  The logon account does not have valid credentials.  Ensure that the user name and password are correct in the logon account." */ @"BEX_E337", @"Backup Exec could not log on to the server with the logon account specified for it. The logon account does not have valid credentials. Ensure that the user name and password are correct in the logon account.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - mem_alloc_failed */ @"BEX_E338", @"Insufficient memory available\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - mem_alloc_failed */ @"BEX_E338", @"A memory allocation request failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - hardware_error when scanning "Where should the backup go to?" */ @"BEX_E339", @"A hardware error occurred\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - device_timeout */ @"BEX_E340", @"The device timed out\.", ErrorSet.BACKUP_TIMEOUT_ERROR),
			new(/* - mirror_mode_db_busy_error. */ @"BEX_E341", @"The database .+ cannot be opened\. It is acting as a mirror database\.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - skip_previous_errors */ @"BEX_E342", @"A selection on device .+ was skipped because of previous errors", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - "E_WARN_RDM_BACKUP" */ @"BEX_E343", @"The virtual machine has physical disk\(s\)\. The disk marked physical RDM will not be backed up\.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - "inconsistent_blank_error" */ @"BEX_E344", @"The data being read from the media is inconsistent\.", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - "media_bad_no_backupset_found" */ @"BEX_E345", @"An inconsistency was encountered on the storage media", ErrorSet.BACKUP_MEDIA_IO_ERROR),
			new(/* - 0xA00158E1 / "The Backup Exec Agent for Microsoft Exchange was not used to create the last full backup of this database." */ @"BEX_E346", @"The Backup Exec Agent for Microsoft Exchange was not used to create the last full backup of this database\.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00158E2 / "The resource could not be backed up because an error occurred while connecting to the Backup Exec for Windows Servers Remote Agent." */ @"BEX_E347", @"The resource could not be backed up because an error occurred while connecting to the Backup Exec for Windows Servers Remote Agent\.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00158E9 / "The Backup Exec SQL Agent was not used to create the last full, differential, or log backup of this database." */ @"BEX_E348", @"The Backup Exec SQL Agent was not used to create the last full, differential, or log backup of this database\.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00158EA / "The object was not found, or could not be accessed" */ @"BEX_E349", @"The object was not found, or could not be accessed", ErrorSet.BACKUP_CONFIGURATION_ERROR),
			new(/* - 0xA00158EC / "The backup failed because the Backup Exec PureDisk Filesystem Service did not respond." */ @"BEX_E350", @"The backup failed because the Backup Exec PureDisk Filesystem Service did not respond\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - 0xA0015907 / "The SQL Server backup interface has reported a problem." */ @"BEX_E351", @"The SQL Server backup interface has reported a problem\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - 0xA0015913 / "Unable to copy the virtual machine disk using the VMware VixDiskLib." */ @"BEX_E352", @"Unable to copy the virtual machine disk using the VMware VixDiskLib\.", ErrorSet.BACKUP_NETWORK_ERROR),
			new(/* - 0xA0015A03 / INVALID_DEVICE_REQUEST */ @"BEX_E353", @"An invalid command was sent to the storage device\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - 0xA0015A10 / IO_DEVICE_ERROR */ @"BEX_E354", @"A failure occurred reading an object\.", ErrorSet.BACKUP_SOFTWARE_ERROR),
			new(/* - media_not_recognized */ @"BEX_E355", @"The query for media sequence number .+ of this media family was unsuccessful\.\s*Ensure that all media in the family have been inventoried and cataloged\.", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
		    /* 4000-4099 */
			new(/* - 0xA0009F1 / LT217 / DBCC CHECKDB finds 1 or more corrupt files. (This Info alert message cannot qualify the immediate abort and publishes the healthy files in the database as a successfully backed up files.)*/ @"BEX_E401", @"[0-9]+ corrupt files? (were|was) backed up", ErrorSet.BACKUP_FILE_CORRUPT_ERROR),
			new(/* - an un-selected file or dir in a desensitized path was not backed up; this is not as warning or error. */ @"BEX_E404", @"None of the files or subdirectories contained within will be backed up", ErrorSet.BACKUP_NOT_AN_ERROR),
		    /* 8000-8099 */
			new(/* - warn_mismatch_aa_version */ @"BEX_E800", @"Remote Agent for Windows Servers \(.+\) is incompatible with the Backup Engine", ErrorSet.BACKUP_NOT_AN_ERROR),
			new(/* - 0xE0002336 / ERR_INVALID_GROUP_REQUEST - PVL: Redundant error message that is published when account does not have permissions to access the process SID */ @"BEX_E818", @"Physical Volume Library Drive not available", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            };

		/// <summary>
		/// Error tags as they appear in the log, with the category each maps to. Unlike errorTab,
		/// the second field here is a plain lowercase identifier with no regex syntax, so it is
		/// meant to be compared as a whole tag. The BEX numbers run in order except for gaps (E621
		/// and E622 are not used). The range comments are not in numeric order, so row order
		/// carries no meaning beyond readability. "error" (BEX_E552) is the most generic tag and
		/// maps to General. The final pair separates the tape alert header, which has no category,
		/// from the tape alert message, which is counted as Hardware. The tag text of each message
		/// is then resolved further against tapeAlertWarnings.
		/// </summary>
		static ErrorTab[] errorTags =
		{
		    /* 16000-16099 */
		    new(/* - 0x80B0 / TP_PRODUCT_OPERATION_ERRORS second-tier error message. */ /* Use Error Condition Codes first. */ @"BEX_E500", @"operationerrors", ErrorSet.BACKUP_SOFTWARE_ERROR) // MSG_ERR_OPERATION_ERRORS
		    , new(/* - 0x816B / JOBFTR_JOBCOMPLETE_SHUTDOWN third-tier error message.  The Backup Exec services are shutting down. */ @"BEX_E501", @"jobftr_jobcompl_shutdown", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(@"BEX_E502", @"verify_open_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message  TASK_VERIFY_OPEN_ERROR

		    /* 17000-17099 */
		    , new(/* - 0x8298 / CAT_UNKONWN_MEDIA */ @"BEX_E503", @"cat_unknown_media", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(/* - 0x8299 / CAT_NO_BACKUPSETS_ON_TAPE */ @"BEX_E504", @"catalog_null_backupset", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(/* - 0x829A / CAT_QUERY_NEXT_MEDIA_FAILED */ @"BEX_E505", @"cat_query_next_media_failed", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(/* - wts_write_failed and win32_catalog_diskfull */ @"BEX_E506", @"catalog_write_disk_full", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(/* - win32_catalog_winmem_low */ @"BEX_E507", @"catalog_write_memory_gone", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    /* 18000-18099 */
		    , new(/* - E_COULD_NOT_DELETE_FILE */ @"BEX_E508", @"file_not_deleted", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(/* - GEN_ERROR_FILE_NOT_FOUND */ @"BEX_E509", @"file_not_found", ErrorSet.BACKUP_FILE_PERMISSION_ERROR)
		    , new(/* - GEN_ERROR_READ_FILE */ @"BEX_E510", @"file_read_error", ErrorSet.BACKUP_FILE_PERMISSION_ERROR)
		    , new(/* - FSG_ERROR_MESSAGE*/ @"BEX_E511", @"file_system_error_message", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    /* 19000-19099 */
		    , new(/* - RSC_MSG_TASK_ABORT_ACQUIRE_TAPE_FAILED */ @"BEX_E512", @"user_tape_abort", ErrorSet.BACKUP_ABORTED_ERROR)
		    , new(/* ERR_COULD_NOT_OPEN_DRIVE, DRIVE_UNKNOWN, ERR_GET_DRIVE_STATUS, ERR_UNIT_NOT_READY etc. */ @"BEX_E513", @"drive_error", ErrorSet.BACKUP_FILE_PERMISSION_ERROR)
		    , new(/* - READ_ERROR_FAILED_DETACH_DEV */ @"BEX_E514", @"drive_detach_error", ErrorSet.BACKUP_FILE_PERMISSION_ERROR)
		    , new(/* - 0xE001EA64 / ERR_TAPE_NOT_EMPTY - Media overwrite protection is enabled, preventing files from being overwritten on the tape.  Select a different tape or disable media overwrite protection in media properties. */ @"BEX_E515", @"media_reuse_error", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    /* 38000-38099 */
		    , new(/* - 0x954C / ARCHIVE_CANNOT_DELETE_OBJECTS */ @"BEX_E516", @"archive_no_delete", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    /* 35000-35099 */
		    , new(/* - 0x895C / AGENT_COMM_ERROR */ @"BEX_E517", @"ad_comm_failure", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(/* - 0x895E / BAD_ATTR_READ */ @"BEX_E518", @"bad_attr_read", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(/* - 0x8964 / CANT_PROC_CMPRSSED_SET */ @"BEX_E519", @"cant_proc_cmprssed_set", ErrorSet.BACKUP_MEDIA_IO_ERROR)
		    , new(/* - ERR_NT5_SPEC_DIR_RES_TO_NT4 */ @"BEX_E520", @"cant_restore_nt5_spec_dir_to_nt4", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(/* - ERR_NT5_SPEC_FILE_RES_TO_NT4 */ @"BEX_E521", @"cant_restore_nt5_spec_file_to_nt4", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    /* 44000-44099 */
		    , new(@"BEX_E522", @"backup_rsm_not_running", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E523", @"backup_ts_not_running", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E524", @"backup_via_nic_abort_backup", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E525", @"backup_wmi_not_running", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E526", @"bkup_via_nic_cannot_find_address_in_subnet", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E527", @"bkup_via_nic_subnet_address_not_specified", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E528", @"bkup_via_nic_subnet_mask_not_specified", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E529", @"bkup_via_nic_failed_connection_to_subnet", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    /* 28000-28099 */
		    , new(@"BEX_E530", @"checksum_failure", ErrorSet.BACKUP_FILE_CORRUPT_ERROR) //missing message
		    , new(@"BEX_E531", @"cleaning_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E532", @"comm_failure", ErrorSet.BACKUP_NETWORK_ERROR)
			, new(@"BEX_E533", @"compress_reset_failed", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E534", @"compression_conflict", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E535", @"cs_comm_failure", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E536", @"data_lost", ErrorSet.BACKUP_FILE_CORRUPT_ERROR) //missing message
		    , new(@"BEX_E537", @"database_comm_failure", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E538", @"db_not_found", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E539", @"db_query_failure", ErrorSet.BACKUP_SOFTWARE_ERROR)
		    , new(@"BEX_E540", @"dbcc_requires_sa", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    /* 21000-21099 */
		    , new(@"BEX_E541", @"device_not_ready", ErrorSet.BACKUP_FILE_BUSY_ERROR) //missing message
		    /* 45000-45099 */
		    , new(@"BEX_E542", @"dir_not_empty", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E543", @"dir_not_found", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E544", @"directory_not_deleted", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E545", @"disk_quota_data_restore_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E546", @"e_disconnected", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E547", @"e_disconnected2", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E548", @"e_engine_corrupt_exclude_failed", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E549", @"e_server_not_licensed_for_operation", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E550", @"e_w2k_system_location_export", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E551", @"eom_tape_abort", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E552", @"error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E553", @"eu_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E554", @"err_restore_target_dev", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E555", @"error_creating_dir", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E556", @"error_creating_file", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E557", @"error_during_attach", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E558", @"error_during_attach2", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E559", @"error_restoring_afp_file", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E560", @"error_restoring_dir", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E561", @"error_restoring_dir_sec", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E562", @"error_restoring_file", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E563", @"error_restoring_file_sec", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E564", @"error_restoring_trustee_sec", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E565", @"error_setting_alias", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E566", @"filegroup_query_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E567", @"ese_database_not_found", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E568", @"ese_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E569", @"ese_missing_log_files", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E570", @"establish_adamm_ses_failed", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E571", @"establish_adamm_ses_failed2", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E572", @"event_acquire_dev_failed", ErrorSet.BACKUP_FILE_BUSY_ERROR) //missing message
		    , new(@"BEX_E573", @"event_acquire_media_failed", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) //missing message
		    , new(@"BEX_E574", @"exch_store_comm_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E575", @"find_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E576", @"idr_aa_connect_err", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E577", @"idr_copy_accessdenied", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) //missing message
		    , new(@"BEX_E578", @"idr_copy_devnotready", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E579", @"idr_copy_diskfull", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E580", @"idr_copy_err", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E581", @"idr_copy_filenotfound", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E582", @"idr_copy_invalidpath", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E583", @"idr_copy_nomemory", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E584", @"idr_copy_wrtprotect", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E585", @"idr_generate_err1", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E586", @"idr_generate_err2", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E587", @"idr_load_err", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E588", @"idr_save_err", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E589", @"idr_too_many_open_files", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E590", @"image_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E591", @"image_init_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E592", @"image_not_authorized", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E593", @"mbox_comm_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E594", @"incompat_delta_block_strm_fmt", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E595", @"incompat_delta_extent_strm_fmt", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E596", @"incompat_sparse_strm_fmt", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E597", @"insufficient_disk_space", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E598", @"invalid_db_rest_name", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E599", @"invalid_password", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E600", @"invalid_tape_security", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E601", @"lic_viol_platform", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E602", @"lic_viol_title", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E603", @"lic_viol_aa_no_aa_for_server", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E604", @"lic_viol_aa_no_adv", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E605", @"lic_viol_aa_no_adv_dc", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E606", @"lic_viol_aa_no_servers", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E607", @"lnagent_needs_aa", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E608", @"lnr5_dbrename_failur", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E609", @"lnr5_dbrename_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E610", @"lnr5_invalid_user", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E611", @"lnr5_max_tranlogextents_reache", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E612", @"lnr5_missing_log_fil", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E613", @"lnr5_online_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E614", @"lnr5_recovery_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E615", @"lnr5_tranlog_locked", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E616", @"job_skipped_systemstate_files", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E617", @"job_terminated", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E618", @"media_identify_failed", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E619", @"media_mount_failed", ErrorSet.BACKUP_MEDIA_IO_ERROR) //missing message
		    , new(@"BEX_E620", @"media_mount_failed2", ErrorSet.BACKUP_MEDIA_IO_ERROR) //missing message
		    , new(@"BEX_E623", @"no_backupsets_found", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E624", @"no_run_cause_eval_expired", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E625", @"no_selections", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E626", @"no_append", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E627", @"noname_query_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E628", @"nonmaster_with_amr", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E629", @"nonsms2sms_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E630", @"nonutilpart_utilpart_redir_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E631", @"nt4_cant_restore_nt5_spec_dir", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E632", @"nt4_cant_restore_nt5_spec_file", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E633", @"out_of_memory", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E634", @"rest_comm_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E635", @"rpc_e_disconnected", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E636", @"rpc_e_disconnected2", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E637", @"scripts_incomplete", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E638", @"sms_parse_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E639", @"sms2nonsms_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E640", @"rem_aa_required_for_restore", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E641", @"rem_access_denied_for_restore", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E642", @"rem_device_not_found_for_restore", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E643", @"rem_err_cant_init_for_restore", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E644", @"rem_err_not_push_for_restore", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E645", @"rem_err_upgrade_aa_0", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E646", @"rem_err_upgrade_aa_1", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E647", @"rem_err_upgrade_aa_2", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E648", @"rem_err_upgrade_engine_0", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E649", @"rem_err_upgrade_engine_1", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E650", @"rem_err_upgrade_engine_2", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E651", @"rem_not_enabled_for_restore", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    /* 29000-29099 */
		    , new(@"BEX_E652", @"rtd_accessdenied_db", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) //missing message
		    , new(@"BEX_E653", @"rtd_accessdenied_dir_res", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) //missing message
		    , new(@"BEX_E654", @"rtd_accessdenied_dir", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) //missing message
		    , new(@"BEX_E655", @"rtd_accessdenied_file", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) //missing message
		    , new(@"BEX_E656", @"rtd_accessdenied_file_res", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) //missing message
		    , new(@"BEX_E657", @"rtd_createerror_link", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E658", @"rtd_path_not_found_dir_res", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E659", @"rtd_path_not_found_file_res", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E660", @"rtd_pdl_sql_unknown_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E661", @"rtd_readerror_altstream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E662", @"rtd_readerror_ea", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E663", @"rtd_readerror_link", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E664", @"rtd_readerror_macres", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E665", @"rtd_readerror_securitystream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E666", @"rtd_readerror_smsdata", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E667", @"rtd_readerror_stream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E668", @"rtd_sql_restore_writeerror", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E669", @"rtd_verifyerror_altstream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E670", @"rtd_verifyerror_data", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E671", @"rtd_verifyerror_ea", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E672", @"rtd_verifyerror_securitystream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E673", @"rtd_writeerror_altstream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E674", @"rtd_writeerror_dir", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E675", @"rtd_writeerror_ea", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E676", @"rtd_writeerror_file", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E677", @"rtd_writeerror_macres", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E678", @"rtd_writeerror_securitystream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E679", @"rtd_writeerror_smsdata", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E680", @"rtd_writeerror_stream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E681", @"snapshot_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E682", @"snapshot_init_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E683", @"sql_database_unk_err", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E684", @"sql_db_access_denied", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E685", @"sql7_path_create_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E686", @"sw_decomp_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E687", @"table_query_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E688", @"up_source_dest_mismatch_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E689", @"up_source_not_found_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E690", @"utilpart_nonutilpart_redir_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E691", @"vlm_cat_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E692", @"vlm_cat_mem_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E693", @"xchg_clus_api_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E694", @"xchg_clus_offline_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E695", @"xchg_clus_open_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E696", @"xchg_clus_resource_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E697", @"msgtitle_pre_jobnostart", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E698", @"msgtitle_pre_joberror", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E699", @"msgtitle_pre_jobaborted", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E700", @"msgtitle_pre_jobabort", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E701", @"msgtitle_post_jobnostart", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E702", @"msgtitle_post_jobtimeout", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E703", @"pre_post_return_err", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E704", @"acquire_dev_or_media_failed", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E705", @"append_mount_failed", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E706", @"mount_failed", ErrorSet.BACKUP_MEDIA_IO_ERROR) //missing message
		    , new(@"BEX_E707", @"acquire_dev_or_media_failed2", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) //missing message
		    , new(@"BEX_E708", @"mount_failed2", ErrorSet.BACKUP_MEDIA_IO_ERROR) //missing message
		    , new(@"BEX_E709", @"sql_dbcc_inconsistency", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E710", @"sql_dbcc_comm_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E711", @"sql_dbcc_not_performed", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E712", @"extended_err_abort_dir", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E713", @"extended_err_abort_obj", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E714", @"extended_err_abort_oper", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E715", @"extended_err_seek_block", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E716", @"extended_err_seek_stream", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E717", @"error_applying_chkpoint_restart", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E718", @"shadow_copy_components_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E719", @"shadow_copy_redirection_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E720", @"sqlsnap_need_amr", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E721", @"w2k_backup_no_aa_warning", ErrorSet.BACKUP_NETWORK_ERROR) //missing message
		    , new(@"BEX_E722", @"file_is_different", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E723", @"error_3PC", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E724", @"invalid_database_name", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E725", @"corrupt_object", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E726", @"tfle_wait_timeout", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E727", @"tfle_comm_failure", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E728", @"failure_unhandled_message", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E729", @"file_creation_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E730", @"file_write_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E731", @"invalid_parameters", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E732", @"path_too_deep", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E733", @"privilege_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E734", @"sms_file_system_error", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E735", @"volume_unavailable", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E736", @"agent_shutdown_timeout", ErrorSet.BACKUP_SOFTWARE_ERROR) //missing message
		    , new(@"BEX_E737", @"file_open_error", ErrorSet.BACKUP_FILE_BUSY_ERROR) //missing message
		    , new(@"BEX_E738", @"file_skipped_stat", ErrorSet.BACKUP_FILE_BUSY_ERROR)
		    /* 16700-16799 */
		    , new(@"BEX_N800", @"tape_alert_header", ErrorSet.BACKUP_NOT_AN_ERROR)
		    , new(@"BEX_E804", @"tape_alert_message", ErrorSet.BACKUP_MEDIA_IO_ERROR)
			};

		/// <summary>
		/// Job type codes that are collected. Each value except 200 equals the LevelCode of one
		/// Level defined below, which lets a job type be turned straight into its level. No Level
		/// here carries 200. Codes 0 to 4 (Unknown, Full, Copy, Differential, Incremental) are
		/// absent, so those levels are not reached through this set. Because this is a HashSet, a
		/// duplicate entry would be silently dropped rather than rejected.
		/// </summary>
		static HashSet<long> JobTypes = new() { 200, 150, 3015, 3014, 3013, 3012, 3011, 3016, 600, 620, 300, 1000, 1100 };

		/// <summary>
		/// LevelCode 0 is the fallback level. Its canonical and display names are both "Unknown",
		/// so reports still group such jobs under one bucket.
		/// </summary>
		static Level UnknownLevel = new() { LevelCode = 0, CanonicalName = "Unknown", LevelName = "Unknown" };
		/// <summary>
		/// Codes 1 to 4 are the classic backup levels. None of them appears in JobTypes, so they
		/// are distinct from the job type numbers used for the other levels.
		/// </summary>
		static Level FullLevel = new() { LevelCode = 1, CanonicalName = "Full", LevelName = "Full" };
		static Level CopyLevel = new() { LevelCode = 2, CanonicalName = "Copy", LevelName = "Copy" };
		static Level DifferentialLevel = new() { LevelCode = 3, CanonicalName = "Differential", LevelName = "Differential" };
		static Level IncrementalLevel = new() { LevelCode = 4, CanonicalName = "Incremental", LevelName = "Incremental" };
		/// <summary>
		/// From here on, LevelCode reuses the job type number from JobTypes, for example 150 here
		/// and 3011 to 3016 below.
		/// </summary>
		static Level ArchivalLevel = new() { LevelCode = 150, CanonicalName = "Archival", LevelName = "Archival" };
		/// <summary>
		/// The six archival variants share the CanonicalName "Archival" and differ only in
		/// LevelName. Grouping by canonical name merges all of them, while the display keeps the
		/// subtype in brackets. Their codes 3011 to 3016 are not in LevelName order: Vault is 3011,
		/// Setting 3012, Retention 3013, Rule 3014, Mailbox 3015 and Vault Partition 3016.
		/// </summary>
		static Level ArchivalMailBoxLevel = new() { LevelCode = 3015, CanonicalName = "Archival", LevelName = "Archival (Mailbox)" };
		static Level ArchivalRuleLevel = new() { LevelCode = 3014, CanonicalName = "Archival", LevelName = "Archival (Rule)" };
		static Level ArchivalRetentionLevel = new() { LevelCode = 3013, CanonicalName = "Archival", LevelName = "Archival (Retention Category)" };
		static Level ArchivalSettingLevel = new() { LevelCode = 3012, CanonicalName = "Archival", LevelName = "Archival (Setting)" };
		static Level ArchivalVaultLevel = new() { LevelCode = 3011, CanonicalName = "Archival", LevelName = "Archival (Vault)" };
		static Level ArchivalVaultPartitionLevel = new() { LevelCode = 3016, CanonicalName = "Archival", LevelName = "Archival (Vault Partition)" };
		static Level VerifyLevel = new() { LevelCode = 1000, CanonicalName = "Verify", LevelName = "Verify" };
		/// <summary>
		/// Canonical name "Snapshot" differs from the display name "VM Conversion", so this job
		/// type is counted with snapshot jobs rather than under a name of its own.
		/// </summary>
		static Level VMConversionLevel = new() { LevelCode = 1100, CanonicalName = "Snapshot", LevelName = "VM Conversion" };
		static Level DuplicateLevel = new() { LevelCode = 300, CanonicalName = "Duplicate", LevelName = "Duplicate" };
		/// <summary>
		/// Restore (600) and Restore (Archive) (620) share the CanonicalName "Restore", so both
		/// count as restores in canonical grouping.
		/// </summary>
		static Level RestoreLevel = new() { LevelCode = 600, CanonicalName = "Restore", LevelName = "Restore" };
		static Level RestoreArchiveLevel = new() { LevelCode = 620, CanonicalName = "Restore", LevelName = "Restore (Archive)" };

		#endregion
	}
}
