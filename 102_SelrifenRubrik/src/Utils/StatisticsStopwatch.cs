/*
 * Collects timings by context name. Start creates a stopwatch, files it in the bag for its context
 * and starts it. Statistics later sums the elapsed time of every stopwatch per context, running
 * ones included, into text lines that LogAll writes to the info log. The concurrent dictionary and
 * bags let Start be called from several threads.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace Selrifen.Rubrik.Utils
{
    internal class StatisticsStopwatch
    {
        private ConcurrentDictionary<string, ConcurrentBag<Stopwatch>> Data = new ConcurrentDictionary<string, ConcurrentBag<Stopwatch>>();
        public Stopwatch Start(string context)
        {
            var stopwatch = new Stopwatch();

            ConcurrentBag<Stopwatch> newValue = new ConcurrentBag<Stopwatch>(new Stopwatch[] { stopwatch });

            // The new bag is used only when the context is absent. Otherwise the update delegate
            // adds the stopwatch to the existing bag.
            Data.AddOrUpdate(context, newValue,
            (string key, ConcurrentBag<Stopwatch> oldValue) =>
            {
                return AddAndReturn(oldValue, stopwatch);

            });

            // The stopwatch is started after registration, so the dictionary update itself is not
            // timed.
            stopwatch.Start();

            return stopwatch;
        }

        public ConcurrentBag<Stopwatch> AddAndReturn(ConcurrentBag<Stopwatch> oldValue, Stopwatch toAdd)
        {
            oldValue.Add(toAdd);

            return oldValue;
        }

        public List<string> Statistics(string prefix = "")
        {
            var results = new List<string>();
            var keys = Data.Keys;
            foreach (string key in keys)
            {
                ConcurrentBag<Stopwatch> data;
                bool found = Data.TryGetValue(key, out data);

                if (found)
                {
                    var time = new TimeSpan();

                    foreach (var stopwatch in data)
                    {
                        time = time.Add(stopwatch.Elapsed);
                    }

                    // With prefix "run" and key "api", a line reads "run:api: 00:01:05.42".
                    var stringPrefix = prefix.Length > 0 ? prefix + ":" : "";

                    results.Add(stringPrefix + key + ": " + GetStopWatchTimeString(time));
                }
            }

            return results;
        }

        private string GetStopWatchTimeString(TimeSpan ts)
        {
            // Hours excludes whole days and milliseconds are cut to hundredths, so 1 day 2 h 3 min
            // 4.567 s prints as "02:03:04.56".
            return string.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        }

        /// <summary>
        /// Logs all statistics
        /// </summary>
        internal void LogAll(string prefix = "")
        {
            var statistics = Statistics(prefix);
            foreach (string msg in statistics) { Logger.LogInfo(msg); }
        }
    }
}
