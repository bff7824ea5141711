/*
 * Reads backup, restore, account and group records from the Renvinex OData client and turns them
 * into Selrifen jobs and clients through the mapper. Most reads pass through
 * ExecuteCapturedMethod: it either replays recorded results from a capture store picked by the
 * backup update type, or runs the query with optional retries and records the result.
 * GetFuncResultWithFailRetry repeats a failing query up to the configured count, with a blocking
 * wait between tries. GetBackupClients yields the account list and tenant list that the job
 * methods then take as input.
 */
using Renvinex.Mappers;
using Renvinex.RenvinexOdataService;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using Selrifen.ManagedAPI.Extensions;
using Common.Extensions;
using Selrifen.ManagedAPI;
using static Renvinex.CommonRed.CommonConst;
using Selrifen.Capture;
using System.Diagnostics.Eventing.Reader;
using Renvinex.CommonRed.Dto;
using System.Threading;
using System.Security.Cryptography;

namespace Renvinex.Services
{
    internal class RenvinexToPelroRix
    {
        private readonly RenvinexBackupUpdateType _backupUpdateType;
        private readonly RenvinexApiClient _renvinexOdataApiClient;
        private readonly RenvinexToSelrifenMapper _renvinexToSelrifenMapper;
        private readonly int _retryCount;
        private readonly int _retryWaitSeconds;
        /// <summary>
        /// Selects the capture store used for playback and recording; it is set only for the
        /// BackupLog and Policy update types and stays null for any other value.
        /// </summary>
        private string CaptureName { get; set; }

        static class Const
        {
            public const string BackupLogCaptureName = "BackupLogCapture";
            public const string PolicyCaptureName = "PolicyCapture";
            public const int DefaultPageSize = 100;
        }
        public RenvinexToPelroRix(RenvinexApiClient RenvinexOdataApiClient, RenvinexBackupUpdateType backupUpdateType, int retryCount, int retryWaitSeconds)
        {
            _renvinexOdataApiClient = RenvinexOdataApiClient;
            _renvinexToSelrifenMapper = new RenvinexToSelrifenMapper();
            _backupUpdateType = backupUpdateType;

            switch (backupUpdateType)
            {
                case RenvinexBackupUpdateType.BackupLog: CaptureName = Const.BackupLogCaptureName; break;
                case RenvinexBackupUpdateType.Policy: CaptureName = Const.PolicyCaptureName; break;
            }

            // Non-positive settings fall back to defaults, so a caller passing 0 and 0 gets 3
            // tries with 10 seconds between them.
            _retryCount = retryCount > 0 ? retryCount : 3;
            _retryWaitSeconds = retryWaitSeconds > 0 ? retryWaitSeconds : 10;
        }

        public List<BackupJob> GetBackupJobsFromRestores(DateTime fromDate
            , DateTime toDate
            , List<BackupAccountView> backupAccountDtos
            , List<BackupGroupView> renvinexSelectedTenants)
        {
            var bockadaQueryResults = new List<BackupJob>();

            // All restores are fetched and then filtered here in memory, so the date range is
            // compared against the UTC value of LogDateTime, and both ends are inclusive.
            var restoreResults = GetAllRestores() ?? new List<Restores>();
            restoreResults = restoreResults?
                .Where(x => x.LogDateTime.UtcDateTime >= fromDate 
                    && x.LogDateTime.UtcDateTime <= toDate)
                .DistinctBy(x => (x.RestoreTraceId, x.AccountId, x.RestoreDate))
                .ToList();

            if (restoreResults != null
                || restoreResults.Any())
            {
                bockadaQueryResults.AddRange(_renvinexToSelrifenMapper.MapRestoresToSelrifenJobs(restoreResults, backupAccountDtos));
            }

            return bockadaQueryResults;
        }

        public List<BackupJob> GetBackupJobs(DateTime fromDate
            , DateTime toDate
            , List<BackupAccountView> backupAccountDtos
            , List<BackupGroupView> renvinexSelectedTenants)
        {
            var bockadaQueryResults = new List<BackupJob>();
            // Account ids from the selected accounts; successful backups come back for every
            // account in the date range and are narrowed to these ids here.
            var accountIds = backupAccountDtos.Select(x => x.Id).ToList();


            #region Successful Backups
            var successfulBackups = GetSuccessfulBackupsByDateRange(fromDate, toDate);

            successfulBackups = successfulBackups?
                .Where(x => accountIds.Contains(x.AccountId))
                .DistinctBy(x => (x.BackupTraceId, x.AccountId, x.BackupTime))
                .ToList();

            if (successfulBackups != null
                && successfulBackups.Any())
            {
                bockadaQueryResults.AddRange(_renvinexToSelrifenMapper.MapRenvinexJobsToSelrifenJobs(successfulBackups, backupAccountDtos));
            }
            #endregion

            #region Failing Backups
            // The outer call runs without retry because the inner method already retries each
            // per-account query. Recording or playback still applies to the combined result.
            var failingBackups = ExecuteCapturedMethod(() => GetFailedBackupsByDateRangeWithFailRetry(fromDate, toDate, backupAccountDtos), false);
            // Duplicates are removed before mapping so that the same failed analysis is not turned
            // into two jobs.
            failingBackups = failingBackups?.DistinctBy(x => (x.Id, x.BackupAccountId, x.BackupDate)).ToList();

            if (failingBackups != null
                && failingBackups.Any())
            {
                bockadaQueryResults.AddRange(_renvinexToSelrifenMapper.MapRenvinexJobsToSelrifenJobs(failingBackups, backupAccountDtos));
            }
            #endregion

            // DistinctBy keeps the first job for each key. Successful backups are added first, so
            // they win over a failed entry with the same key.
            bockadaQueryResults = bockadaQueryResults.DistinctBy(x => x.Key).ToList();

            return bockadaQueryResults;
        }

        public GetBackupClientsDto GetBackupClients(List<string> selectedTenants)
        {
            var restResult = new GetBackupClientsDto();
            var renvinexSelectedTenants = new List<BackupGroupView>();

            // A null or empty tenant selection means every group is used, as the log line in the
            // else branch reports.
            if (selectedTenants?.Any() == true)
            {
                renvinexSelectedTenants = GetAllTenants(RenvinexGroupType.Group)
                    .Where(x => selectedTenants.Contains(x.Name)).ToList();
            }
            else
            {
                renvinexSelectedTenants = GetAllTenants(RenvinexGroupType.Group);
                Logger.LogDomInfo($"Collecting based on all {renvinexSelectedTenants.Count} tenants, since no tenants were selected for the current Backup Server.");
            }

            var backupAccounts = GetBackupAccounts();
            // If there are no accounts or no matching tenants, the result is returned with its
            // initial values.
            if (backupAccounts?.Any() == true
                && renvinexSelectedTenants?.Any() == true)
            {
                // Keeps only accounts whose BackupGroupId matches the id of a selected tenant, so
                // clients are mapped only for those tenants.
                restResult.BackupAccountDtos = backupAccounts.Where(x => renvinexSelectedTenants.Select(y => y.Id).Contains(x.BackupGroupId)).ToList();
                restResult.Clients.AddRange(_renvinexToSelrifenMapper.MapBackupAccountsToClients(restResult.BackupAccountDtos, renvinexSelectedTenants));
                restResult.RenvinexSelectedTenants = renvinexSelectedTenants;
            }

            return restResult;
        }

        public List<BackupAccountView> GetBackupAccounts()
        {
            return ExecuteCapturedMethod(() => _renvinexOdataApiClient.Accounts.GetAllPages().ToList());
        }

        public List<Restores> GetAllRestores()
        {
            return ExecuteCapturedMethod(() => _renvinexOdataApiClient.Restores.GetAllPages().ToList());
        }

        public List<BackupAccountView> GetFirstNBackupAccountsUncaptured(int count = 10)
        {
            // Retries but skips capture and playback, so this always calls the live API.
            return GetFuncResultWithFailRetry(() => _renvinexOdataApiClient.Accounts.Take(count).ToList());
        }

        public List<Backups> GetSuccessfulBackupsByDateRange(DateTime fromDate, DateTime toDate)
        {
            var backups = new List<Backups>();

            // Pages through the backups query until a page comes back empty. Page i skips 100 * i
            // records: with i = 2 it skips 200 and asks for records 201 to 300. A short final page
            // is followed by one more call that returns nothing and ends the loop.
            for (int i = 0; ; i++)
            {
                var result = ExecuteCapturedMethod(() => _renvinexOdataApiClient.Backups
                        .Where(x => x.BackupTime >= fromDate && x.BackupTime <= toDate)
                        .Skip(100 * i)           //skip already collected pages
                        .Take(100).ToList()    //take page for a single call
                    , true);
                    
                //no results break from paging loop
                if (result == null
                    || !result.Any())
                {
                    break;
                }

                backups.AddRange(result);
            }

            return backups;
        }

        public List<Analysis> GetFailedBackupsByDateRangeWithFailRetry(DateTime fromDate, DateTime toDate, List<BackupAccountView> backupAccountDtos)
        {
            var queryResult = new List<Analysis>();

            // Runs a separate query for each account, so the number of API calls grows with the
            // number of accounts, and each query retries on its own.
            foreach (var account in backupAccountDtos)
            {
                var result = GetFuncResultWithFailRetry(() => _renvinexOdataApiClient.Analysis
                    .Where(x => x.BackupDate >= fromDate && x.BackupDate <= toDate
                        && x.Success == false
                        && x.BackupAccountId == account.Id).ToList()
                    );

                if (result != null
                    && result.Any()
                    )
                {
                    queryResult.AddRange(result);
                }
            }

            return queryResult;
        }

        public List<BackupGroupView> GetAllTenants(RenvinexGroupType groupType = RenvinexGroupType.Group)
        {
            return ExecuteCapturedMethod(() => _renvinexOdataApiClient.Groups
                .Where(x => x.GroupType == (int)groupType).ToList());
        }

        List<BackupGroupView> GetTenantsByGroupType(RenvinexGroupType renvinexGroupType)
        {
            return ExecuteCapturedMethod(() => _renvinexOdataApiClient.Groups
                .Where(x => x.GroupType == (int)renvinexGroupType).ToList());
        }
        /// <summary>
        /// Playback is checked before the client check, so recorded data can be returned even when
        /// no API client was supplied. In capture mode the live result, including a default value,
        /// is serialized and stored under the method name.
        /// </summary>
        private T ExecuteCapturedMethod<T>(Expression<Func<T>> targetMethod, bool isUseFailRetry = true)
        {
            // The recording key comes from the outermost call in the lambda. For the accounts
            // query that call is ToList, and for the failing-backups lambda it is
            // GetFailedBackupsByDateRangeWithFailRetry.
            var methodName = GetMethodName(targetMethod);
            var util = CaptureUtil.Get(CaptureName);
            var resultToReturn = default(T);

            //**Playback**
            //check if this already has a capture file component
            if (util.PlayingBack(methodName))
            {
                return util.DataContractDeserializeObject<T>(util.ReadPlayback(methodName));
            }

            //**Capture**
            if (_renvinexOdataApiClient == null)
            {
                throw new CollectBackupException("Renvinex REST Api Client was not provided!");
            }

            // Compiling the expression turns it into a delegate. Invoking that delegate runs the
            // query against the service at that point.
            resultToReturn = isUseFailRetry ? GetFuncResultWithFailRetry(targetMethod) : targetMethod.Compile().Invoke();

            if (util.Capturing(methodName)) { util.WriteCapture(methodName, util.DataContractSerializeObject(resultToReturn)); }

            return resultToReturn;

        }

        private T GetFuncResultWithFailRetry<T>(Expression<Func<T>> targetMethod)
        {
            var methodName = GetMethodName(targetMethod);
            var resultToReturn = default(T);
            var tryCount = 0;

            // The expression is compiled and invoked again on each try, so every retry sends a new
            // request. With a retry count of 3, tries 1 and 2 log and wait on failure, and a third
            // failure is rethrown to the caller.
            do
            {
                tryCount++;

                try
                {
                    resultToReturn = targetMethod.Compile().Invoke();
                    return resultToReturn;
                }
                catch (Exception ex)
                {
                    // Waits only while more tries remain, so no time is spent sleeping before the
                    // final exception is thrown.
                    if (tryCount < _retryCount)
                    {
                        ProcessDelay(methodName, tryCount, ex, _retryWaitSeconds);
                    }
                    else
                    {
                        throw ex;
                    }
                }

            } while (tryCount < _retryCount);

            return resultToReturn;
        }

        private void ProcessDelay(string methodName, int currentTry, Exception ex, int customWaitSeconds = 10)
        {
            // Repeats the constructor's fallback, so a non-positive wait becomes 10 seconds even
            // when this method is called directly.
            var waitSeconds = customWaitSeconds > 0 ? customWaitSeconds : 10;
            var waitTime = new TimeSpan(0, 0, waitSeconds);

            //debug log
            Logger.LogDomInfo($"{DateTime.UtcNow:o}: Delay for {waitTime}, retry call [{currentTry}] to {methodName}. " +
                    $"Error: {ex.Message}. Inner Exception: {ex.InnerException}{Environment.NewLine}");

            //run retry wait
            Thread.Sleep(waitTime);
        }
        private string GetMethodName<T>(Expression<Func<T>> targetMethod)
        {
            var methodName = string.Empty;

            // A lambda whose body is not a method call, such as one that reads a property, gives
            // an empty name. All such calls then share the same capture key.
            if (targetMethod.Body is MethodCallExpression methodCallExpression)
            {
                methodName = methodCallExpression.Method.Name;
            }

            return methodName;
        }
    }
}
