using Selrifen.DataCollection.Core.Domain;
using Cohesity;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
#if COHESITY_IGETQUERYBASE_REPEAT // a repeat of IGetQueryBase.cs (which holds the full interface), kept out of the build
    /// <summary>
    /// Lets retry logic raise Attempt on any GetQueryBase&lt;T&gt; without knowing T.
    /// </summary>
    public interface IGetQueryBase
    {
        int Attempt { get; set; }
    }
#endif
    public class GetQueryBase<T> : IQuery<T>, IGetQueryBase
    {
        /// <summary>
        /// Starts at zero for a fresh query; settable so a retry can reuse the same instance.
        /// </summary>
        public int Attempt { get; set; } = 0;
        /// <summary>
        /// The init-only target fields are fixed once the query is built, while Auth stays settable
        /// so a refreshed credential can be swapped in.
        /// </summary>
        public string ApiUrl { get; init; }
        public string TenantId { get; init; }
        public SecurityProtocolEnum SecurityProtocol { get; init; }
        public CohesityAuth Auth { get; set; }
    }
}
