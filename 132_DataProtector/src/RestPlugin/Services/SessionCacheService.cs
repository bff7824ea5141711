using DataProtector.Api.Models;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Services
{
    /// <summary>
    /// 
    /// Description:
    /// 
    /// The purpose of this service is to assist the session caching. We must avoid to import
    /// session already persisted several times. sessions are not removed from the cache.
    /// In the current implementation, the cache has to be cleaned up manually once per month (until the DP DB is pruned),
    /// otherwise this will end up consuming a lot of database space.
    /// 
    /// </summary>
    internal class SessionCacheService : ICacheService
    {
        /// <summary>
        /// Null until Init is called; every other member needs Init to have run first.
        /// </summary>
        private SessionCache _sessionCache;

        public void Dispose()
        {
            _sessionCache.Dispose();
        }

        public void Init(string rawCapturePath)
        {
            // Gets the shared instance for this capture path and initializes it.
            _sessionCache = SessionCache.GetInstance(rawCapturePath, isPostCommitCall: false);
            _sessionCache.Initialize();
        }

        public void Persist()
        {
            // After writing to the database the cache is marked valid with status 1.
            _sessionCache.UpdateDbCache();
            _sessionCache.SetCacheStatusParameter(SessionCache.IsCacheValidStatusParameter, 1);
        }

        public void Set(SessionItem sessionItem, SessionState sessionState)
        {
            // We are either inserting or updating a session as cachable/incomplete.
            _sessionCache.AddOrUpdateCacheItem(new SessionCacheItem { SessionName = sessionItem.SessionId(), SessionState = sessionState });
        }

        public bool IsCached(TargetItem targetItem)
        {
            // Any cached entry counts, committed or incomplete.
            return _sessionCache[targetItem.Id()] != null;
        }

        public List<SessionCacheItem> GetItems()
        {
            return _sessionCache.GetItems();
        }

        public bool IsCommitted(SessionItem b)
        {
            var sessionCacheItem = _sessionCache[b.SessionId()];
            // A session missing from the cache is not committed.
            if (sessionCacheItem == null) return false;

            return sessionCacheItem.SessionState == SessionState.Committed;
        }
    }
}
