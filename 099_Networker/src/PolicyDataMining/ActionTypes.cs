using Selrifen.ManagedAPI;

namespace Networker.PolicyDataMining
{
    /// <summary>
    /// Types of the actions of a NetWorker workflow, by the action type text nsradmin reports; an unlisted type
    /// naming a backup is UnknownBackup.
    /// </summary>
    public enum ActionTypes
    {
        Unknown,
        [StringValue("backup")]
        Backup,
        [StringValue("server backup")]
        ServerBackup,
        [StringValue("NMC server backup")]
        NMCServerBackup,
        UnknownBackup
    }
}
