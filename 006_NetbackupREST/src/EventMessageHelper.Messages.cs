namespace NetbackupREST
{
    using System.Collections.Generic;
    using Selrifen.ManagedAPI;

    /// <summary>
    /// The plug-in's message database: the text of each NetBackup status code a job ends with, and
    /// the error set it counts under. A code not here is reported by its number alone.
    /// </summary>
    public partial class EventMessageHelper
    {
        static EventMessageHelper()
        {
            NetbackupProprietaryMessagesDict = new Dictionary<long, NetbackupProprietaryMessage>
            {
                { 1, new NetbackupProprietaryMessage("the requested operation was partially successful", ErrorSet.BACKUP_FILE_BUSY_ERROR) },
                { 2, new NetbackupProprietaryMessage("none of the requested files were backed up", ErrorSet.BACKUP_FILE_IO_ERROR) },
                { 6, new NetbackupProprietaryMessage("the backup failed to back up the requested files", ErrorSet.BACKUP_FILE_IO_ERROR) },
                { 13, new NetbackupProprietaryMessage("file read failed", ErrorSet.BACKUP_FILE_IO_ERROR) },
                { 14, new NetbackupProprietaryMessage("file write failed", ErrorSet.BACKUP_FILE_IO_ERROR) },
                { 24, new NetbackupProprietaryMessage("socket write failed", ErrorSet.BACKUP_NETWORK_ERROR) },
                { 25, new NetbackupProprietaryMessage("cannot connect on socket", ErrorSet.BACKUP_NETWORK_ERROR) },
                { 40, new NetbackupProprietaryMessage("network connection broken", ErrorSet.BACKUP_NETWORK_ERROR) },
                { 41, new NetbackupProprietaryMessage("network connection timed out", ErrorSet.BACKUP_TIMEOUT_ERROR) },
                { 42, new NetbackupProprietaryMessage("network read failed", ErrorSet.BACKUP_NETWORK_ERROR) },
                { 46, new NetbackupProprietaryMessage("server not allowed access", ErrorSet.BACKUP_CONFIGURATION_ERROR) },
                { 48, new NetbackupProprietaryMessage("client hostname could not be found", ErrorSet.BACKUP_NETWORK_ERROR) },
                { 50, new NetbackupProprietaryMessage("client process aborted", ErrorSet.BACKUP_ABORTED_ERROR) },
                { 54, new NetbackupProprietaryMessage("timed out connecting to client", ErrorSet.BACKUP_TIMEOUT_ERROR) },
                { 58, new NetbackupProprietaryMessage("can't connect to client", ErrorSet.BACKUP_NETWORK_ERROR) },
                { 59, new NetbackupProprietaryMessage("access to the client was not allowed", ErrorSet.BACKUP_CONFIGURATION_ERROR) },
                { 69, new NetbackupProprietaryMessage("invalid filelist specification", ErrorSet.BACKUP_CONFIGURATION_ERROR) },
                { 71, new NetbackupProprietaryMessage("none of the files in the file list exist", ErrorSet.BACKUP_CONFIGURATION_ERROR) },
                { 84, new NetbackupProprietaryMessage("media write error", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                { 96, new NetbackupProprietaryMessage("unable to allocate new media for backup, storage unit has none available", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) },
                { 150, new NetbackupProprietaryMessage("termination requested by administrator", ErrorSet.BACKUP_ABORTED_ERROR) },
                { 156, new NetbackupProprietaryMessage("snapshot error encountered", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                { 196, new NetbackupProprietaryMessage("client backup was not attempted because backup window closed", ErrorSet.BACKUP_WINDOW_ERROR) },
                { 213, new NetbackupProprietaryMessage("no storage units available for use", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) },
                { 219, new NetbackupProprietaryMessage("the required storage unit is unavailable", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) },
                { 239, new NetbackupProprietaryMessage("the specified client does not exist in the specified policy", ErrorSet.BACKUP_CONFIGURATION_ERROR) },
                { 800, new NetbackupProprietaryMessage("resource request failed", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) },
                { 2074, new NetbackupProprietaryMessage("Disk volume is down", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) },
                { 2106, new NetbackupProprietaryMessage("Disk storage server is down", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR) },
            };
        }
    }
}
