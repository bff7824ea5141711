/*
 * Pairs each job with its pool. When a job has no pool name, it walks up the parent chain until an
 * ancestor gives one. Parents are looked up first in the current batch, then in a per-instance
 * cache of jobs already fetched, and only then through an API call. Each result records the
 * nearest parent and the last ancestor visited.
 */
using System.Collections.Generic;
using System.Linq;
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class JobItemFactory
    {
        private NetworkerService NetworkerService { get; set; }

        public JobItemFactory(NetworkerService networkerService)
        {
            NetworkerService = networkerService;
        }

        public List<JobItem> FactoryAll(JobContext context, List<Job> jobs)
        {
            var pools = context.Pools;
            var jobItems = new List<JobItem>();

            foreach (var job in jobs)
            {
                jobItems.Add(Factory(job, pools, jobs));
            }

            return jobItems;
        }

        /// <summary>
        /// Lives as long as the factory instance, so a parent fetched once is reused for every
        /// later job in FactoryAll. Only non-null results are added.
        /// </summary>
        List<Job> _cache = new List<Job>();

        public JobItem Factory(Job job, List<Pool> pools, List<Job> jobs)
        {
            var poolName = job.PoolName();
            // A pool matches when the string comparison of names returns 0. Pools with a null name
            // are skipped by the null-conditional.
            var pool = poolName != null ? pools.FirstOrDefault(t => t.Name?.CompareTo(poolName) == 0) : null;

            Job rootJob = null;
            Job job1 = null;
            Job parentJob = null;

            // The walk runs only while no pool name has been found. If the job has a pool name
            // that matches no pool, the walk does not start and Pool stays null. Example: job A
            // has no pool name, its parent B has none, and B's parent C names pool "X". Then
            // ParentJob is B, RootJob is C and Pool is X, if X exists.
            if (pool == null)
            {
                job1 = job;

                while (job1 != null && poolName == null)
                {
                    job1 = _loadParent(job1, jobs);

                    if (job1 != null)
                    {
                        // ParentJob keeps the first ancestor found; RootJob is overwritten on each
                        // step and ends as the last ancestor visited.
                        if (parentJob == null) parentJob = job1;
                        poolName = job1.PoolName();
                        pool = poolName != null ? pools.FirstOrDefault(t => t.Name?.CompareTo(poolName) == 0) : null;
                        rootJob = job1;
                    }
                }
            }

            return new JobItem
            {
                Job = job,
                Pool = pool,
                ParentJob = parentJob,
                RootJob = rootJob
            };
        }

        public Job _loadParent(Job job, List<Job> jobs)
        {
            // A missing parent ID, one equal to the job's own ID, or one that is zero or negative
            // yields null, and that ends the walk.
            if (job.ParentJobId != null && job.ParentJobId != job.Id && job.ParentJobId > 0)
            {
                var parent = jobs.FirstOrDefault(t => t.Id.CompareTo(job.ParentJobId) == 0)
                    ?? _cache.FirstOrDefault(t => t.Id.CompareTo(job.ParentJobId) == 0);

                if (parent == null)
                {
                    // Reached only when neither the batch nor the cache holds the parent, so each
                    // parent costs at most one request per factory instance.
                    parent = NetworkerService.GetJob(job.ParentJobId.Value);

                    if (parent != null)
                        _cache.Add(parent);
                }

                if (parent != null)
                {
                    return parent;
                }
            }

            return null;
        }
    }
}
