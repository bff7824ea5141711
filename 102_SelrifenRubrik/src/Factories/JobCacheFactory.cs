/*
 * Picks the job cache: JobAsyncCache when the request's cache mode is SqliteAsynchronous,
 * otherwise JobCache, both built on the request's cache directory with the post-commit flag passed
 * through.
 */
using Selrifen.Rubrik.Api.Model;
using static Selrifen.Rubrik.RubrikPlugin;

namespace Selrifen.Rubrik.Factories
{
    internal class JobCacheFactory
    {
        public Selrifen.Rubrik.Persistence.IJobCache Factory(JobRequestParams jobRequestParams, bool isPostCommitCall)
        {
            if (CacheModeType.SqliteAsynchronous == jobRequestParams.CacheMode)
                return new Selrifen.Rubrik.Persistence.JobAsyncCache(jobRequestParams.CacheDirectoryPath, isPostCommitCall);

            return new Selrifen.Rubrik.Persistence.JobCache(jobRequestParams.CacheDirectoryPath, isPostCommitCall);


        }
    }
}
