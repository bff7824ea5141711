/*
 * Converts a dynamic job listing into ProtectionJob records, keeping only protection and recovery
 * jobs and appending them to the caller's list in source order.
 */
using System;
using System.Collections.Generic;

namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// The caller must pass a non-null list; the method only adds to it and never clears it, so
        /// repeated calls accumulate jobs.
        /// </summary>
        private void CollectJobs(dynamic jobs, ref List<ProtectionJob> result)
        {
            foreach (dynamic job in jobs["jobs"])
            {
                // Jobs of any other type are skipped entirely.
                if (!(job["type"] == "protection" || job["type"] == "recovery"))
                {
                    continue;
                }
                ProtectionJob protectionJob = new ProtectionJob
                {
                    id = Convert.ToInt64(job["id"]),
                    name = job["name"],
                    description = job["description"],
                    status = job["status"],
                    policyId = job["policyId"],
                    policyName = job["policyName"],
                    subType = job["subType"],
                    jobsessions = job["links"]["jobsessions"]["href"],
                    activejobsessions = job["links"]["activejobsessions"]["href"],
                    pendingjobsessions = job["links"]["pendingjobsessions"]["href"],
                    historicaljobsessions = job["links"]["historicaljobsessions"]["href"],
                    livejobsessions = job["links"]["livejobsessions"]["href"],
                };
                result.Add(protectionJob);
            }
        }
    }
}
