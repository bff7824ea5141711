using Selrifen.ManagedAPI;
using DataProtector.ServerCommandPlugin.Entities;
using DataProtector.ServerCommandPlugin.Enums;
using DataProtector.ServerCommandPlugin.Strategies.Datamining;
using System.Data.SQLite;
using DataProtector.ServerCommandPlugin.Constants;
using DataProtector.ServerCommandPlugin.Helpers;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// One cached entry per session name, holding that session's recorded state.
    /// </summary>
    internal class SessionCacheItem
    {
        public string SessionName { get; set; }
        public SessionState SessionState { get; set; }
    }
}
