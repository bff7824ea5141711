using System;
using BC = DataProtector.BackupCollection;
using M = DataProtector.ServerCommandPlugin.Models;

namespace DataProtector.ServerCommandPlugin.Services
{ 
    /// <summary>
    /// Сервис над SessionCache, позволяет отрегулировать сохранение состояний сессий в кеше в зависимости от их состояния
    /// и диапазона дат сбора.
    /// </summary>
    /// <param name="sessionCache">
    /// Класс кэширования ранее обработанных сессий
    /// </param>
    class SessionCacheService
    {
        BC.SessionCache _sessionCache;

        public SessionCacheService(BC.SessionCache sessionCache)
        {
            _sessionCache = sessionCache;
        }

        /// <summary>
        /// Добавление сессии в кеш ранее процессированных сессий
        /// </summary>
        /// <param name="sessionName">
        /// Имя сессии
        /// </param>
        /// <param name="sessionState">
        /// Состояния сессии
        /// </param>
        public void AddOrUpdateSessionCacheItem(string sessionName, BC.SessionState sessionState)
        {
            _sessionCache.AddOrUpdateCacheItem(new BC.SessionCacheItem()
            {
                SessionName = sessionName,
                SessionState = sessionState
            });
        }

        /// <summary>
        /// Проверка состояния сессии в кеше ранее обработанных сессий
        /// </summary>
        /// <param name="session">
        /// Экземпляр класса с данными сессии
        /// </param>
        /// <param name="jobParameters">
        /// Параметры сбора, в том числе диапазон дат
        /// </param>
        /// <returns>
        /// Булевый результат, можно обрабатывать сессию или нет.
        /// </returns>
        public bool CheckSessionStateInCache(BC.SessionData session, M.JobParameters jobParameters)
        {
            // Returns false only when the session is already cached, lies wholly outside the
            // collection window, and its cached state is FirstUpdateIgnored or Committed; every
            // other case, including a session missing from the cache, lets it be processed.
            var sessionCacheItem = _sessionCache[session.Name];
            // A session with either end inside the window is always processed again, whatever its
            // cached state.
            if (sessionCacheItem != null
                && !IsInUpdateDateRange(session, jobParameters))
            {
                if (sessionCacheItem.SessionState == BC.SessionState.FirstUpdateIgnored ||
                    sessionCacheItem.SessionState == BC.SessionState.Committed)
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsInUpdateDateRange(BC.SessionData session, M.JobParameters jobParameters)
        {
            // ToSelrifenDate gives milliseconds, so dividing by 1000 brings both bounds to Unix
            // seconds to match StartTimeUnix and EndTimeUnix.
            long fromUtcUnixTime = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(jobParameters.FromDateUtc) / 1000;
            long toUtcUnixTime = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(jobParameters.ToDateUtc) / 1000;

            // Both bounds are inclusive, and a session counts as in range if its start or its end
            // falls inside; a session that starts before the window and ends after it matches
            // neither test.
            return (session.EndTimeUnix >= fromUtcUnixTime && session.EndTimeUnix <= toUtcUnixTime)
                || (session.StartTimeUnix >= fromUtcUnixTime && session.StartTimeUnix <= toUtcUnixTime);
        }
        /// <summary>
        /// Добавление сессии в кеш ранее обработанных сессий
        /// </summary>
        /// <param name="session">
        /// Экземпляр класса с данными сессии
        /// </param>
        /// <param name="dateRange">
        /// Диапазон дат сбора
        /// </param>
        public void AddSessionToCache(BC.SessionData session, Tuple<DateTime, DateTime> dateRange)
        {
            // The status is compared as an exact, case-sensitive string, so any other spelling
            // falls through to the date-based branches.
            if (session.Status == "In Progress")
            {
                // A running session is stored as Incomplete whatever its dates, so the check never
                // skips it as FirstUpdateIgnored or Committed.
                _sessionCache.AddOrUpdateCacheItem(new BC.SessionCacheItem()
                {
                    SessionName = session.Name,
                    SessionState = BC.SessionState.Incomplete
                });
            }
            else if (_sessionCache.IsNewCacheInstance && !IsInUpdateDateRange(session, dateRange))
            {
                _sessionCache.AddOrUpdateCacheItem(new BC.SessionCacheItem()
                {
                    SessionName = session.Name,
                    SessionState = BC.SessionState.FirstUpdateIgnored
                }); ;
            }
            else if (IsInUpdateDateRange(session, dateRange))
            {
                _sessionCache.AddOrUpdateCacheItem(new BC.SessionCacheItem()
                {
                    SessionName = session.Name,
                    SessionState = BC.SessionState.Unprocessed
                }); ;
            }
        }

        /// <summary>
        /// Same inclusive start-or-end test as the JobParameters overload, with Item1 as the lower
        /// bound and Item2 as the upper.
        /// </summary>
        private bool IsInUpdateDateRange(BC.SessionData session, Tuple<DateTime, DateTime> dateRange)
        {
            long fromUtcUnixTime = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(dateRange.Item1) / 1000;
            long toUtcUnixTime = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(dateRange.Item2) / 1000;

            return (session.EndTimeUnix >= fromUtcUnixTime && session.EndTimeUnix <= toUtcUnixTime)
                || (session.StartTimeUnix >= fromUtcUnixTime && session.StartTimeUnix <= toUtcUnixTime);
        }
        /// <summary>
        /// Проверка состояния сессии в кеше ранее обработанных сессий
        /// </summary>
        /// <param name="session">
        /// Экземпляр класса с данными сессии
        /// </param>
        /// <param name="dateRange">
        /// Диапазон дат сбора
        /// </param>
        /// <returns>
        /// Булевый результат, можно обрабатывать сессию или нет.
        /// </returns>
        public bool CheckSessionStateInCache(BC.SessionData session, Tuple<DateTime, DateTime> dateRange)
        {
            // Same rule as the JobParameters overload: skip only a cached, out-of-window session
            // whose state is FirstUpdateIgnored or Committed.
            var sessionCacheItem = _sessionCache[session.Name];
            if (sessionCacheItem != null
                && !IsInUpdateDateRange(session, dateRange))
            {
                if (sessionCacheItem.SessionState == BC.SessionState.FirstUpdateIgnored ||
                    sessionCacheItem.SessionState == BC.SessionState.Committed)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Обновление кеша сессий в базе данных
        /// </summary>
        public void UpdateDbCache()
        {
            // Writes the in-memory cache to the database; changes made by the methods above go no
            // further until this is called.
            _sessionCache.UpdateDbCache();
        }
    }
}
