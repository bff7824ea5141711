/*
 * Answers cache queries from recorded playback data instead of a real session cache. It reads the
 * "GetItems", "IsCached" and "IsCommitted" keys that CaptureCacheService writes. Writes,
 * persistence, init and dispose are no-ops, so a playback run never changes cache state. Any query
 * without a recording throws an Exception named after the method.
 */
using Selrifen.Capture;
using DataProtector.Api.Models;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;
using System;

namespace DataProtector.RestPlugin.Services
{
    /// <summary>
    /// 
    /// Description:
    /// 
    /// The purpose of this service is to damp SessionCacheService with Playback logic when testing.
    /// 
    /// </summary>
    internal class PlaybackCacheService : ICacheService
    {
        private RestApiProperties _restApiProperties;

        private JsonUtils _jsonUtils;

        public PlaybackCacheService(RestApiProperties restApiProperties)
        {
            _restApiProperties = restApiProperties;
            _jsonUtils = new JsonUtils();
        }

        public void Dispose()
        {

        }

        public System.Collections.Generic.List<SessionCacheItem> GetItems()
        {
            var captureUtil = CaptureUtil.Get(_restApiProperties.CaptureName);
            if (captureUtil.PlayingBack("GetItems"))
            {
                var sessionCacheItemsSerialized = captureUtil.ReadPlayback("GetItems");
                // The recording is the JSON list serialised during capture, turned back into
                // session cache items.
                return _jsonUtils.ParseJson<System.Collections.Generic.List<SessionCacheItem>>(sessionCacheItemsSerialized);
            }

            throw new Exception("GetItems");
        }

        public void Init(string rawCapturePath)
        {

        }

        public bool IsCached(TargetItem targetItem)
        {
            var captureUtil = CaptureUtil.Get(_restApiProperties.CaptureName);
            if (captureUtil.PlayingBack("IsCached"))
            {
                // bool.ToString() records "True", so the comparison is case-insensitive. A null
                // read gives false.
                return captureUtil.ReadPlayback("IsCached")?.ToLower()?.CompareTo("true") == 0;
            }

            throw new Exception("IsCached");
        }

        public bool IsCommitted(SessionItem b)
        {
            var captureUtil = CaptureUtil.Get(_restApiProperties.CaptureName);
            if (captureUtil.PlayingBack("IsCommitted"))
            {
                return captureUtil.ReadPlayback("IsCommitted")?.ToLower()?.CompareTo("true") == 0;
            }

            throw new Exception("IsCommitted");
        }

        public void Persist()
        {

        }

        public void Set(SessionItem sessionItem, SessionState sessionState)
        {

        }
    }
}
