/*
 * These event records pair a backup or recovery object with its log list, and backup events also
 * carry their snapshot list. All three types are marked [Serializable].
 */
using Selrifen.CPMAws.Api.Model;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;

namespace Selrifen.CPMAws.Mappers.Model
{
    [Serializable]
    public class CpmEvent
    {
        public List<CpmLog> Logs { get; set; }
    }

    [Serializable]
    public class CpmRecoveryEvent : CpmEvent
    {
        public CpmRecovery RecoveryObject { get; set; }
    }
    
    [Serializable]
    public class CpmBackupEvent : CpmEvent
    {
        public Backup BackupObject { get; set; }
        public List<BackupSnapshot> BackupSnapshot { get; set; }
    }
}
