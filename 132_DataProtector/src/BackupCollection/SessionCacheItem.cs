/*
 * Holds one session's name together with its SessionState value.
 */
using Selrifen.ManagedAPI;
using System.Data.SQLite;

namespace DataProtector.BackupCollection
{
    internal class SessionCacheItem
    {
        public string SessionName { get; set; }
        public SessionState SessionState { get; set; }
    }
}
