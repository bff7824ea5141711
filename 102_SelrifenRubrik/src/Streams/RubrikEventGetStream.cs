/*
 * Pages through events of one type inside the job's start/end window. Start fetches the first page
 * without a cursor and resets the page counter. Next fetches the page after the last event of the
 * current page, using RubrikService.GetAfterId as the cursor. Current returns whatever page was
 * fetched last, and Iteration returns how many pages have been read. Start must run before Next,
 * Current or Iteration give meaningful results.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using System;
using System.Linq;

namespace Selrifen.Rubrik.Streams
{
    internal class RubrikEventGetStream
    {
        private IRubrikApiClient _api;
        private JobRequestParams _jobRequestParams;
        private RubrikService _rubrikService;
        private bool bContinue;
        private EventSummaryListResponse bEvents2;
        private int i = 1;

        public RubrikEventGetStream(
            IRubrikApiClient api,
            JobRequestParams jobRequestParams,
            RubrikService rubrikService)
        {
            _api = api;
            _jobRequestParams = jobRequestParams;
            _rubrikService = rubrikService;
        }

        public bool Start(Event_type2 eventType)
        {
            bEvents2 = _api.EventGet(
                Constants.RecordLimit,
                null,
                null,
                null,
                eventType,
                null,
                null,
                _jobRequestParams.EndTime,
                _jobRequestParams.StartTime,
                null,
                true,
                true);

            // A null response counts as having no more pages.
            bContinue = bEvents2?.HasMore ?? false;
            // The counter restarts at 1 on every Start, so Iteration counts pages per run.
            i = 1;

            return bContinue || bEvents2.Data?.Count > 0;
        }

        public EventSummaryListResponse Current()
        {
            return bEvents2;
        }

        public bool Next(Event_type2 eventType)
        {
            try
            {
                // Returns false at once if Start reported no further pages or the current page is
                // empty.
                if (bContinue == false || bEvents2.Data == null || bEvents2.Data.Count == 0) { return false; }

                bEvents2 = _api.EventGet(
                    Constants.RecordLimit,
                    _rubrikService.GetAfterId(bEvents2.Data.Last()),
                    null,
                    null,
                    eventType,
                    null,
                    null,
                    _jobRequestParams.EndTime,
                    _jobRequestParams.StartTime,
                    null,
                    true,
                    true);

                // An empty page ends paging, but it is still kept as the page Current returns.
                if (bEvents2.Data == null || bEvents2.Data?.Count == 0) { return false; }

                i++;

                return true;
            }
            catch (Exception ex)
            {
                // Any error during the request is logged and treated as the end of the stream.
                Logger.LogWarn("Failed during next execution of next iteration: " + ex.Message);
                return false;
            }
        }

        internal int Iteration()
        {
            return i;
        }
    }
}
