using System;
using System.Collections.Generic;
using Selrifen.Rubrik.Api;
using Event = Selrifen.Rubrik.Mappers.Model;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Selrifen.Rubrik.Models
{
    internal static class Constants
    {
        public const string CurrentSessionPrimaryClusterId = "local";

        // Add 1-3 or more parallel requests.
        //    The number of parallel requests is often determined by the number of CPU cores, 
        //    network latency and some other factors. 
        //    You start to get diminishing returns as the number of active requests rises. 
        //    Ultimately a system will reach a point where it can't go any faster.
        public static int EventParallelRunsUniqueLevel = Environment.ProcessorCount * 4 < 8 ? 8 : Environment.ProcessorCount * 4;
        public static int EventParallelRunsLevel1 = 4;
        public static int EventParallelRunsLevel2 = 2;
        public static int EventParallelRunsLevel3 = 1;
        public static int EventParallelRunsLevel4 = 1;
        /// <summary>
        /// Page size used for each request.
        /// </summary>
        public static int RecordLimit = 100;  // limit the rows for now (we do our own paging)

        public static readonly List<Event_type2> LoadEventTypes = new List<Event_type2> {
            Event_type2.Backup, Event_type2.Archive, Event_type2.Replication,
            Event_type2.Recovery  };

        #region Constants
        internal static readonly long UsecsInMsec = 1000;
        /// <summary>
        /// Up to two attempts. The retry waits between 1000 and 2000 ms, and waiting stops once
        /// 3000 ms have gone by in total.
        /// </summary>
        internal static int MaxAttempts = 2;  // maximum number of retries after HttpRequestException
        internal static int MinWaitingTime = 1000; // Min number of milliseconds to wait for before trying the request after a failure
        internal static int MaxWaitingTime = 2000; // Max number of milliseconds to wait for before trying the request after a failure
        internal static int TurnOffWaitingTime = 3000; // Check if we already waited N milliseconds, if true then waiting will be turn off and receive HttpRequestException without handling
        #endregion
    }
}
