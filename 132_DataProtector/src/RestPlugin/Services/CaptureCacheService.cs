using Selrifen.Capture;
using DataProtector.Api.Models;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Services
{
    /// <summary>
    /// 
    /// Description:
    /// 
    /// The purpose of this service is to assist the end-to-end playback/capture. Instead of using the SessionCache service
    /// agnostically we wrap up the main service and we playback against the results.
    /// 
    /// That's why we capture the following items, alghough it is not suitable for semicolon approach on big sites:
    /// 
    /// IsCached, IsCommitted, GetAllItems
    /// 
    /// </summary>
    internal class CaptureCacheService : ICacheService
    {
        /// <summary>
        /// Wraps a real SessionCacheService: every answer comes from it, and while capturing the
        /// result is also recorded for later playback.
        /// </summary>
        private readonly SessionCacheService _sessionCacheService;

        private readonly RestApiProperties _restApiProperties;

        private readonly JsonUtils _jsonUtils;

        public CaptureCacheService(RestApiProperties restApiProperties)
        {
            _sessionCacheService = new SessionCacheService();
            _restApiProperties = restApiProperties;
            _jsonUtils = new JsonUtils();
        }

        public void Dispose()
        {
            _sessionCacheService.Dispose();
        }

        public List<SessionCacheItem> GetItems()
        {
            var captureUtil = CaptureUtil.Get(_restApiProperties.CaptureName);
            var sessionCacheItems = _sessionCacheService.GetItems();
            // Each operation writes under one fixed key, whatever session was asked about, so
            // playback depends on calls happening in the same order.
            if (captureUtil.Capturing("GetItems"))
            {
                // Items are stored as JSON because PlaybackCacheService reads this key back with
                // the matching parser.
                var serialization = _jsonUtils.ToJson(sessionCacheItems);
                captureUtil.WriteCapture("GetItems", serialization);
            }

            return sessionCacheItems;
        }

        public void Init(string rawCapturePath)
        {
            _sessionCacheService.Init(rawCapturePath);
        }

        public bool IsCached(TargetItem targetItem)
        {
            var captureUtil = CaptureUtil.Get(_restApiProperties.CaptureName);
            var isCached = _sessionCacheService.IsCached(targetItem);
            if (captureUtil.Capturing("IsCached"))
            {
                // Booleans are stored as "True" or "False"; the playback side compares them in
                // lower case.
                captureUtil.WriteCapture("IsCached", isCached.ToString());
            }

            return isCached;
        }

        public bool IsCommitted(SessionItem b)
        {
            var captureUtil = CaptureUtil.Get(_restApiProperties.CaptureName);
            var isCommitted = _sessionCacheService.IsCommitted(b);
            if (captureUtil.Capturing("IsCommitted"))
            {
                captureUtil.WriteCapture("IsCommitted", isCommitted.ToString());
            }

            return isCommitted;
        }

        /// <summary>
        /// Persist and Set pass straight through and are not recorded, so playback for them does
        /// nothing.
        /// </summary>
        public void Persist()
        {
            _sessionCacheService.Persist();
        }

        public void Set(SessionItem sessionItem, SessionState sessionState)
        {
            _sessionCacheService.Set(sessionItem, sessionState);
        }
    }
}
