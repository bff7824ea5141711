/*
 * Maps free-text error messages from backup events to ErrorSet categories. A fixed table of
 * EventMessage entries pairs search text with a category, and a few entries also carry a code
 * string. FindErrorByText walks the table in order and returns the first entry whose
 * ErrorSearchText matches the message as a case-insensitive regular expression. It returns null
 * when the text is blank or nothing matches.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Factories
{
    /// <summary>
    /// Holds only static data, so every instance gives the same answer for the same text.
    /// </summary>
    internal class ErrorEventMessageFactory
    {
        /// <summary>
        /// Order is the matching priority, because lookup stops at the first hit: a text such as
        /// "VM web01 ([item: vm-1, type: VirtualMachine]) is using version vmx-04 which is not
        /// supported." is caught by the earlier generic "(.+) \(\[item: ..." entry as a
        /// configuration error before any of the later "VM (.+) ..." variants are tried. The search
        /// texts are regular expressions: an unescaped dot matches any character, \( and \) match
        /// literal brackets, and (.+) needs at least one character, so a pattern that begins with
        /// (.+) does not match text starting with the words after it.
        /// </summary>
        private static readonly EventMessage[] ProprietaryEventMessages = {
            new EventMessage(null, @"vCenter(.+)is disconnected. Check the availability of the vCenter.", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"(.+)Reason: Could not open a connection(.+)", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"(.+)com.vmware.vim25.DuplicateName(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage("3014", @"Insufficient permissions in the host operating system", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Unable to access file since it is locked", ErrorSet.BACKUP_FILE_LOCKED_ERROR),
            new EventMessage(null, @"Connection failure during the call GetAgentInfo", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"The operation is not allowed in the current state.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Not in assigned Snapshot Window. Snapshot Window starts at", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"No previous full backup snapshot found", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"(.+)Timeout(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"(.+)Cannot complete login due to an incorrect user name or password", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage("13", @"You do not have access rights to this file", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Unable to communicate with the remote host, since it is disconnected", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"Failed to initialize the task state", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Unable to quiesce VM for app-consistent job", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"The session is not authenticated", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Cannot read bytes, stream not found", ErrorSet.BACKUP_FILE_IO_ERROR),
            new EventMessage(null, @"An error occurred while saving the snapshot: Failed to quiesce the virtual machine", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)Connection refused(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"Virtual machine is configured to use a device that prevents the snapshot operation", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"An error occurred while quiescing the virtual machine. See the virtual machine's event log for details.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"RPC call FetchVolumeSnapshotInfo timed out", ErrorSet.BACKUP_ABORTED_ERROR),
            new EventMessage(null, @"No attribute information available from call to volume-get-iter", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"The VM needs to be powered on", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"VM not found", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"(.+)No route to host(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"Timeout while communicating with the server", ErrorSet.BACKUP_ABORTED_ERROR),
            new EventMessage(null, @"Wait Task timed out due to inactivity", ErrorSet.BACKUP_ABORTED_ERROR),
            new EventMessage(null, @"Could not get metadata for writer SqlServerWriter", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Backup up of VMs with physical RDM disks is not supported", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Detected an invalid snapshot configuration.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Unable to quiesce VM using VMware tools for an app-consistent job", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"RPC call GetAgentInfo timed out", ErrorSet.BACKUP_ABORTED_ERROR),
            new EventMessage(null, @"Database not found on local system: {instance=", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Error in listing agent processes for cohesity_windows_agent in VM(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage("21036749815809", @"NBD_ERR_DISKLIB", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage("3444563771394", @"Inconsistency detected in previous backup, please trigger full backup", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"NBD_ERR_INSUFFICIENT_RESOURCES", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)Permission to perform this operation was denied(.+)", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"(.+)Name or service not known(.+)getaddrinfo failed in tcp_connect\(\)", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"Writer MSMQ Writer (MSMQ) returned failure code, state = (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Clone dir failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Writing to vm-config.xml failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"The operation is not allowed in the current state of the host.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Connection failure to (.+) during the call GetAgentInfo", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Failed to find LVM version installed on system.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"(.+)Service Unavailable \(Failed to connect to endpoint:(.+)", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"Unsupported virtual disk (.+) with type: (.+)", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"A general system error occurred(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Error while reading data - (.+): RPC call ReadVolume timed out", ErrorSet.BACKUP_FILE_IO_ERROR),
            new EventMessage(null, @"Error while reading data -(.+)File::Initialize\(\) failed in CreateFile : (.+) : The system cannot find the file specified", ErrorSet.BACKUP_FILE_IO_ERROR),
            new EventMessage(null, @"Error in listing agent processes for cohesity_windows_agent in VM(.+)The operation is not allowed in the current state(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Deletion of stale VM snapshot failed with error: A general system error occurred: (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Unknown error", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"No databases found for SQL backup", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"NBD_ERR_NETWORK_CONNECT", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"Cannot connect to the host", ErrorSet.BACKUP_UNKNOWN_ERROR),
            new EventMessage(null, @"An error occurred while saving the snapshot: Exceeded the maximum number of permitted snapshots", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"(.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Writer (.+) returned failure code, state = (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"RPC call QuerySQLBackupsetTable timed out", ErrorSet.BACKUP_ABORTED_ERROR),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Cannot find any eligible backup source for this run", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Cannot delete the agent dir (.+) on VM \[item: (.+), type: VirtualMachine\](.+)A general system error occurred: vix error codes = (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Another task is already in progress", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+) creation failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Unable to access file snapshot", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"The session is not authenticated", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported.", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Database not found on local system: {instance=(.+), db_id=(.+), create_date=(.+)", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Insufficient free space for taking VM snapshot on the following datastores:", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, @"Connection failure to (.+) during the call: (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage("4", @"VM with name (.+) already exist under the parent:", ErrorSet.BACKUP_CONFIGURATION_ERROR),
        };

        /// <summary>
        /// Returns the matching entry itself rather than just its category, so callers get the
        /// whole entry. The text is matched as given, with no trimming or other change.
        /// </summary>
        public EventMessage FindErrorByText(string text)
        {
            // Null, empty or whitespace-only text never reaches the regex engine and yields null.
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            // Entries are checked in array order and the loop ends at the first match. For
            // example, "The session is not authenticated" appears twice; its first entry is a
            // configuration error, so that category is the one returned for such text.
            foreach (var msg in ProprietaryEventMessages)
            {
                // An entry whose ErrorSearchText is null is passed over. IgnoreCase lets "vm not
                // found" match the "VM not found" entry. Matching is unanchored, so the text only
                // has to contain a match; "Source VM not found on host" hits the same entry.
                if (msg.ErrorSearchText != null && System.Text.RegularExpressions.Regex.IsMatch(text, msg.ErrorSearchText, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    return msg;
                }
            }

            // Null here means no entry matched. The same value is returned for blank text, so
            // callers cannot tell the two cases apart.
            return null;
        }
    }
}
