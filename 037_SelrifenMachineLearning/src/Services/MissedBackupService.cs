/*
 * Trains and runs per-target models that flag days on which a backup was expected but no job ran,
 * plus a rule-based statistics pass that predicts the same from job history alone. Training loads
 * user feedback and eligible clients, derives each client's targets from its recent jobs, and
 * builds candidate missed days as target-day pairs with no job. It then trains one model per model
 * path in concurrent, semaphore-throttled chunks. Prediction runs the ML pass and then the
 * statistics pass; both build candidate days over the DaysToPredict window and skip days that
 * already have a saved prediction. The day window in _startDate, _endDate and _dateRanges and the
 * DAL in _missedBackupsDAL are shared mutable state that methods reset before use, so the order of
 * these calls matters.
 */
using Selrifen.MachineLearning.DataAccess;
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Models;
using Selrifen.MachineLearning.Settings;
using Common;
using Common.Extensions;
using DAL;
using DAL.MachineLearning;
using Entities.MachineLearning;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.MachineLearning.Services
{
    /// <summary>
    /// Tasks started by the methods below read the shared day window, feedback and DAL fields, and
    /// these fields are changed only before tasks start or after they have all been awaited.
    /// </summary>
    public class MissedBackupService : IAIService
    {
        private readonly int _requestId;
        /// <summary>
        /// Model type used both for the DAL built by SetMissedBackupDALForStatisticsModel and as
        /// ModelType on every prediction produced by PredictTargetBasedOnStatistics.
        /// </summary>
        private const string StatisticsModel = "MissedBackups_Statistics";
        private readonly MachineLearningService _machineLearningService;
        private readonly MissedBackupSettings _settings;
        private MissedBackupsDAL _missedBackupsDAL;
        /// <summary>
        /// Fixed at construction to now plus IntervalDaysToRetryTraining days, so every client
        /// processed in training is recorded with this same expiry whenever its task runs.
        /// </summary>
        private readonly DateTime _expirationTime;
        /// <summary>
        /// Today minus ActiveClientsDaysBackup days, computed once and passed to each DAL this
        /// instance builds, including the replacement statistics DAL.
        /// </summary>
        private readonly Date _minJobDates;
        /// <summary>
        /// _startDate, _endDate and _dateRanges form the current day window; SetDates rewrites all
        /// three together, and GetMissedTargetDays and the DAL calls read whichever window was set
        /// last.
        /// </summary>
        private Date _startDate;
        private Date _endDate;
        private List<DateRange> _dateRanges;
        /// <summary>
        /// Feedback rows for the lookback window, loaded by RunTrainingModelsAsync; TrainClient
        /// filters it, so it must be loaded before any training task starts.
        /// </summary>
        private List<MissedTargetDay> userFeedback;
       
        /// <summary>
        /// Builds the ML service and DAL for the configured model type and sets the day window to
        /// the DaysToLookback span ending yesterday.
        /// </summary>
        public MissedBackupService(int requestId)
        {
            _requestId = requestId;
            _settings = new MissedBackupSettings();
            _machineLearningService = new MachineLearningService(_settings.ModelType, _settings.GetModels(_settings.ServiceId));
            _expirationTime = DateTime.UtcNow.AddDays(_settings.IntervalDaysToRetryTraining);
            // Negated so the days are subtracted; with ActiveClientsDaysBackup of 30 this is the
            // date 30 days before today in UTC.
            _minJobDates = Date.UtcNow.AddDays(_settings.ActiveClientsDaysBackup * -1);
            SetDates(_settings.DaysToLookback);
            _missedBackupsDAL = new MissedBackupsDAL(_settings.ServiceName, _settings.ModelType, _minJobDates, requestId, _settings.SqlTimeOut);
        }
        
        
        /// <summary>
        /// Resets the window to the lookback span and replaces the DAL with one bound to
        /// StatisticsModel; the field is not restored afterwards, so every later DAL call on this
        /// instance goes to the statistics DAL.
        /// </summary>
        private void SetMissedBackupDALForStatisticsModel()
        {
            SetDates(_settings.DaysToLookback);
            _missedBackupsDAL = new MissedBackupsDAL(_settings.ServiceName, StatisticsModel, _minJobDates, _requestId, _settings.SqlTimeOut);
        }

        /// <summary>
        /// The window runs from daysToLookBack days ago up to yesterday, both inclusive; with 3 and
        /// today D it covers D-3, D-2 and D-1, while 0 puts the start after the end and yields no
        /// ranges. Today is never part of the window.
        /// </summary>
        private void SetDates(int daysToLookBack)
        {
            _startDate = Date.UtcNow.AddDays(daysToLookBack * -1);
            _endDate = Date.UtcNow.AddDays(-1);
            _dateRanges = GetDateRanges(_startDate, _endDate);
        }

        /// <summary>
        /// The parameters shadow the fields of the same name, so the loop uses the values passed
        /// in. Each range covers a single day with start equal to end, one per day from start to
        /// end inclusive; an end before the start gives an empty list.
        /// </summary>
        private List<DateRange> GetDateRanges(Date _startDate, Date _endDate)
        {
            var start = _startDate;
            var daysList = new List<DateRange>();

            while (start <= _endDate)
            {
                daysList.Add(new DateRange
                {
                    StartDate = start,
                    EndDate = start,
                });

                start = start.AddDays(1);
            }

            return daysList;
        }
               
        /// <summary>
        /// Returns one candidate missed day for each target and each day of the current _dateRanges
        /// on which that client, target and level have no job and no saved prediction of the
        /// configured ModelType. Example: 2 targets over a 7-day window, where target A has jobs on
        /// 5 days and B on all 7, give 2 entries, both for A.
        /// </summary>
        private List<MissedTargetDay> GetMissedTargetDays(
            List<MissedBackupTarget> targets,
            List<MissedBackupJob> jobs,
            List<MissedBackupPredicted> missedBackupPredicteds = null)
        {
            var missedBackups = new List<MissedTargetDay>();
            // Training passes no predictions, so there only job presence decides whether a day is
            // missed.
            missedBackupPredicteds ??= new List<MissedBackupPredicted>();

            try
            {
                // Hash sets turn each per-day check into a constant-time lookup instead of a scan
                // of the job and prediction lists for every target-day pair.
                var jobsSet = new HashSet<(Date, int, int, int)>(
                 jobs.Select(x => (x.BackupDay, x.ClientId, x.TargetId, x.LevelId))
                );

                // The key includes the model type, and the check below uses the configured
                // ModelType, so predictions stored under any other model type never exclude a day.
                var predictedSet = new HashSet<(Date, int, int, int, string)>(
                    missedBackupPredicteds.Select(x => ((Date)x.MissedDate, x.ClientId, x.TargetId, x.LevelId, x.ModelType))
                );

                var totalMissedTargets = new List<MissedTargetDay>();

                foreach (var target in targets)
                {
                    // The inner loop walks the current window, so a target yields at most as many
                    // candidates as the window has days.
                    foreach (var day in _dateRanges)
                    {
                        var hasJob = jobsSet.Contains((day.StartDate, target.ClientId, target.TargetId, target.LevelId));                        
                        var hasPrediction = predictedSet.Contains((day.StartDate, target.ClientId, target.TargetId, target.LevelId, _settings.ModelType));

                        if (!hasJob && !hasPrediction)
                        {
                            // BackupPolicyId is always 0 here, and both MissedDate and
                            // JobDatetimelocal are the day itself.
                            totalMissedTargets.Add(new MissedTargetDay()
                            {
                                BackupPolicyId = 0,
                                ServerId = target.ServerId,
                                ClientId = target.ClientId,
                                TargetId = target.TargetId,
                                LevelId = target.LevelId,
                                MissedDate = day.StartDate,
                                ModelType = _settings.ModelType,
                                JobDatetimelocal = day.StartDate
                            });
                        }
                    }
                }

                // Assigned only after the whole loop succeeds, so a failure partway through
                // returns an empty list rather than partial results.
                missedBackups = totalMissedTargets;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed; callers then see no missed days for these
                // targets.
                Log.Error($"{_settings.ServiceName}: Error GetMissedTargetsForTraining: Client:{targets.FirstOrDefault()?.ClientId}. It will be trained the next execution.", ex);
            }

            return missedBackups;
        }

        /// <summary>
        /// Trains and stores the models of one client: its jobs are grouped by model path, and each
        /// group is trained on its jobs together with its missed days and matching user feedback.
        /// Relies on userFeedback having been loaded first.
        /// </summary>
        private async Task TrainClient(
            AIClient client,
            List<MissedBackupJob> backupJobs,
            List<MissedTargetDay> missedTargetsDays)
        {
            try
            {
                // An empty job or missed-day list ends the method at once, before any grouping or
                // model lookup.
                if (backupJobs is { Count: 0 } || missedTargetsDays is { Count: 0 })
                    return;

                // GetJobModelPath is called with false here and with true in the ML prediction
                // pass; within each group the first job, bkp, supplies the target and level used
                // for all filtering below.
                var backupJobsPerTargetPerLevel = backupJobs
                    .Where(x => x.ClientId == client.ClientId)
                    .ToList()
                    .ToLookup(
                        job => _machineLearningService.GetJobModelPath(job, false),
                        job => job
                    );

                var trainedModels = new List<ModelEntity>();

                foreach (var key in backupJobsPerTargetPerLevel)
                {
                    try
                    {
                        var backupsByTarget = key?.ToList();
                        var bkp = backupsByTarget?.FirstOrDefault();

                        var missedTargetsByLevel = missedTargetsDays
                            .Where(x => x.ClientId == client.ClientId &&
                                        x.TargetId == bkp.TargetId &&
                                        x.LevelId == bkp.LevelId)
                            .ToList();

                        // Feedback rows for the same client, target and level; they are passed to
                        // training separately and also count as negative cases.
                        var userFeedbackTargetByLevel = userFeedback
                            .Where(x => x.ClientId == client.ClientId &&
                                        x.TargetId == bkp.TargetId &&
                                        x.LevelId == bkp.LevelId)
                            .ToList() ?? new List<MissedTargetDay>();

                        // Missed days whose date already appears in the feedback are dropped, so
                        // one day is not counted twice as a negative case.
                        if (userFeedbackTargetByLevel.Any())
                            missedTargetsByLevel = missedTargetsByLevel
                                .Where(s => !userFeedbackTargetByLevel.Any(p => p.MissedDate == s.MissedDate))
                                .ToList();

                        // Example: 3 missed days and 2 feedback rows, one of them on a missed
                        // date, leave 2 missed days and 4 negative cases.
                        var negativeCases = (missedTargetsByLevel?.Count ?? 0) +
                                            (userFeedbackTargetByLevel?.Count ?? 0);

                        // With 20 jobs and 4 negative cases the total is 24, so a
                        // MinJobsToGenerateModel of 30 skips this group; a group with no negative
                        // cases is always skipped.
                        if (negativeCases == 0 || (backupsByTarget.Count() + negativeCases) < _settings.MinJobsToGenerateModel)
                        {
                            continue;
                        }

                        var aiModel = _machineLearningService.GetModel(
                            client.ClientId,
                            bkp.TargetId,
                            bkp.LevelId,
                            bkp.BackupPolicyId,
                            _settings.ModelType);

                        var model = new MachineLearningModel(
                            _settings.ModelType,
                            aiModel,
                            _settings.IntervalDaysToRetryTraining,
                            _settings.MinJobsToGenerateModel);

                        // Training happens only when the wrapper built from the stored model
                        // allows it; otherwise nothing is stored for this group.
                        if (model.AllowToBeTrained())
                        {
                            var modelGenerator = new MissedBackupModel(model, _settings);
                            var modelEntity = await modelGenerator.Train(backupsByTarget, missedTargetsByLevel, userFeedbackTargetByLevel);

                            if (modelEntity != null)
                            {
                                trainedModels.Add(modelEntity);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one group is logged and the loop moves on to the next
                        // group.
                        Log.Error($"{_settings.ServiceName}: TrainClient> Error on training the {key.Key}", ex);
                    }
                }

                // All trained models of the client are persisted in one call after every group has
                // been tried.
                if (trainedModels?.Count > 0)
                {
                    Utilities.CreateOrUpdateModels(trainedModels);
                }
            }
            catch (Exception ex)
            {
                ActivityLog.AddActivityLog($"{_settings.ServiceName}: TrainClient Error, see logs for details", _requestId, ActivityLog.LevelCode.Error, "AI04");
                Log.Error($"{_settings.ServiceName}: TrainClient Error", ex);
            }
        }

        /// <summary>
        /// Training entry point: loads feedback, fetches the clients due for training and processes
        /// them chunk by chunk. Each client gets its own task, at most MaxConcurrentTasks run at
        /// once, and a chunk finishes completely before the next one starts.
        /// </summary>
        public async Task RunTrainingModelsAsync()
        {
            ActivityLog.AddActivityLog("Getting User Feedback from Missed backups...", _requestId);
            Log.Info($"{_settings.ServiceName} RunTrainingModel >> Getting User Feedback from Missed backups...");
            // Loaded once for the whole run; the fallback keeps TrainClient's filters working when
            // the DAL returns null.
            userFeedback = _missedBackupsDAL.GetMissedBackupUserFeedback(_startDate, _endDate) ?? new List<MissedTargetDay>();
            ActivityLog.AddActivityLog($"User Feedback count {userFeedback?.Count() ?? 0}", _requestId);

            ActivityLog.AddActivityLog("Getting Clients ...", _requestId);
            Log.Info($"{_settings.ServiceName} RunTrainingModel >> Getting Clients ...");

            var clients = _missedBackupsDAL.GetClientsForTraining(_settings.ServiceId,
                        _settings.IntervalDaysToRetryTraining,
                        _settings.ActiveClientsDaysBackup).ToList();

            var totalClients = clients?.Count ?? 0;
            if (totalClients == 0)
            {
                ActivityLog.AddActivityLog("No clients to train", _requestId);
                Log.Info($"<{_settings.ServiceName}.RunTrainingModel >> No clients to train");
                return;
            }

            int trainedClients = 0;
            var errorFlag = 0;
            // One semaphore serves every chunk, so the concurrency limit holds across the whole
            // run.
            var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);

            try
            {
                ActivityLog.AddActivityLog($"Total Clients to train {totalClients}...", _requestId);

                foreach (var chunkClients in Utilities.Chunk(clients, _settings.TrainingChunkSize))
                {
                    // Counted when a chunk starts, so the percentage includes the chunk about to
                    // run; 250 clients in chunks of 100 report 40%, 80% and 100%.
                    trainedClients += chunkClients.Count;

                    string progress = $"Training progress: {(double)trainedClients / totalClients:P0} ({trainedClients} of {totalClients} clients processed)...";
                    ActivityLog.AddActivityLog(progress, _requestId);
                    Log.Info($"<{_settings.ServiceName}.RunTrainingModel >> {progress}");

                    var tasks = new List<Task>();

                    foreach (var client in chunkClients)
                    {
                        tasks.Add(Task.Run(async () =>
                        {
                            // The wait happens inside the task, so every task of the chunk is
                            // created at once while the semaphore limits how many query and train
                            // at the same time.
                            await semaphore.WaitAsync();

                            try
                            {
                                Log.Info($"{_settings.ServiceName} RunTrainingModel >> Getting jobs for training for client {client.ClientId}...");

                                var limitedResult = false;
                                var backupJobs = _missedBackupsDAL.GetMissedBackupJobsForTraining(_startDate, _endDate, client.ServerId, client.ClientId, out limitedResult);

                                // Interlocked because many tasks may set the flag at once; a
                                // truncated load is only reported at the end, and training still
                                // goes ahead with the jobs that were returned.
                                if (limitedResult)
                                    System.Threading.Interlocked.Exchange(ref errorFlag, 1);

                                // Targets come from the jobs themselves, one per server, client,
                                // target and level, so a target with no job in the window is never
                                // trained.
                                var backupTargets = backupJobs
                                    .Where(x => x.ServerId == client.ServerId && x.ClientId == client.ClientId)
                                    .GroupBy(x => new { x.ServerId, x.ClientId, x.TargetId, x.LevelId })
                                    .Select(g => new MissedBackupTarget
                                    {
                                        ServerId = g.Key.ServerId,
                                        ClientId = g.Key.ClientId,
                                        TargetId = g.Key.TargetId,
                                        LevelId = g.Key.LevelId
                                    })
                                    .ToList();

                                // Uses the lookback window set in the constructor, and no
                                // predictions are passed, so every window day without a job counts
                                // as missed.
                                var missedTargets = GetMissedTargetDays(backupTargets, backupJobs);

                                await TrainClient(client, backupJobs, missedTargets);
                            }
                            catch (Exception ex)
                            {
                                var msgLog = $"{_settings.ServiceName}>Training> Error on training {client.ClientId}";
                                Log.Error($"{msgLog} - {ex.Message}", ex);
                                ActivityLog.AddActivityLog($"{msgLog}", _requestId, ActivityLog.LevelCode.Warning);
                            }
                            finally
                            {
                                // Runs whether training succeeded or failed, so each processed
                                // client is recorded with the shared expiry time before its
                                // semaphore slot is freed.
                                CompactClientDAL.Instance.InsertTMPClient(_settings.ServiceId, client.ClientId, _expirationTime);
                                semaphore.Release();
                            }
                        }));
                    }

                    await Task.WhenAll(tasks);
                }
            }
            finally
            {
                // Placed in a finally block so the semaphore is disposed even when the chunk loop
                // throws.
                semaphore.Dispose();
            }

            // Truncated job loads are summarised in one warning for the run instead of one per
            // client.
            if (errorFlag == 1)
                ActivityLog.AddActivityLog("Error getting jobs for some clients. Review the logs for more details.", _requestId, ActivityLog.LevelCode.Warning);

            Log.Info($"<{_settings.ServiceName}.RunTrainingModel> Finished...");
        }

        /// <summary>
        /// The ML pass runs first and saves its predictions; the statistics pass then swaps the DAL
        /// for good and reloads saved predictions for its window, which can drop days the ML pass
        /// already flagged under the configured model type, if the statistics DAL returns them.
        /// </summary>
        public async Task RunPredictionsAsync()
        {
            await RunPredictionsBasedOnMLModels();
            
            await RunPredictionsBasedOnStatistics();
        }

        /// <summary>
        /// Sets the window to the DaysToPredict span ending yesterday and leaves it there. The
        /// first phase loads targets and jobs per chunk of clients; the second computes, per
        /// client, each target day with no job and no saved prediction. Returns an empty list when
        /// no targets were loaded.
        /// </summary>
        private async Task<List<MissedTargetDay>> GetBackupTargetsToPredict(IEnumerable<AIClient> clientsToPredict)
        {
            Log.Info($"{_settings.ServiceName} GetBackupTargetsToPredict >> Getting targets for clients ...");
            // Example: a DaysToPredict of 1 makes the window just yesterday, a single range.
            SetDates(_settings.DaysToPredict);

            var allMissedTargetDays = new List<MissedTargetDay>();
            var allTargets = new List<MissedBackupTarget>();
            var allJobs = new List<MissedBackupJob>();
            {
                using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);

                {
                    var tasks = new List<Task>();

                    foreach (var chunkClients in Utilities.Chunk(clientsToPredict, _settings.PredictionChunkSize))
                    {
                        var chunk = chunkClients;

                        // One task per chunk, all created at once and throttled by the semaphore;
                        // results are added to the shared lists under locks.
                        tasks.Add(Task.Run(async () =>
                        {
                            await semaphore.WaitAsync();

                            try
                            {
                                var clientIds = chunk.Select(c => c.ClientId).ToList();
                                var chunkTargets = _missedBackupsDAL.GetMissedTargetsForPrediction(clientIds);
                                // The end passed is one day after _endDate, so jobs dated today
                                // are fetched too, though GetMissedTargetDays only checks the days
                                // in _dateRanges.
                                var backupJobsForPrediction = _missedBackupsDAL.GetMissedBackupJobsForPrediction(_startDate, _endDate.AddDays(1), clientIds);

                                if (chunkTargets?.Any() == true)
                                {
                                    lock (allTargets)
                                    {
                                        allTargets.AddRange(chunkTargets);
                                    }
                                }

                                if (backupJobsForPrediction?.Any() == true)
                                {
                                    lock (allJobs)
                                    {
                                        allJobs.AddRange(backupJobsForPrediction);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing chunk is logged, and its clients simply contribute no
                                // targets or jobs.
                                var msgLog = $"{_settings.ServiceName}>GetBackupTargetsToPredict> Error {ex?.Message}";
                                Log.Error(msgLog, ex);
                                ActivityLog.AddActivityLog(msgLog, _requestId, ActivityLog.LevelCode.Warning);
                            }
                            finally
                            {
                                semaphore.Release();
                            }
                        }));
                    }

                    await Task.WhenAll(tasks);
                }
            }


            if (allTargets?.Any() == false)
                return allMissedTargetDays;

            // A lookup returns an empty sequence for a missing key, so a client with targets but
            // no loaded jobs gets every window day of each target as a candidate.
            var jobsByClient = allJobs.ToLookup(x => x.ClientId);
            var targetsByClientId = allTargets.ToLookup(x => x.ClientId);
            // Clients are taken from the loaded targets rather than from the input, so clients
            // without targets are not processed in this phase.
            var totalClients = allTargets.DistinctBy(t => t.ClientId).Select(x => new AIClient { ServerId = x.ServerId, ClientId = x.ClientId }).ToList();

            // Loaded once and only read by the tasks; these saved predictions remove days already
            // predicted under the configured model type.
            var missedBackupPredicteds = _missedBackupsDAL.GetMissedTargetDaysPredicted(_startDate, _endDate);
            {
                using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);
                // Here each client gets its own task and chunks run one after another, unlike the
                // first phase.
                foreach (var chunkClients in Utilities.Chunk(totalClients, _settings.PredictionChunkSize))
                {
                    var tasks = new List<Task>();

                    foreach (var client in chunkClients)
                    {
                        tasks.Add(Task.Run(async () =>
                        {
                            await semaphore.WaitAsync();

                            try
                            {
                                var backupJobs = jobsByClient[client.ClientId].ToList();
                                var targetsByClient = targetsByClientId[client.ClientId].ToList();
                                var missedTargets = GetMissedTargetDays(targetsByClient, backupJobs, missedBackupPredicteds);

                                if (missedTargets?.Any() == true)
                                {
                                    lock (allMissedTargetDays)
                                    {
                                        allMissedTargetDays.AddRange(missedTargets);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                var msgLog = $"{_settings.ServiceName}> Prediction >> GetBackupTargetsToPredict> Error {client.ClientId}";
                                Log.Error($"{msgLog} - {ex.Message}", ex);
                                ActivityLog.AddActivityLog($"{msgLog}", _requestId, ActivityLog.LevelCode.Warning);
                            }
                            finally
                            {
                                semaphore.Release();
                            }
                        }));
                    }

                    await Task.WhenAll(tasks);
                }
            }

            return allMissedTargetDays;
        }

        /// <summary>
        /// Rule-based pass: swaps to the statistics DAL, gathers candidate days over the
        /// DaysToPredict window, then widens the window to DaysToLookback so each client's job
        /// history can be tested by PredictTargetBasedOnStatistics. Predictions from all clients
        /// are saved together at the end.
        /// </summary>
        private async Task RunPredictionsBasedOnStatistics()
        {
            // Must run first, because every DAL call below, including those inside
            // GetBackupTargetsToPredict, is meant for the statistics DAL.
            SetMissedBackupDALForStatisticsModel();

            var allClientsToPredict = _missedBackupsDAL.GetClientsForPrediction(_settings.DaysToLookback).ToList();
            var totalClientsToPredict = allClientsToPredict?.Count() ?? 0;
            if (totalClientsToPredict == 0)
            {
                ActivityLog.AddActivityLog("No active clients to predict based on Statistics models", _requestId);
                Log.Info($"<{_settings.ServiceName}.GetBackupTargetsToPredict >> No active clients to predict based on Statistics models");
                return;
            }

            ActivityLog.AddActivityLog($"PredictionsBasedOnStatistics: Getting Backup Targets to predict from {totalClientsToPredict} clients.", _requestId);
            Log.Info($"<{_settings.ServiceName}.GetBackupTargetsToPredict >> Total Clients to Predict: {totalClientsToPredict}");
            var backupTargets = await GetBackupTargetsToPredict(allClientsToPredict.ToList());
            ActivityLog.AddActivityLog($"Number of Targets For prediction using statistics approach {backupTargets?.Count}", _requestId);
            Log.Info($"Number of Targets For prediction using statistics approach {backupTargets?.Count}");

            // Reset after the candidate days are built: they used the prediction window, while
            // PredictClientBasedOnStatistics loads history over this longer lookback window.
            SetDates(_settings.DaysToLookback);
            var clients = backupTargets.DistinctBy(t => t.ClientId).Select(x => new AIClient { ServerId = x.ServerId, ClientId = x.ClientId })?.ToList();

            var predictions = new List<MissedBackupPredicted>();
            var gotError = false;

            {
                using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);
                foreach (var chunkClients in Utilities.Chunk(clients, _settings.PredictionChunkSize))
                {
                    var tasks = new List<Task>();

                    foreach (var client in chunkClients)
                    {
                        tasks.Add(Task.Run(async () =>
                        {
                            await semaphore.WaitAsync(); 

                            try
                            {
                                var targetsByClient = backupTargets.Where(x => x.ServerId == client.ServerId && x.ClientId == client.ClientId).ToList();
                                var clientPredictions = PredictClientBasedOnStatistics(client.ServerId, client.ClientId, targetsByClient);

                                clientPredictions?.ForEach(prediction =>
                                {
                                    lock (predictions)
                                    {
                                        predictions.Add(prediction);
                                    }
                                });
                            }
                            catch (Exception ex)
                            {
                                // Also set when PredictClientBasedOnStatistics throws on a
                                // truncated job load, which the final warning reports.
                                gotError = true;
                                var msgLog = $"{_settings.ServiceName}> Prediction >> GetBackupTargetsToPredict> Error {client.ClientId}";
                                Log.Error($"{msgLog} - {ex.Message}", ex);
                                ActivityLog.AddActivityLog($"{msgLog}", _requestId, ActivityLog.LevelCode.Warning);
                            }
                            finally
                            {
                                semaphore.Release();
                            }
                        }));

                        await Task.WhenAll(tasks);
                    }
                }
            }


            if (predictions?.Any() == true)
            {
                // A save failure is logged and not rethrown, so RunPredictionsAsync still
                // completes normally.
                try
                {
                    Log.Info($"<{_settings.ServiceName}.RunPredictionsBasedOnStatistics> Saving Predictions...");
                    ActivityLog.AddActivityLog($"<{_settings.ServiceName}.RunPredictions> Saving Predictions...", _requestId);
                    _missedBackupsDAL.SaveMissedBackupPredictions(predictions);
                }
                catch (Exception ex)
                {
                    Log.Error($"<{_settings.ServiceName}.RunPredictionsBasedOnStatistics> Error saving predictions", ex);
                    ActivityLog.AddActivityLog($"<RunPredictionsBasedOnStatistics> Error saving predictions. Review the logs for more details.", _requestId, ActivityLog.LevelCode.Error);
                }
            }


            if (gotError) ActivityLog.AddActivityLog($"<RunPredictionsBasedOnStatistics> Error getting jobs for some clients. Review the logs for more details.", _requestId, ActivityLog.LevelCode.Warning);
        }

        /// <summary>
        /// Loads the client's job history over the current window once, indexes it by target and
        /// level, and tests each candidate day against it.
        /// </summary>
        private List<MissedBackupPredicted> PredictClientBasedOnStatistics(int serverId, int clientId, List<MissedTargetDay> targetsByClient)
        {
            var predictions = new List<MissedBackupPredicted>();

            if (targetsByClient?.Any() == false) return predictions;

            var limitedResult = false;
            var backupJobs = _missedBackupsDAL.GetMissedBackupJobsForTraining(_startDate, _endDate, serverId, clientId, out limitedResult);

            // A truncated load throws instead of predicting from partial history; the caller logs
            // it and sets gotError.
            if (limitedResult) throw new Exception("PredictClientBasedOnStatistics >> Error GetMissedBackupJobsForTraining.");

            if (backupJobs?.Any() == false) return predictions;

            var jobLookup = backupJobs.ToLookup(x => (x.TargetId, x.LevelId));

            foreach (var target in targetsByClient)
            {
                // A candidate whose target and level have no history is skipped, so no day is
                // predicted without jobs to compare against.
                var jobsForTarget = jobLookup[(target.TargetId, target.LevelId)]?.ToList() ?? new List<MissedBackupJob>();
                if (jobsForTarget.Count == 0) continue;

                var prediction = PredictTargetBasedOnStatistics(target, jobsForTarget);
                if (prediction != null) predictions.Add(prediction);
            }

            return predictions;
        }

        /// <summary>
        /// Flags a candidate day as missed, returning a prediction at MinConfidenceLevel, when any
        /// of four patterns in the history expects a job that day: weekly, month end, daily or
        /// monthly; otherwise returns null. The same base object is returned by whichever rule
        /// matches.
        /// </summary>
        private MissedBackupPredicted PredictTargetBasedOnStatistics(
            MissedTargetDay missedTarget,
            List<MissedBackupJob> backupJobs)
        {
            if (backupJobs?.Any() == false) return null;

            var calendar = CultureInfo.InvariantCulture.Calendar;

            // Counts distinct calendar weeks with a job in the last ActiveClientsDaysBackup days,
            // measured from the local Date.Now rather than UTC. Weeks start on Monday and week 1
            // is the first with four days in the new year; a December day numbered week 1 is
            // counted under the next year, so it joins the early-January days of that week.
            var weeklyCount = backupJobs
                .Where(j => j.BackupDay >= Date.Now.AddDays(_settings.ActiveClientsDaysBackup * -1))
                .Select(d => new
                {
                    Year = calendar.GetWeekOfYear(d.BackupDay, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday) == 1 &&
                            d.BackupDay.Month == 12
                            ? d.BackupDay.Year + 1
                            : d.BackupDay.Year,
                    Week = calendar.GetWeekOfYear(d.BackupDay, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday)
                })
                .Distinct()
                .Count();


            // Confidence carries the setting itself and Probability the same value over 100, so a
            // MinConfidenceLevel of 70 gives 70 and 0.7; Score is fixed at 1.
            var intelligenceModelBase = new MissedBackupPredicted
            {
                ModelType = StatisticsModel,
                MissedDate = missedTarget.MissedDate,
                ClientId = missedTarget.ClientId,
                TargetId = missedTarget.TargetId,
                LevelId = missedTarget.LevelId,
                BackupPolicyId = missedTarget.BackupPolicyId,
                confidence = _settings.MinConfidenceLevel,
                PredictedLabel = true,
                Probability = _settings.MinConfidenceLevel / 100.0f,
                Score = 1f
            };

            // Counts jobs, not distinct days, in the same recent span that fall on the candidate's
            // weekday.
            var tgtDayOfWeek = backupJobs
                .Where(j => j.BackupDay >= Date.Now.AddDays(_settings.ActiveClientsDaysBackup * -1) &&
                    j.BackupDay.DayOfWeek == missedTarget.MissedDate.DayOfWeek)
                .Count();

            // Weekly rule. Example: a MinWeeksForMissingJobs of 4 and one Monday job in each of
            // the last 5 weeks give 5 weeks and 5 Monday jobs, so a missed Monday is flagged,
            // while a missed Tuesday is not flagged by this rule.
            if (weeklyCount >= _settings.MinWeeksForMissingJobs &&
                      tgtDayOfWeek >= _settings.MinWeeksForMissingJobs)
            {
                return intelligenceModelBase;
            }
            else if (missedTarget.MissedDate.Day == DateTime.DaysInMonth(missedTarget.MissedDate.Year,
                                                        missedTarget.MissedDate.Month) &&
                                                        backupJobs.Where(j => j.BackupDay.Day ==
                                                        DateTime.DaysInMonth(j.BackupDay.Year, j.BackupDay.Month)).Count() > 0)
            {
                // Month-end rule: the candidate is the last day of its month and at least one job
                // anywhere in the history, not only the recent span, ran on the last day of some
                // month.
                return intelligenceModelBase;
            }
            else if (HasConsecutiveJobsDays(backupJobs))
            {
                // Daily rule: the newest distinct job days form an unbroken run, as checked by
                // HasConsecutiveJobsDays.
                return intelligenceModelBase;
            }
            else if (backupJobs.Any(j => j.BackupDay.Year == missedTarget.MissedDate.Year && j.BackupDay.Month == missedTarget.MissedDate.Month) &&
                                    backupJobs.Where(d => !(d.BackupDay.Year == missedTarget.MissedDate.Year &&
                                    d.BackupDay.Month == missedTarget.MissedDate.Month)).GroupBy(d =>
                                    new { d.BackupDay.Year, d.BackupDay.Month }).All(g => g.Count() == 1) &&
                                    missedTarget.MissedDate.Day != DateTime.DaysInMonth(missedTarget.MissedDate.Year, missedTarget.MissedDate.Month) &&
                                    backupJobs.Any(x => (DateTime)x.BackupDay == missedTarget.MissedDate.AddMonths(-1)))
            {
                // Monthly rule: the history has a job in the candidate's month, every other month
                // has exactly one job, the candidate is not a month end, and a job fell on the
                // same date one month earlier. Example: jobs on 15 Jan, 15 Feb and 3 Mar make 15
                // Mar a missed day.
                return intelligenceModelBase;
            }

            return null;
        }

        /// <summary>
        /// Returns true when more than N+1 distinct job days exist and the newest N+1 are
        /// consecutive, with N being ConsecutiveJobsDaysForDailyBackups. Example with N of 3: days
        /// D, D-1, D-2, D-3 and D-10 are five, and the first three gaps are one day, so true; D to
        /// D-3 alone are only four, so false.
        /// </summary>
        private bool HasConsecutiveJobsDays(List<MissedBackupJob> backupJobs)
        {
            var jobDays = backupJobs
                .Select(j => j.BackupDay)
                .Distinct()
                .OrderByDescending(j => j)
                .ToList();

            if (jobDays == null || jobDays.Count <= _settings.ConsecutiveJobsDaysForDailyBackups + 1) return false;

            for (var i = 0; i < _settings.ConsecutiveJobsDaysForDailyBackups; i++)
            {
                // The days are sorted newest first, so each day minus one equals the next (older)
                // entry.
                if (jobDays[i].AddDays(-1) != jobDays[i + 1]) return false;
            }

            return true;
        }

        /// <summary>
        /// ML pass: uses the DAL for the configured model type, builds candidate days over the
        /// DaysToPredict window, groups them by model path, and for each group loads the stored
        /// model and predicts all its candidate days in one call. Kept outputs are saved together,
        /// and any error outside a group is logged as finished with errors rather than thrown.
        /// </summary>
        private async Task RunPredictionsBasedOnMLModels()
        {
            try
            {
                var allClientsToPredict = _missedBackupsDAL.GetClientsForPrediction(_settings.DaysToLookback).ToList();
                var totalClientsToPredict = allClientsToPredict?.Count() ?? 0;

                if (totalClientsToPredict == 0)
                {
                    ActivityLog.AddActivityLog("No active clients to predict based on ML models", _requestId);
                    Log.Info($"<{_settings.ServiceName}.GetBackupTargetsToPredict >> No active clients to predict based on ML models");
                    return;
                }


                ActivityLog.AddActivityLog($"Getting backup targets and levels to predict for: {totalClientsToPredict} clients.", _requestId);
                Log.Info($"<{_settings.ServiceName}.Getting backup targets and levels to predict for: {totalClientsToPredict} clients.");

                // Leaves the window set to the DaysToPredict span.
                var backupTargets = await GetBackupTargetsToPredict(allClientsToPredict.ToList());
                ActivityLog.AddActivityLog($"Number of Targets For prediction using ML approach {backupTargets?.Count}", _requestId);
                Log.Info($"Number of Targets For prediction using ML approach {backupTargets?.Count}");


                // Grouped with true, unlike training's false; each saved prediction takes its
                // client, target, level and policy ids from the group's first candidate.
                var backupTartgetPerLevel = backupTargets
                    ?.ToLookup(
                        target => _machineLearningService.GetJobModelPath(target, true),
                        target => target
                    );
                ActivityLog.AddActivityLog($"RunPredictionsBasedOnMLModels >> Evaluating possible missing targets...", _requestId);


                using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);
                {
                    var missedTargetPredictions = new List<MissedBackupPredicted>();

                    var tasks = new List<Task>();

                    foreach (var key in backupTartgetPerLevel)
                    {
                        // One task per group, all created at once and throttled by the semaphore.
                        tasks.Add(Task.Run(async () =>
                        {
                            await semaphore.WaitAsync();

                            try
                            {
                                var bkp = key.First();
                                var aiModel = _machineLearningService.GetModel(bkp.ClientId, bkp.TargetId, bkp.LevelId, bkp.BackupPolicyId, bkp.ModelType);
                                var model = new MachineLearningModel(_settings.ModelType, aiModel, _settings.IntervalDaysToRetryTraining, _settings.MinJobsToGenerateModel);

                                // A group whose model cannot be created produces no predictions
                                // and no error.
                                if (model.CreateModel())
                                {
                                    var modelGenerator = new MissedBackupModel(model, _settings);
                                    var outputs = modelGenerator.Predict(key.ToList());

                                    if (outputs != null)
                                    {
                                        lock (missedTargetPredictions)
                                        {
                                            // Only positive labels with a probability strictly
                                            // above MinConfidenceLevel are kept; with 70, a
                                            // probability of 0.8 becomes confidence 80 and is
                                            // saved, while 0.65 is dropped.
                                            missedTargetPredictions.AddRange(outputs
                                                .Where(x => x.PredictedLabel && (x.Probability * 100) > _settings.MinConfidenceLevel)
                                                .Select(x => new MissedBackupPredicted
                                                {
                                                    ModelType = _settings.ModelType,
                                                    MissedDate = x.MissedDate,
                                                    ClientId = bkp.ClientId,
                                                    TargetId = bkp.TargetId,
                                                    LevelId = bkp.LevelId,
                                                    BackupPolicyId = bkp.BackupPolicyId,
                                                    confidence = x.Probability * 100,
                                                    PredictedLabel = x.PredictedLabel,
                                                    Probability = x.Probability,
                                                    Score = x.Score,
                                                })
                                            .ToList());
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing group is logged and the other groups continue.
                                var msgLog = $"{_settings.ServiceName}>RunPredictions> Error on RunPredictionsBasedOnMLModels on {key?.Key}";
                                Log.Error($"{msgLog} - {ex.Message}", ex);
                                ActivityLog.AddActivityLog(msgLog, _requestId, ActivityLog.LevelCode.Warning);
                            }
                            finally
                            {
                                semaphore.Release();
                            }
                        }));
                    }

                    // Every group is awaited before the count is logged and the predictions saved,
                    // so no task is still adding to the list.
                    await Task.WhenAll(tasks);
                    Log.Info($"<{_settings.ServiceName}.RunPredictions> RunPredictionsBasedOnMLModels >> Number of predictions done: {missedTargetPredictions?.Count() ?? 0}");
                    ActivityLog.AddActivityLog($"<{_settings.ServiceName}.RunPredictions> RunPredictionsBasedOnMLModels >> Number of predictions done: {missedTargetPredictions?.Count() ?? 0}", _requestId);

                    if (missedTargetPredictions?.Any() == true)
                    {
                        Log.Info($"<{_settings.ServiceName}.RunPredictions> RunPredictionsBasedOnMLModels >> Saving Predictions...");
                        ActivityLog.AddActivityLog($"<{_settings.ServiceName}.RunPredictions> RunPredictionsBasedOnMLModels >> Saving Predictions...", _requestId);
                        _missedBackupsDAL.SaveMissedBackupPredictions(missedTargetPredictions);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error($"{_settings.ServiceName}>RunPredictions> RunPredictionsBasedOnMLModels >> Error", ex);
                ActivityLog.AddActivityLog($"{_settings.ServiceName}>RunPredictions> RunPredictionsBasedOnMLModels >> Finished with Errors. See logs for details.",
                    _requestId, ActivityLog.LevelCode.Error);
            }

            Log.Info($"<{_settings.ServiceName}.RunPredictions> RunPredictionsBasedOnMLModels >> Finished...");
        }
    }
}
