/*
 * Keeps session cache entries in a process-local list as a stand-alone ICacheService. Entries
 * exist only for the object's lifetime, because Init, Persist and Dispose do nothing. Lookups
 * match a target's Id() or a session's SessionId() against SessionName by ordinal compare.
 */
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;
using System.Linq;
using DataProtector.BackupCollection;

namespace DataProtector.RestPlugin.Services
{
    /// <summary>
    /// 
    /// Description:
    /// 
    /// The purpose of this service is to alternate between SessionCacheService (database semicolon based) and memory cache service (no semilocon suitable)..
    /// 
    /// </summary>
    internal class MemoryCacheService : ICacheService
    {
        private List<SessionCacheItem> _sessionCacheItems = new List<SessionCacheItem>();

        public void Dispose()
        {

        }

        public List<SessionCacheItem> GetItems()
        {
            // Returns a new list, so callers can add or remove entries without changing the cache.
            // The items themselves are shared.
            return _sessionCacheItems.ToList<SessionCacheItem>();
        }

        public void Init(string rawCapturePath)
        {

        }

        public bool IsCached(TargetItem targetItem)
        {
            foreach (var cachedSession in _sessionCacheItems)
            {
                if (targetItem.Id().CompareTo(cachedSession.SessionName) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsCommitted(SessionItem b)
        {
            foreach (var sessionCacheItem in _sessionCacheItems)
            {
                // Only the first entry with this name decides the answer. An unknown session reads
                // as not committed.
                if (b.SessionId().CompareTo(sessionCacheItem.SessionName) == 0)
                    return sessionCacheItem.SessionState == SessionState.Committed;
            }

            return false;
        }

        public void Persist()
        {
        }

        /// <summary>
        /// Replaces rather than duplicates. Example: Set(s, Incomplete) and then Set(s, Committed)
        /// leaves one entry for s, and IsCommitted(s) returns true.
        /// </summary>
        public void Set(SessionItem b, SessionState sessionState)
        {
            SessionCacheItem existingSessionItem = null;
            foreach (var sessionCacheItem in _sessionCacheItems)
            {
                // The loop does not stop early, so if the list ever held duplicates, the last
                // match is the one removed.
                if (b.SessionId().CompareTo(sessionCacheItem.SessionName) == 0)
                    existingSessionItem = sessionCacheItem;
            }

            if (existingSessionItem != null)
            {
                _sessionCacheItems.Remove(existingSessionItem);
            }

            _sessionCacheItems.Add(
                new SessionCacheItem
                {
                    SessionName = b.SessionId(),
                    SessionState = sessionState,
                });
        }
    }
}
