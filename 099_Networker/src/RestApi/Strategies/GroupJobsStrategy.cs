/*
 * Buckets jobs by the calendar day of their start time, keyed by DateTime.ToShortDateString, so
 * the key format follows the current culture. Jobs with no start time are dropped, and each bucket
 * keeps the input order; for example, jobs starting at 09:00 and 17:30 on the same day share one
 * key.
 */
using Networker.RestApi.Models;
using System;
using System.Collections.Generic;

namespace Networker.RestApi.Strategies
{
    internal class GroupJobsStrategy
    {
        public Dictionary<string, List<Job>> Group(List<Job> jobs)
        {
            Dictionary<string, List<Job>> dictionary = new Dictionary<string, List<Job>>();
            foreach (Job job in jobs)
            {
                DateTime? date = job.StartTimeAsDateTime();

                if (date.HasValue) {
                    string dateKey = date.Value.ToShortDateString();
                    if (!dictionary.ContainsKey(dateKey))
                    {
                        List<Job> listJobs = new List<Job>();
                        listJobs.Add(job);
                        dictionary.Add(dateKey, listJobs);
                    }
                    else
                    {
                        dictionary[dateKey].Add(job);
                    }
                }
            }
            return dictionary;
        }
    }
}
