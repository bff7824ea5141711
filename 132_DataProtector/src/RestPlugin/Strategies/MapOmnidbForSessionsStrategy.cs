using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DataProtector.Api.Models;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Models;
using static DataProtector.Api.RestApi;

namespace DataProtector.RestPlugin.Strategies
{
    /// <summary>
    /// Adds to each finished backup session the objects the internal database holds for it (omnidb -session -detail
    /// through the REST command bridge): client, object, start, end and size. Sessions run in parallel, up to
    /// Constants.MaxDegreeOfParallelism at a time.
    /// </summary>
    internal class MapOmnidbForSessionsStrategy
    {
        private readonly DataProtectorService _service;
        private readonly RestApiProperties _restApiProperties;

        public MapOmnidbForSessionsStrategy(DataProtectorService service, RestApiProperties restApiProperties)
        {
            _service = service;
            _restApiProperties = restApiProperties;
        }

        public void Map(string cellManagerName, ref List<SessionItem> sessions, TimeZoneInfo apiTimeZoneInfo)
        {
            var sessionsToMap = sessions
                .Where(s => s.SessionId() != null && !s.IsRestore() && !s.IsInProgress())
                .ToList();

            Parallel.ForEach(
                sessionsToMap,
                new ParallelOptions { MaxDegreeOfParallelism = Constants.MaxDegreeOfParallelism },
                session =>
                {
                    foreach (var omnidb in _service.GetSessionOmnidb(session.SessionId(), apiTimeZoneInfo))
                    {
                        session.OmnidbChildren.Add(omnidb);
                    }
                });
        }
    }
}
