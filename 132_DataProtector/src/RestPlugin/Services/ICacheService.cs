/*
 * Disposable cache of session processing states: initialized with a raw capture path, set per
 * session item with a SessionState, queried per target or session, and persisted on request.
 */
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Services
{
    internal interface ICacheService : IDisposable
    {
        void Init(string rawCapturePath);

        void Persist();

        void Set(SessionItem sessionItem, SessionState sessionState);
      
        bool IsCached(TargetItem targetItem);

        List<BackupCollection.SessionCacheItem> GetItems();

        bool IsCommitted(SessionItem b);
    }
}
