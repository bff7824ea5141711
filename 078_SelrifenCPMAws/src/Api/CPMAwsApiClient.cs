using Selrifen.CPMAws.Api.Model;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.CPMAws.Api
{
    /// <summary>
    /// Thin wrapper over the backup manager REST API; list calls throw on failure, while per-item
    /// calls log the error and return empty lists.
    /// </summary>
    public class CPMAwsApiClient
    {
        private readonly RequestManager _reqManager;

        public CPMAwsApiClient(string serverName, string apiKey)
        {
            _reqManager = new RequestManager(serverName, apiKey);
        }

        /// <summary>
        /// Retrieves a list of CPM accounts.
        /// </summary>
        /// <exception cref="CPMAwsException">Raised when request wasn't successful.</exception>
        public List<CpmAccount> GetAccountsList()
        {
            // Passes an empty query dictionary; this call takes no paging parameters.
            return _reqManager.ExecuteGetRequest<List<CpmAccount>>("accounts/", new Dictionary<string, string>
            {
            });
        }
        /// <summary>
        /// Retrieves a list of policies.
        /// </summary>
        /// <exception cref="CPMAwsException">Raised when request wasn't successful.</exception>
        public List<ProtectionPolicy> GetPoliciesList()
        {
            return _reqManager.ExecuteGetRequest<List<ProtectionPolicy>>("policies/", new Dictionary<string, string>
            {
            });
        }

        /// <summary>
        /// Retrieves a list of Regions.
        /// </summary>
        /// <exception cref="CPMAwsException">Raised when request wasn't successful.</exception>
        public List<CpmAwsRegion> GetRegionsList()
        {
            return _reqManager.ExecuteGetRequest<List<CpmAwsRegion>>("regions/", new Dictionary<string, string>
            {
            });
        }

        /// <summary>
        /// Returns the policy targets
        /// </summary>
        public List<CpmPolicyTarget> GetPolicyTargetList(long policyId)
        {
            try
            {
                // Target load failures must not stop policy collection, so every error becomes an
                // empty list.
                var targetResult = _reqManager.ExecuteGetRequest<List<CpmPolicyTarget>>(
                    $"policies/{policyId}/targets/", new Dictionary<string, string>());
                return targetResult;
            }
            catch (CPMAwsException apiException)
            {
                // A 403 means the API key cannot read targets; it is logged as an ordinary warning
                // and not as an error.
                if (apiException.StatusCode == 403)
                    Logger.LogWarn($"Current API key credentials does not allow to load policy target for policy {policyId} ");
                else
                    Logger.LogDomWarn("GetPolicyTargetList error: {0}", apiException.ToString());
                return new List<CpmPolicyTarget>();
            }
            catch (Exception generalError)
            {
                Logger.LogDomWarn("GetPoliciyTargetList error: {0}", generalError.ToString());
                return new List<CpmPolicyTarget>();
            }
        }
        /// <summary>
        /// Retrieves a list of backups sorted from oldest to newest based on backup end time.
        /// </summary>
        /// <exception cref="CPMAwsException">Raised when request wasn't successful.</exception>
        public PagedResult<Backup> GetBackupsList(long pageSize, long pageNumber)
        {
            // Pages are ordered by end_time so paging moves from oldest to newest; pageNumber and
            // pageSize go through unchecked.
            var result = _reqManager.ExecuteGetRequest<PagedResult<Backup>>("backups/", new Dictionary<string, string>
            {
                {"page", pageNumber.ToString()},
                {"page_size", pageSize.ToString()},
                {"ordering", "end_time"}
            });
            return result;
        }

        /// <summary>
        /// Retrieves a list of recoveries sorted from oldest to newest based on recovery time.
        /// </summary>
        /// <exception cref="CPMAwsException">Raised when request wasn't successful.</exception>
        public PagedResult<CpmRecovery> GetRecoveriesList(long pageSize, long pageNumber)
        {
            // Ordered by recovery_time, giving oldest-first paging that matches the backup list.
            var result = _reqManager.ExecuteGetRequest<PagedResult<CpmRecovery>>("recoveries/", new Dictionary<string, string>
            {
                {"page", pageNumber.ToString()},
                {"page_size", pageSize.ToString()},
                {"ordering", "recovery_time"}
            });
            return result;
        }

        /// <summary>
        /// Returns the log list.
        /// </summary>
        public List<CpmLog> GetRecoveryLogList(long recoveryId)
        {
            // Any failure gives an empty log list, so a recovery with no logs looks like one whose
            // logs failed to load.
            try
            {
                var result = _reqManager.ExecuteGetRequest<List<CpmLog>>($"recoveries/{recoveryId}/logs/", new Dictionary<string, string>
                {

                });
                return result;
            }
            catch (Exception error)
            {
                Logger.LogDomWarn("GetRecoveryLogList error: {0}", error.ToString());
                return new List<CpmLog>();
            }
        }

        /// <summary>
        /// Returns the log list.
        /// </summary>
        public List<CpmLog> GetBackupLogList(long backupId)
        {
            // As with recovery logs, errors are swallowed and an empty list is returned.
            try
            {
                var result = _reqManager.ExecuteGetRequest<List<CpmLog>>($"backups/{backupId}/logs/", new Dictionary<string, string>
                {

                });
                return result;
            }
            catch (Exception error)
            {
                Logger.LogDomWarn("GetBackupLogList error: {0}", error.ToString());
                return new List<CpmLog>();
            }
        }

        /// <summary>
        /// Returns the snapshot list.
        /// </summary>
        public List<BackupSnapshot> GetBackupSnapshotsList(long backupId)
        {
            // Snapshot failures become an empty list, so a backup is still reported without its
            // snapshots.
            try
            {
                var result = _reqManager.ExecuteGetRequest<List<BackupSnapshot>>($"backups/{backupId}/snapshots/", new Dictionary<string, string>
                {

                });
                return result;
            }
            catch (Exception error)
            {
                Logger.LogDomWarn("GetBackupSnapshotsList error: {0}", error.ToString());
                return new List<BackupSnapshot>();
            }
        }

        /// <summary>
        /// Touches the <see cref="GetAccountsList"/> method and returns true whenever it returns any account.
        /// If the request is rejected, an "Incorrect credentials" exception is thrown.
        /// </summary>
        public bool TestConnection()
        {
            // Returns false when the credentials work but there are no accounts; only rejected
            // requests throw.
            try
            {
                return GetAccountsList().Any();
            }
            catch (AggregateException aggregateException)
            {
                // Async layers can wrap the API error, so the aggregate is flattened to find it
                // before reporting bad credentials.
                if (aggregateException.Flatten().InnerException is CPMAwsException)
                    throw new Exception("Incorrect credentials");
                // Other wrapped failures are rethrown as they are, so network faults are not
                // reported as bad credentials.
                throw;
            }
            catch (CPMAwsException)
            {
                throw new Exception("Incorrect credentials");
            }
        }
    }
}
