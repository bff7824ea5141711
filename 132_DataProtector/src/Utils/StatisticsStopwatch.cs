/*
 * Times named contexts by handing out a new Stopwatch on each Start call and storing every one
 * under its context name. Statistics then reports the summed elapsed time per context. Stopwatches
 * are never removed, so the totals cover every Start over the instance's lifetime, and a stopwatch
 * still running when Statistics is called contributes its time so far.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using Selrifen.ManagedAPI;

namespace DataProtector.Utils
{
    internal class StatisticsStopwatch
    {
        ConcurrentDictionary<string, ConcurrentBag<Stopwatch>> Data = new ConcurrentDictionary<string, ConcurrentBag<Stopwatch>>();
        public Stopwatch Start(string context)
        {
            var sw = new Stopwatch();

            // The one-item bag is built on every call but stored only when the context is new; for
            // a known context sw is added to the existing bag instead.
            Data.AddOrUpdate(
                context,                        // The key of the item to add or update
                new ConcurrentBag<Stopwatch>(new[] { sw }),  // The item to add if the key doesn't exist
                (key, oldValue) => {                         // The function to invoke if the key exists
                    return AddAndReturn(oldValue, sw);}      // Add the new item to ConcurrentBag<T> and return it
                );

            // Started only after it has been stored, so registration time is not counted.
            sw.Start();
            return sw;
        }

        public ConcurrentBag<Stopwatch> AddAndReturn(ConcurrentBag<Stopwatch> oldValue, Stopwatch toAdd)
        {
            oldValue.Add(toAdd);
            return oldValue;
        }

        public List<string> Statistics()
        {
            List<string> StatisticList = new List<string>();
            foreach (string context in Data.Keys)
            {
                ConcurrentBag<Stopwatch> SWs;
                if (Data.TryGetValue(context, out SWs))
                {
                    TimeSpan totalDuration = new TimeSpan();
                    foreach (Stopwatch sw in SWs)
                    {
                        totalDuration = totalDuration.Add(sw.Elapsed);
                    }
                    StatisticList.Add(context + ": " + GetStopWatchTimeString(totalDuration));
                }
            }
            return StatisticList;
        }

        /// <summary>
        /// Takes the Hours component, so whole days are dropped, and Milliseconds / 10 as
        /// hundredths; e.g. 83.456 seconds prints as 00:01:23.45.
        /// </summary>
        private string GetStopWatchTimeString(TimeSpan ts)
        {
            return string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                    ts.Hours, ts.Minutes, ts.Seconds,
                    ts.Milliseconds / 10);
        }
    }
}
