using System;
using Newtonsoft.Json;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Api;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Services;

namespace DataProtector.RestPlugin.Strategies
{
    /// <summary>
    /// Sets up capture or playback for a collection and records the date range it collects under the given name
    /// (as DateRangeCapture), so a capture tells which range it holds; in playback the recorded range is logged.
    /// Outside capture and playback it does nothing.
    /// </summary>
    internal class DateRangeCaptureStrategy
    {
        private readonly RestApiProperties RestApiProperties;

        public DateRangeCaptureStrategy(RestApiProperties restApiProperties)
        {
            RestApiProperties = restApiProperties;
        }

        public void Execute(Tuple<DateTime, DateTime> dateRange, string name)
        {
            if (RestApiProperties?.IsCaptureOrPlayback() != true) return;

            new CaptureService(RestApiProperties.PluginVersion).InitializeCaptureUtil(RestApiProperties.Capture, RestApiProperties.CapturePath);
            var captureUtil = CaptureUtil.Get(RestApiProperties.CaptureName);
            var key = new CaptureKey { MethodUrl = name }.Key();

            if (RestApiProperties.IsCapture())
            {
                if (captureUtil.Capturing(key))
                {
                    var dateRangeCapture = new DateRangeCapture();
                    dateRangeCapture.AddRange(dateRange.Item1, dateRange.Item2);
                    captureUtil.WriteCapture(key, JsonConvert.SerializeObject(dateRangeCapture));
                }
            }
            else if (captureUtil.PlayingBack(key))
            {
                var dateRangeCapture = JsonConvert.DeserializeObject<DateRangeCapture>(captureUtil.ReadPlayback(key));
                foreach (var range in dateRangeCapture.DateRanges)
                {
                    Logger.LogDebug("{0}: playing back the range {1:u} to {2:u} captured", name, range.Start, range.End);
                }
            }
        }
    }
}
