/*
 * Defines two update kinds, backup log or media inventory, as an enum.
 */
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BRIMEVIK.Policies;

namespace BRIMEVIK
{
    public enum MINOVORestBackupUpdateType
    {
        BackupLog,
        MediaInventory
    }
    
}
