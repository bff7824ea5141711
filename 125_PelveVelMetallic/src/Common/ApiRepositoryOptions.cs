using PelveVel.RestApi.Common;

namespace PelveVelMetallic.Common
{
    /// <summary>
    /// Settings of the API repository: retry wait (seconds) and count, page size, parallel job-detail requests and
    /// the stored access/refresh token pair.
    /// </summary>
    public class ApiRepositoryOptions
    {
        public int RetryWaitTime { get; set; }

        public int MaxRetries { get; set; }

        public int PageSize { get; set; }

        public ushort MaxParallelCollections { get; set; }

        public AuthToken AuthToken { get; set; }
    }
}
