/*
 * Thrown by GetBackupServer when the application server returns no server for the requested id.
 */
using System;

namespace Selrifen.WebApi.Helpers.Exceptions
{
    public class BackupServerNotFoundException : Exception
    {
        public BackupServerNotFoundException() : base("Backup Server not found.")
        {
        }
    }
}
