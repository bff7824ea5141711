using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Factories
{
    internal class ErrorEventMessageFactory
    {
        /// <summary>
        /// Order matters: FindErrorByText returns the first pattern that matches, so a broad
        /// pattern placed earlier hides any later, narrower one. Patterns are regular expressions,
        /// so characters such as '.', '(', '[' and '{' are special unless escaped. Several texts
        /// appear more than once with different categories, and only the first of each can ever be
        /// returned. The first argument is passed through to the result and plays no part in
        /// matching.
        /// </summary>
        private static readonly EventMessage[] ProprietaryEventMessages = {
            new EventMessage(null, @"vCenter(.+)is disconnected. Check the availability of the vCenter.", ErrorSet.Unknown),
            new EventMessage(null, @"(.+)Reason: Could not open a connection(.+)", ErrorSet.Unknown),
            new EventMessage(null, @"(.+)com.vmware.vim25.DuplicateName(.+)", ErrorSet.Failed),
            new EventMessage(null, @"An entity being protected was not found in the global entity hierarchy", ErrorSet.Misconfigured),
            new EventMessage("3014", @"Insufficient permissions in the host operating system", ErrorSet.Misconfigured),
            new EventMessage(null, @"Unable to access file since it is locked", ErrorSet.LockedFile),
            new EventMessage(null, @"Connection failure during the call GetAgentInfo", ErrorSet.Misconfigured),
            new EventMessage(null, @"The operation is not allowed in the current state.", ErrorSet.Misconfigured),
            new EventMessage(null, @"Not in assigned Snapshot Window. Snapshot Window starts at", ErrorSet.Misconfigured),
            new EventMessage(null, @"No previous full backup snapshot found", ErrorSet.Misconfigured),
            new EventMessage(null, @"(.+)Timeout(.+)connect failed in tcp_connect\(\)", ErrorSet.Misconfigured),
            new EventMessage(null, @"(.+)Cannot complete login due to an incorrect user name or password", ErrorSet.Misconfigured),
            new EventMessage("13", @"You do not have access rights to this file", ErrorSet.Misconfigured),
            new EventMessage(null, @"Unable to communicate with the remote host, since it is disconnected", ErrorSet.Unknown),
            new EventMessage(null, @"Failed to initialize the task state", ErrorSet.Misconfigured),
            new EventMessage(null, @"Unable to quiesce VM for app-consistent job", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"The session is not authenticated", ErrorSet.Misconfigured),
            new EventMessage(null, @"Cannot read bytes, stream not found", ErrorSet.MissingFileOrFolder),
            new EventMessage(null, @"An error occurred while saving the snapshot: Failed to quiesce the virtual machine", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"(.+)Connection refused(.+)connect failed in tcp_connect\(\)", ErrorSet.Unknown),
            new EventMessage(null, @"Virtual machine is configured to use a device that prevents the snapshot operation", ErrorSet.Misconfigured),
            new EventMessage(null, @"An error occurred while quiescing the virtual machine. See the virtual machine's event log for details.", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"RPC call FetchVolumeSnapshotInfo timed out", ErrorSet.Cancelled),
            new EventMessage(null, @"No attribute information available from call to volume-get-iter", ErrorSet.Misconfigured),
            new EventMessage(null, @"The VM needs to be powered on", ErrorSet.Misconfigured),
            new EventMessage(null, @"VM not found", ErrorSet.Misconfigured),
            new EventMessage(null, @"(.+)No route to host(.+)connect failed in tcp_connect\(\)", ErrorSet.Unknown),
            new EventMessage(null, @"Timeout while communicating with the server", ErrorSet.Cancelled),
            new EventMessage(null, @"Wait Task timed out due to inactivity", ErrorSet.Cancelled),
            new EventMessage(null, @"Could not get metadata for writer SqlServerWriter", ErrorSet.Misconfigured),
            new EventMessage(null, @"Backup up of VMs with physical RDM disks is not supported", ErrorSet.Misconfigured),
            new EventMessage(null, @"Detected an invalid snapshot configuration.", ErrorSet.Misconfigured),
            new EventMessage(null, @"Unable to quiesce VM using VMware tools for an app-consistent job", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"RPC call GetAgentInfo timed out", ErrorSet.Cancelled),
            new EventMessage(null, @"Database not found on local system: {instance=", ErrorSet.Misconfigured),
            new EventMessage(null, @"Error in listing agent processes for cohesity_windows_agent in VM(.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage("21036749815809", @"NBD_ERR_DISKLIB", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage("3444563771394", @"Inconsistency detected in previous backup, please trigger full backup", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"NBD_ERR_INSUFFICIENT_RESOURCES", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"(.+)Permission to perform this operation was denied(.+)", ErrorSet.Misconfigured),
            new EventMessage(null, @"(.+)Name or service not known(.+)getaddrinfo failed in tcp_connect\(\)", ErrorSet.Unknown),
            new EventMessage(null, @"Writer MSMQ Writer (MSMQ) returned failure code, state = (.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"Clone dir failed", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"Writing to vm-config.xml failed", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"The operation is not allowed in the current state of the host.", ErrorSet.Misconfigured),
            new EventMessage(null, @"Connection failure to (.+) during the call GetAgentInfo", ErrorSet.Misconfigured),
            new EventMessage(null, @"Failed to find LVM version installed on system.", ErrorSet.Misconfigured),
            new EventMessage(null, @"(.+)Service Unavailable \(Failed to connect to endpoint:(.+)", ErrorSet.Unknown),
            new EventMessage(null, @"Unsupported virtual disk (.+) with type: (.+)", ErrorSet.Misconfigured),
            new EventMessage(null, @"A general system error occurred(.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"Error while reading data - (.+): RPC call ReadVolume timed out", ErrorSet.MissingFileOrFolder),
            new EventMessage(null, @"Error while reading data -(.+)File::Initialize() failed in CreateFile : (.+) : The system cannot find the file specified", ErrorSet.MissingFileOrFolder),
            new EventMessage(null, @"Error in listing agent processes for cohesity_windows_agent in VM(.+)The operation is not allowed in the current state(.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"Deletion of stale VM snapshot failed with error: A general system error occurred: (.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"Unknown error", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"No databases found for SQL backup", ErrorSet.Misconfigured),
            new EventMessage(null, @"NBD_ERR_NETWORK_CONNECT", ErrorSet.Unknown),
            new EventMessage(null, @"Cannot connect to the host", ErrorSet.Unknown),
            new EventMessage(null, @"An error occurred while saving the snapshot: Exceeded the maximum number of permitted snapshots", ErrorSet.Misconfigured),
            new EventMessage(null, @"(.+) \([item: (.+), type: (.+)]\) is using version (.+) which is not supported.", ErrorSet.Misconfigured),
            new EventMessage(null, @"Writer (.+) returned failure code, state = (.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"RPC call QuerySQLBackupsetTable timed out", ErrorSet.Cancelled),
            new EventMessage(null, @"VM (.+) ([item: (.+), type: (.+)]) is using version (.+) which is not supported", ErrorSet.Misconfigured),
            new EventMessage(null, @"Cannot find any eligible backup source for this run", ErrorSet.Misconfigured),
            new EventMessage(null, @"Cannot delete the agent dir (.+) on VM [item: (.+), type: VirtualMachine](.+)A general system error occurred: vix error codes = (.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"Another task is already in progress", ErrorSet.Misconfigured),
            new EventMessage(null, @"VM (.+) ([item: (.+), type: (.+)]) is using version (.+) which is not supported", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"VM (.+) ([item: (.+), type: (.+)]) is using version (.+) which is not supported.", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"(.+) creation failed", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"Unable to access file snapshot", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"The session is not authenticated", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage(null, @"VM (.+) ([item: (.+), type: (.+)]) is using version (.+) which is not supported.", ErrorSet.Misconfigured),
            new EventMessage(null, @"Database not found on local system: {instance=(.+), db_id=(.+), create_date=(.+)", ErrorSet.Misconfigured),
            new EventMessage(null, @"An entity being protected was not found in the global entity hierarchy", ErrorSet.Misconfigured),
            new EventMessage(null, @"Insufficient free space for taking VM snapshot on the following datastores:", ErrorSet.Misconfigured),
            new EventMessage(null, @"Connection failure to (.+) during the call: (.+)", ErrorSet.AplicationConsistentSnapshot),
            new EventMessage("4", @"VM with name (.+) already exist under the parent:", ErrorSet.Misconfigured),
        };

        public EventMessage FindErrorByText(string text)
        {
            // A null, empty or whitespace-only message never matches and yields null rather than a
            // category.
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            foreach (var msg in ProprietaryEventMessages)
            {
                // Matching is case-insensitive and unanchored, so a pattern only needs to occur
                // somewhere in the text. Each call compiles the pattern through the static Regex
                // cache. Entries with no search text are skipped.
                if (msg.ErrorSearchText != null && System.Text.RegularExpressions.Regex.IsMatch(text, msg.ErrorSearchText, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    return msg;
                }
            }

            // No pattern matched, so the caller receives null and must supply its own default.
            return null;
        }
    }
}
