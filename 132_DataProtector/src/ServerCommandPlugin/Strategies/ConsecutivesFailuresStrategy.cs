/*
 * Finds, in parallel, sessions whose messages report that they restart an earlier session, and
 * collects each pairing of restart session, specification and original session name into a
 * concurrent bag. Sessions are filtered as in the mining pass: NeedProcessSession, plus the
 * cache-state check unless the capture mode is Capture. DataMiningSessionStrategy later searches
 * this bag by specification and original name to fold the restart session's jobs into the
 * original.
 */
using Selrifen.Capture;
using Selrifen.Rubrik.Strategies;
using static DataProtector.Api.RestApi;
using DataProtector.BackupCollection;
using DataProtector.ServerCommandPlugin.Factories;
using DataProtector.ServerCommandPlugin.Services;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DataProtector.ServerCommandPlugin.Strategies
{
    internal class ConsecutivesFailuresStrategy
    {
        private readonly ExecutionStrategy _executionStretegy;
        private readonly CommandStreamFactory _commandStreamFactory;
        private readonly SessionCacheService _sessionCacheService;

        public ConsecutivesFailuresStrategy(Capture capture, SessionCacheService sessionCacheService)
        {
            _executionStretegy = new ExecutionStrategy(capture);
            // This one factory is shared by all parallel workers; each session asks it for a
            // command stream built from the job parameters.
            _commandStreamFactory = new CommandStreamFactory();
            _sessionCacheService = sessionCacheService;
        }

        public ConcurrentBag<BackupRestartSession> Execute(List<SessionData> sessionList, ServerCommandPlugin.Models.JobParameters jobParameters)
        {
            var _sessionsWithRestart = new ConcurrentBag<BackupRestartSession>();

            _executionStretegy.ForEach(
                sessionList.Where(t => BackupJobHelper.NeedProcessSession(t) && (jobParameters.CaptureMode == Capture.Capture || _sessionCacheService.CheckSessionStateInCache(t, jobParameters))),
                new ParallelOptions { MaxDegreeOfParallelism = Constants.MaxDegreeOfParallelism },
                (SessionData session) =>
                {
                    // HasSessionRestartMessage reports whether the messages contain a restart
                    // notice and yields the original session's name.
                    if (EventMessageHelper.HasSessionRestartMessage(_commandStreamFactory.Factory(jobParameters).GetSessionMessages(session), out string originalSession))
                    {
                        // A pair already in the bag is skipped, comparing specification and
                        // original name without regard to case.
                        if (!_sessionsWithRestart.Any(x => x.SessionSpecification.Equals(session.Specification, System.StringComparison.InvariantCultureIgnoreCase) &&
                                                           x.OriginalSessionName.Equals(originalSession, System.StringComparison.InvariantCultureIgnoreCase)))
                        {
                            _sessionsWithRestart.Add(new BackupRestartSession
                            {
                                SessionSpecification = session.Specification,
                                OriginalSessionName = originalSession,
                                RestartSession = session
                            });
                        }
                    }
                });

            return _sessionsWithRestart;
        }

    }
}
