/*
 * Maps a backup error code string to a record holding a user-facing message, a description, a
 * suggested solution and an ErrorSet category from the Selrifen.ManagedAPI namespace. All of the
 * data sits in one static dictionary, built once when the class is first used. The single lookup
 * method checks that dictionary and, for any code it does not contain, returns the entry stored
 * under the fallback key. Callers therefore get a populated record for every non-null code, known
 * or not. The fallback works only while the dictionary still holds an entry under that key.
 */
using Selrifen.ManagedAPI;
using PhoenixREST.Mappers.Dto;
using System.Collections.Generic;

namespace PhoenixREST.Mappers
{
    /// <summary>
    /// The class has only static members, so callers use it through the class name and never create
    /// an instance. Being internal, it can be reached only from code in the same assembly. Its two
    /// public parts belong together: the dictionary holds the data and
    /// GetPhoenixAdditionalErrorInfo is the lookup that adds the fallback. Code that reads
    /// BackupErrorCodesMap directly does not get the fallback and has to handle a missing code
    /// itself.
    /// </summary>
    internal class PhoenixToSelrifenErrorsMapper
    {
        /// <summary>
        /// Nested so that callers can refer to the fallback key as
        /// PhoenixToSelrifenErrorsMapper.Const.UnknownErrorCodeName without repeating the string
        /// literal.
        /// </summary>
        public static class Const
        {
            /// <summary>
            /// This one constant is used both as the key of the fallback entry in
            /// BackupErrorCodesMap and as the key read by the lookup method when a code is not
            /// found. Because both places use the constant, changing its text keeps them in step.
            /// It must not collide with a real error code, or the fallback entry and that code
            /// would share one key and the initializer would throw. A caller that passes this exact
            /// string gets the fallback entry through the ordinary lookup.
            /// </summary>
            public const string UnknownErrorCodeName = "Unknown";
        }

        /// <summary>
        /// Keys are error code strings and each value groups message, description, solution and an
        /// ErrorSet category. The collection initializer calls Add for each pair, so a repeated key
        /// throws ArgumentException while the static field is being set up, and the class then
        /// fails with TypeInitializationException on first use. The dictionary uses the default
        /// string comparer, which is ordinal and case-sensitive, so "phoenix4" or " PHOENIX4" will
        /// not match "PHOENIX4". The order of entries in the source has no effect on lookups, which
        /// is why PHOENIX284 to PHOENIX286 can follow PHOENIX293. The readonly modifier stops the
        /// field from being reassigned, but entries can still be added or removed at run time. Some
        /// codes, such as PHOENIX1, PHOENIX187 and PHOENIX217, have the same text and category as
        /// the fallback entry. A caller therefore cannot tell from the returned content alone
        /// whether the code was known.
        /// </summary>
        public static readonly Dictionary<string, PhoenixAdditionalErrorDto> BackupErrorCodesMap = new Dictionary<string, PhoenixAdditionalErrorDto>()
        {
            {
                Const.UnknownErrorCodeName, new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Phoenix internal error.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX1", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Phoenix internal error.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX4", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "No such file or directory.",
                    ErrorDescription = "This error can occur if the file was present at the time of estimation however it got deleted before the Phoenix agent actually backs up the file. You can encounter this issue at the time of live backup of files and folders on Linux.",
                    ErrorSolution = "Try running the backup job again.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX17", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = " Failed to connect to Client.",
                    ErrorDescription = "This error can occur if the Phoenix agent is disconnected from the Phoenix Cloud.",
                    ErrorSolution = "To resolve the error, restart the Phoenix agent and check the network connectivity.",
                    SelrifenErrorSet = ErrorSet.BACKUP_NETWORK_ERROR
                }
            },

            {
                "PHOENIX19", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "RPC version mismatch.",
                    ErrorDescription = "This error can occur if the RPC payload size exceeds the maximum allowed size.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR
                }
            },

            {
                "PHOENIX23", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to read local file.",
                    ErrorDescription = "Phoenix agent cannot backup the files if the files are: Encrypted; Temp; Locked; Infected.",
                    ErrorSolution = "Exclude these files from backup. Ensure that files configured for backup are not exclusively locked by other applications or processes. ",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX32", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Phoenix administrator has disallowed backup at this time. Retry later.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_ABORTED_ERROR
                }
            },

            {
                "PHOENIX54", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to take snapshot.",
                    ErrorDescription = "The error can occur because of one of the following reasons: The source server is out-of-memory or other system resources. The writer is not operating properly. Ensure that VSS service is running. For more information, see the error log. The specified writer does not exist. An unexpected error. For more information, see Event and Error Handling listed under VSS.",
                    ErrorSolution = "(for Hyper-V hosts): Disable backup(volume checkpoint) in integration service or install integration service on the virtual machine guest operating system and try again.",
                    SelrifenErrorSet = ErrorSet.BACKUP_NETWORK_ERROR
                }
            },

            {
                "PHOENIX64", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Phoenix internal error.",
                    ErrorDescription = " This error can occur if: The files being backed up by the Phoenix agent are deleted or not present at the location. OR In case of the MS-SQL server, if the DB file is directly present on the drive during the backup.",
                    ErrorSolution = "Try running the backup job again.",
                    SelrifenErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR
                }
            },

            {
                "PHOENIX69", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backup successful with errors.",
                    ErrorDescription = "This error can occur if the files are locked by the operating system or other applications while the backup is in progress.",
                    ErrorSolution = "You can ignore the error message. Phoenix skips the files which are in use and locked by the operating system or other applications. Alternatively, you can configure exclusions under the backup content rule.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX72", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed while reading file-system structure.",
                    ErrorDescription = "This error can occur if the file system reports an error during the estimation or backup phase.",
                    ErrorSolution = "To resolve the error, ensure that the file system is healthy with respect to disk space and mount points, and has no disk corruption.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX75", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Administrator canceled the request.",
                    ErrorDescription = "",
                    ErrorSolution = "Trigger a new request (if needed).",
                    SelrifenErrorSet = ErrorSet.BACKUP_ABORTED_ERROR
                }
            },

            {
                "PHOENIX81", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Server not ready. Try later.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR
                }
            },

            {
                "PHOENIX82", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Request not found on Phoenix server, request validation failed.:[Request was no more valid on Phoenix server.]",
                    ErrorDescription = "",
                    ErrorSolution = "To resolve the error, retry the job.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX109", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "RPC method not supported.",
                    ErrorDescription = "This error can occur if you are executing a feature on an unsupported agent.",
                    ErrorSolution = "To resolve the error, upgrade the agent.",
                    SelrifenErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR
                }
            },

            {
                "PHOENIX110", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "The session is invalid.",
                    ErrorDescription = "This error may occur if the Phoenix agent certificate is invalid.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX146", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Requested CloudCache Server does not exist.",
                    ErrorDescription = "This error can occur if you have only configured backup to CloudCache and the CloudCache server has network connection drop for more than 10 minutes due to the following reasons: CloudCache is  not accessible due to a network issue. If the Phoenix agent cannot resolve the CloudCache FQDN.If the hard disk where the CloudCache is set up is removed from the server.",
                    ErrorSolution = "To resolve the error, check network connection from the Phoenix agent to the CloudCache server.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX158", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backup window expired. Restore point not created as the backup could not be completed in the available backup window. The backup will resume in the next scheduled window.",
                    ErrorDescription = "",
                    ErrorSolution = "See, Possible causes for Phoenix backups failing with the backup window expired error.",
                    SelrifenErrorSet = ErrorSet.BACKUP_TIMEOUT_ERROR
                }
            },

            {
                "PHOENIX159", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Some files were unable to be Restored/Backed up.",
                    ErrorDescription = "A job can fail due to one of the following reasons: During Backup: No such file or directory exists. Failed to read file. File Path too long. Unable to read file, Permission denied. During Restore: File Path too long. Unable to write file, Permission denied.",
                    ErrorSolution = "Check if you have the permission to read the backup location. Check if file path is not too long (path limit is 259 characters for a normal path and 450 for unicode path). Check if you have the permission to write on the restore location.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX168", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Phoenix internal error.",
                    ErrorDescription = "This error can occur if: Two virtual disks with the same unique identifier(UID) are attached to the same virtual machine. Virtual machine contains multiple virtual disks that point to the same VMDK file.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX170", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Invalid credentials [ Invalid VCenter/ESXi host credentials (<host_id or vCenter name or ip)].",
                    ErrorDescription = "This error can occur if you change credential for Vcenter/ESX host and then do not add the updated credential to the backup proxy.",
                    ErrorSolution = "To resolve the error, reset the credential. For more information see Add vCenter credentials.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX175", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "There is not enough space on disk for operation.:[Restore operation can't take place due to disk space is not enough. Required space = <value> and available space on disk = <value>].",
                    ErrorDescription = "",
                    ErrorSolution = "Ensure that the destination restore path has sufficient space.",
                    SelrifenErrorSet = ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR
                }
            },

            {
                "PHOENIX183", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Directory is not an absolute path.:[Directory: '<text>' is not an absolute path].",
                    ErrorDescription = "This error can occur if you have provided an incorrect path for restore.",
                    ErrorSolution = "To resolve the error, verify the path provided for the restore location on the Phoenix Management Console.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX184", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Directory could not be created.:[Failed to create directory: '<text>'].",
                    ErrorDescription = "Restore failed because the destination folder could not be created.",
                    ErrorSolution = "Verify the restore destination path manually and then retry the restore again.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX186", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Upload logs job is aborted.",
                    ErrorDescription = "This error can occur if the upload logs job is aborted because another upload logs job is already in progress for the same server. ",
                    ErrorSolution = "Retry the upload logs job after the existing upload logs job completes. For more information, see Logs.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX187", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Phoenix internal error.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX189", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to start a backup for the job because the agent on the server restarted.",
                    ErrorDescription = "This error occurs if Phoenix services restart and the queued and ongoing requests fail.",
                    ErrorSolution = "To resolve the error, trigger a new request.",
                    SelrifenErrorSet = ErrorSet.BACKUP_NETWORK_ERROR
                }
            },

            {
                "PHOENIX194", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = " Operating system failed to start the specified VSS service.:[Failed to start the VSS.] OR Operating system failed to start the specified service.:[Failed to start SQL Writer Service.]",
                    ErrorDescription = "This error occurs if the SQL writer is in an unstable state. To determine the state, run the vssadmin list writers.",
                    ErrorSolution = "To resolve the error: Ensure that the service exists. Check if the service is enabled.",
                    SelrifenErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR
                }
            },

            {
                "PHOENIX199", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Cache quota limit exceeded.",
                    ErrorDescription = "This error can occur if you have only configured backup to cache and the cache server has exceeded the assigned quota.",
                    ErrorSolution = "To resolve the error, check available/allocated quota on the cache server and increase it from the Phoenix Management Console.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX204", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Current timezone could not be fetched/Invalid timezone found on the device.",
                    ErrorDescription = "This error can occur if the timezone has not been set on the device or the device has invalid timezone.",
                    ErrorSolution = "Set a valid timezone on the device and retry the operation. A valid timezone can be in the form of America/Los Angeles, Asia/Kolkata, or UTC on the device. Ensure that you check your device settings and set up a valid timezone based on it.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX205", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Empty source list found. [restore job doesn't have any RP to restore]",
                    ErrorDescription = "",
                    ErrorSolution = "To resolve the error, backup the virtual machine.",
                    SelrifenErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR
                }
            },

            {
                "PHOENIX217", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Phoenix internal error.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX222", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Agent upgrade has failed.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX227", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "For a virtual machine job: Scheduled backup missed. Failed to connect to Backup Proxy in the backup window.",
                    ErrorDescription = "This error can occur if the backup proxy is not connected to Phoenix Cloud during the entire schedule window.",
                    ErrorSolution = "To resolve the error, restart the backup proxy service and check the network connection.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX228", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "For non-virtual machine job: Scheduled backup missed. Failed to connect to client in the backup window.",
                    ErrorDescription = "This error can occur if the File/SQL server client is not connected to Phoenix Cloud during the entire schedule window.",
                    ErrorSolution = "To resolve the error, restart the client service and check the network connection.",
                    SelrifenErrorSet = ErrorSet.BACKUP_GROUP_ERROR
                }
            },

            {
                "PHOENIX229", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to connect to backup proxy or the backup proxy pool was busy.",
                    ErrorDescription = "This error occurs for a Backup Now job if: None of the backup proxies in the pool are connected OR The backup proxy pool is busy to pick up another job as it is already handling backup and restore jobs to its maximum limit.",
                    ErrorSolution = "To resolve the error: Restart the backup proxy service only if the backup proxies are disconnected. If the backup proxy is handling jobs to its maximum limit, wait for the queued jobs to complete and the new to be picked.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX230", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backup job skipped as the scheduled backup window expired. The client was busy processing another job.",
                    ErrorDescription = "This could occur if the scheduled backup could not start since the schedule window expired due to another running job.",
                    ErrorSolution = "Increase the backup window if this issue is frequent.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX231", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Scheduled backup missed. Failed to connect to Backup Proxy or the Backup Proxy pool was busy in the backup window.",
                    ErrorDescription = "This error occurs for a Scheduled job if: None of the backup proxies in the pool are connected OR The backup proxy is handling backups and restore to its maximum limit.",
                    ErrorSolution = "To resolve the error: Restart the backup proxy service. If the backup proxy is handling jobs to its maximum limit, wait for the queued job to complete and the new to be picked.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX233", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Can not start DR restore, No proxy is reachable for the server.",
                    ErrorDescription = "This error can occur if, the cloud proxy is not connected when DR restore is triggered.",
                    ErrorSolution = "To resolve the error, check if cloud proxy and network connection and trigger a new restore request.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX242", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backup job skipped as another log backup job is in progress.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX243", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backup job skipped because previous full or differential backup job failed or canceled.",
                    ErrorDescription = "",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX247", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backup canceled as restore triggered on the same client.",
                    ErrorDescription = "This error occurs if you cancel an ongoing backup request and trigger a restore request.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX248", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backup job skipped as the Pre script execution failed.",
                    ErrorDescription = "This error occurs when you configure to skip backup operation for the pre-backup script execution failure, and the pre-backup script execution fails.",
                    ErrorSolution = "To resolve the error: Ensure that the pre-backup script is not erroneous. Clear the Pre-script execution fails option in the File server backup policy to allow backup execution upon script failure.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX249", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failing backup job as the Pre-script not found at specified location on server.",
                    ErrorDescription = "This error occurs if you configure to skip the backup operation when the pre-backup script is unavailable at the location specified for script execution, and the pre-backup script does not exist at the specified location.",
                    ErrorSolution = "To resolve the error: Ensure that the pre-backup script is available at the location specified for script execution. Clear the Pre-script is not present at the specified location option in the File server backup policy to allow backup execution.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX250", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to start a restore for this queued job because the agent on the server restarted. [Applicable for VMware file-level restore to virtual machine.]",
                    ErrorDescription = " This error occurs, if the Phoenix agent restarts during the file restore operation, the job is not retried as Phoenix does not store any guest OS credential.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR
                }
            },

            {
                "PHOENIX265", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to mount NAS device due to invalid credentials.",
                    ErrorDescription = "This error occurs when the NAS device credentials provided on the Phoenix Management Console do not match actual NAS device credentials because the credentials are changed after the NAS device is configured for backup.",
                    ErrorSolution = "Update the NAS credentials. For more information, see Update NAS device credentials.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX266", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Scheduled backup missed. Failed to connect to HyperV host in the backup window.",
                    ErrorDescription = "This error can occur if the configured host is disconnected from the Phoenix cloud and Phoenix attempts to trigger a scheduled backup job.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_GROUP_ERROR
                }
            },

            {
                "PHOENIX267", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Backupset deleted.",
                    ErrorDescription = "This error occurs when a job for a backup set is in progress and you delete the backup set.",
                    ErrorSolution = "Verify if the backup set is deleted on the server page or using the audit trails.",
                    SelrifenErrorSet = ErrorSet.BACKUP_ABORTED_ERROR
                }
            },

            {
                "PHOENIX289", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to mount NAS device as selected drive letter is already in use.",
                    ErrorDescription = "This error occurs if the drive letter used to map the NAS device is already used by the local disk partition or another network device.",
                    ErrorSolution = "Unmount the drive letter which is getting mapped and try to mount the device with a different drive letter.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX290", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to mount NAS device due to connection time out.",
                    ErrorDescription = "This error occurs when there is a disconnect between NAS proxy and the NAS device. This error occurs only for NFS share.",
                    ErrorSolution = "Check and restore the connectivity between the NAS Proxy and the NAS device.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX291", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to mount NAS device as NFS mount protocol not supported.",
                    ErrorDescription = "This error occurs when you try to map an SMB share with a proxy on Linux or NFS share with a proxy on Windows. This error can occur if Phoenix does not support the SMB/NFS version.",
                    ErrorSolution = "Make sure you map SMB share with a proxy on Windows or map NFS share with a proxy on Linux. Ensure that you are using a support SMB/NFS version.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX292", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to unmount because same mount path is already in use.",
                    ErrorDescription = "Phoenix creates a mount path on the NAS Proxy before mounting the NFS share for backup. If the share fails to mount, the unused mount path continues to reside on the NAS Proxy. During the next backup, if Phoenix fails to flush the old or unused mount path, this error appears. This error occurs only for NFS shares.",
                    ErrorSolution = "Manually delete the old mount paths before the next backup.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX293", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to mount NAS device due to access denied by the server during mount.",
                    ErrorDescription = "If Phoenix does not have the right permissions to access and mount the NAS device on the proxy, this error appears. This error occurs only for NFS shares.",
                    ErrorSolution = "Ensure that Phoenix has the right network permissions to access the NAS device.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX284", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "The server is in an unconfigured state.",
                    ErrorDescription = "This error occurs if the server is not configured for backup.",
                    ErrorSolution = "Ensure that you configure the server with a backup set.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX285", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Log Backup Job skipped for AG as another backup job is in progress on another node.",
                    ErrorDescription = "This error occurs if a scheduled log backup job is skipped due to some ongoing backup job on another node of the availability group.",
                    ErrorSolution = "To resolve this error, retry the log backup after the ongoing backup jobs on the availability group complete.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX286", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Full/Differential Backup Job skipped for AG as another backup job is in progress on another node.",
                    ErrorDescription = "This error occurs if a scheduled full or differential backup job is skipped due to some ongoing backup job on another node of the availability group.",
                    ErrorSolution = "To resolve this error, retry the log backup after the ongoing backup jobs on the availability group complete.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX297", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Invalid location provided for restore operation OR Invalid location encountered for free space calculation [Free space calculation failed for invalid location] OR Invalid location encountered for free space calculation [Restore standby directory path is invalid].",
                    ErrorDescription = "This error can occur if an invalid location is provided for the restore operation.",
                    ErrorSolution = "Ensure that you provide a valid location to restore the data.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX299", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Folders configured for backup are not found on the server.",
                    ErrorDescription = "This error can occur if no folders from the policy can be found on the server for backup.",
                    ErrorSolution = "Please remove misconfigured/non-existent folders from the policy.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX300", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Scheduled backup missed. Failed to connect to NAS proxy in the backup window.",
                    ErrorDescription = "This error can occur if the NAS proxy is offline or the Phoenix service is not running on the NAS proxy during the entire schedule window.",
                    ErrorSolution = "To resolve the error, restart the Phoenix service and check the network connection.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR
                }
            },

            {
                "PHOENIX304", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "No File Restored.",
                    ErrorDescription = "This error can occur if files are not restored during the restore operation. Phoenix agent marks the job as failed.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_MEDIA_IO_ERROR
                }
            },

            {
                "PHOENIX305", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Disk I/O Error or no free disk space.",
                    ErrorDescription = "This error can occur if the disk has I/O error or there is no free disk space available on Windows/Linux server.",
                    ErrorSolution = "Ensure there are no storage issues on the disk such as availability of free disk space or I/O errors.",
                    SelrifenErrorSet = ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR
                }
            },

            {
                "PHOENIX306", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "NAS Share configuration is incorrect.",
                    ErrorDescription = "This error can occur if the path of the SMB NAS share is incorrect.",
                    ErrorSolution = "To resolve this error, enter only the share name without the share path for the SMB NAS share. For example, for the following NAS share path, enter only SHARE1 as the NAS name: \\\\SERVER01\\SHARE1",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },

            {
                "PHOENIX315", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed to Map Drive",
                    ErrorDescription = "This error can occur if the mapping of the UNC share fails. The mapping of the UNC share may fail if you configure the drive with a letter that is already in use or provide incorrect credentials of the UNC share.",
                    ErrorSolution = "To resolve this error, ensure that you do not configure the UNC share with a drive letter that already exists in the system. Also, provide valid credentials of the UNC share in the configuration command.  For example, in the following configuration command, ensure that the Z drive is not already configured as the mounted drive, and provide the valid username and password of the UNC share. PhoenixControl.exe configure_unc_share Z \\\\<share>\\test <username> <password>",
                    SelrifenErrorSet = ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR
                }
            },

            {
                "PHOENIX318", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Failed current retriable backup job, as new backup job is queued for same backupset.",
                    ErrorDescription = "This error can occur if a backup job for a backup set fails and attempts a backup retrial operation, and another backup job of the same backup type such as a full, differential or log for the same backup set is scheduled for execution. In such a case, the full and differential backups are purged by the incoming full or differential backup of the same backup set, however, the log backups are purged by only the log backups of the same backup set.",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_BUSY_ERROR
                }
            },

            {
                "PHOENIX322", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "Scanner error.",
                    ErrorDescription = "If the file server backups fail with PHOENIX322 error, see the following article for more information: https://docs.talrono.com/Knowledge_Base/Phoenix/Troubleshooting/File_Server_backups_from_Linux_server_fail_with_Phoenix322_error",
                    ErrorSolution = "Contact Talrono Support.",
                    SelrifenErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR
                }
            },

            {
                "PHOENIX336", new PhoenixAdditionalErrorDto()
                {
                    ErrorMessage = "No drive is configured for backup.",
                    ErrorDescription = "This error can occur if all the shares (drives) are added to the Exclude subfolders list in the content rule.",
                    ErrorSolution = "To resolve this error, ensure that you do not add all the shares(drives) to the Exclude subfolders list.",
                    SelrifenErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR
                }
            },


        };

        /// <summary>
        /// Returns the record for the given code, or the fallback record when the code is not a
        /// key. Any non-null string therefore gives a non-null result, as long as the fallback
        /// entry is still in the map. A null argument makes Dictionary.TryGetValue throw
        /// ArgumentNullException, so callers must check for null themselves. Matching is exact and
        /// case-sensitive, so a caller should pass the code exactly as it is stored, for example
        /// "PHOENIX23". The method only reads the dictionary. It is safe to call from several
        /// threads at once only while no other code is changing the map.
        /// </summary>
        public static PhoenixAdditionalErrorDto GetPhoenixAdditionalErrorInfo(string proprietaryErrorCode)
        {
            // Declared without a value because TryGetValue always assigns it. On a hit it holds
            // the stored record. On a miss it holds the type's default value, which is replaced on
            // the next step before anything reads it.
            PhoenixAdditionalErrorDto errorTooltip;
            // TryGetValue finds the key and fetches its value in one hash lookup, instead of
            // calling ContainsKey and then the indexer. For example, "PHOENIX4" is found and
            // returns the record whose category is BACKUP_FILE_IO_ERROR, skipping the fallback
            // branch. "PHOENIX999" is not found, so the condition is true and the fallback branch
            // runs.
            if (!BackupErrorCodesMap.TryGetValue(proprietaryErrorCode, out errorTooltip))
            {
                // This uses the indexer and not TryGetValue, so it depends on the map still
                // holding an entry under the fallback key. If that entry were removed at run time,
                // this line would throw KeyNotFoundException. Continuing the example, "PHOENIX999"
                // gets the record with the message "Phoenix internal error." and the category
                // BACKUP_SOFTWARE_ERROR.
                errorTooltip = BackupErrorCodesMap[Const.UnknownErrorCodeName];
            }
            // At this point the variable holds either the record for the matched code or the
            // fallback record. Neither path can leave it null unless a null value was stored in
            // the map.
            return errorTooltip;
        }
    }
}
