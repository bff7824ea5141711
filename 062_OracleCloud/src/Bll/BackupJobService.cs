/*
 * Collects backup records of one resource kind, compartment by compartment, and turns them into
 * BackupJob objects while remembering each distinct client seen. The public CollectBackupJobs
 * walks compartments one at a time. For each compartment a derived class first fetches raw records
 * (GetBackups), then enriches them in place (GetAdditionalBackupInfo), then maps each record to
 * zero or more jobs (ParseToSelrifenBackupJob). Clients gathered during mapping stay in _clients
 * across calls and are returned by GetClients. The static helpers convert levels, durations, sizes
 * and job status for derived classes to use while mapping.
 */
using Selrifen.ManagedAPI;
using Oci.IdentityService.Models;
using OracleCloud.Common;
using OracleCloud.Dal.Common;
using OracleCloud.IoC.Repositories;
using OracleCloud.IoC.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OracleCloud.Bll
{
    public abstract class BackupJobService<T> : IBackupJobService, ICollectClientTags where T : class
    {
        protected readonly BackupJobServiceOptions _options;
        protected readonly IApiRepository _apiRepository;
        protected abstract string ProprietaryClientType { get; }
        /// <summary>
        /// Written onto every Client this class records, alongside ProprietaryClientType, which is
        /// also used in the log lines.
        /// </summary>
        protected abstract string CannonicalClientType { get; }

        #region Constructors
        public BackupJobService(BackupJobServiceOptions options, IApiRepository apiRepository)
        {
            _options = options;
            _apiRepository = apiRepository;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Keyed by client name and never cleared, so clients from every earlier call on this
        /// instance remain; when a name repeats, the first Client stored wins.
        /// </summary>
        private readonly Dictionary<string, Client> _clients = new Dictionary<string, Client>();
        /// <summary>
        /// Shared with derived classes; GetClientTags returns whatever it holds at call time.
        /// </summary>
        protected readonly Dictionary<string, ClientTag> _tags = new Dictionary<string, ClientTag>();
        #endregion

        #region Public methods
        /// <summary>
        /// Compartments are processed sequentially, so jobs appear in compartment order. A null
        /// list throws NullReferenceException from the foreach.
        /// </summary>
        public async Task<List<BackupJob>> CollectBackupJobs(List<Compartment> compartments, DateTime startDate, DateTime endDate)
        {
            List<BackupJob> backups = new List<BackupJob>();
            foreach (Compartment compartment in compartments)
            {
                backups.AddRange(await CollectBackupJobs(compartment, startDate, endDate));
            }

            return backups;
        }

        public List<Client> GetClients()
        {
            return _clients.Values.ToList();
        }

        public List<ClientTag> GetClientTags()
        {
            return _tags.Values.ToList();
        }
        #endregion

        #region Protected methods
        protected async Task<List<BackupJob>> CollectBackupJobs(Compartment compartment, DateTime startDate, DateTime endDate)
        {
            Utils.LogDomInfo("Collecting {0} backups in compartment {1}...", ProprietaryClientType, compartment.Name);

            List<BackupJob> selrifenBackupJobs = new List<BackupJob>();

            // A null result from the derived class is treated as no backups, so the compartment
            // yields an empty list rather than failing.
            List<T> backups = await GetBackups(compartment.Id, startDate, endDate) ?? new List<T>();

            Utils.LogDomInfo("Getting additional backup info...");
            // Must run before parsing, because the enriched records are what
            // ParseToSelrifenBackupJob reads.
            await GetAdditionalBackupInfo(backups);

            Utils.LogDomInfo("Parsing data to Selrifen backup jobs...");
            foreach (T item in backups)
            {
                List<BackupJob> backupJobs = ParseToSelrifenBackupJob(compartment, item);
                // A null from the parser skips the record, and no client is recorded for it.
                if (backupJobs != null)
                {
                    selrifenBackupJobs.AddRange(backupJobs);
                    foreach (BackupJob job in backupJobs)
                    {
                        // Contact is the compartment name; if the same client name appears in a
                        // later compartment, the first compartment's entry is kept.
                        AddBackupClient(new Client
                        {
                            ClientName = job.ClientName,
                            Contact = compartment.Name,
                            CanonicalClientType = CannonicalClientType,
                            ProprietaryClientType = ProprietaryClientType
                        });
                    }
                }
            }
            Utils.LogDomInfo("{0} backups found: {1}", ProprietaryClientType, selrifenBackupJobs.Count);

            return selrifenBackupJobs;
        }

        /// <summary>
        /// The lookup is case-insensitive through upper-casing: "incr" is looked up as "INCR". On a
        /// miss it returns level code 100, "Other", keeping the original name. A null name throws
        /// on ToUpper.
        /// </summary>
        protected static Level GetBackupLevel(string proprietaryLevelName)
        {
            return Constants.LevelDict.ContainsKey(proprietaryLevelName.ToUpper())
                ? Constants.LevelDict[proprietaryLevelName.ToUpper()]
                : new Level
                {
                    LevelCode = 100L,
                    CanonicalName = "Other",
                    LevelName = proprietaryLevelName
                };
        }

        protected static long GetJobDurationInMs(DateTime? start, DateTime? end)
        {
            // Seconds are rounded to a whole number before scaling, so milliseconds are lost: a
            // span of 2.6 s gives 3000. Convert.ToInt64 rounds halves to even, so 2.5 s gives
            // 2000. If either time is missing the result is 0, and the result is negative when end
            // precedes start.
            return start != null && end != null ? Convert.ToInt64(((TimeSpan)(end - start)).TotalSeconds) * 1000 : 0L;
        }

        /// <summary>
        /// A null value returns -1. Any non-numeric type throws. Otherwise the value is multiplied
        /// by 1024 raised to the enum's integer value, and the fractional part is dropped: 1.5 with
        /// a unit whose integer value is 3 gives 1610612736.
        /// </summary>
        protected static long GetBytes(object value, SizeUnit power)
        {
            if (value == null)
            {
                return -1;
            }

            Type type = value.GetType();
            if (type != typeof(Byte)
                && type != typeof(SByte)
                && type != typeof(Int16)
                && type != typeof(UInt16)
                && type != typeof(Int32)
                && type != typeof(UInt32)
                && type != typeof(Int64)
                && type != typeof(UInt64)
                && type != typeof(Single)
                && type != typeof(Double)
                && type != typeof(Decimal))
            {
                throw new InvalidOperationException("Type must be a numeric value type.");
            }

            return (long)(Convert.ToDouble(value) * Math.Pow(1024d, (int)power));
        }

        /// <summary>
        /// Any positive errorCount marks the event as a software error with the non-zero
        /// proprietary code and records ErrorCount as 1 whatever the count. The event is dated at
        /// the job's start, and bj.BackupEvent must already exist.
        /// </summary>
        protected static void AddJobStatusMessage(BackupJob bj, string jobStatus, int errorCount)
        {
            ErrorSet errorSet = errorCount > 0 ? ErrorSet.BACKUP_SOFTWARE_ERROR : ErrorSet.BACKUP_NOT_AN_ERROR;
            string proprietaryCode = errorCount > 0 ? "BOC_OCI0001" : "BOC_OCI0000";

            BackupEvent bm = new BackupEvent()
            {
                EventDate = bj.StartDate,
                MessageText = $"Job completed with status \"{jobStatus}\"",
                ErrorCount = errorCount > 0 ? 1 : 0,
                ErrorSet = (long)errorSet,
                ProprietaryErrorCode = proprietaryCode
            };

            bj.BackupEvent.Add(bm);
        }
        #endregion

        #region Abstract methods
        protected abstract Task<List<T>> GetBackups(string compartmentId, DateTime startDate, DateTime endDate);

        protected abstract List<BackupJob> ParseToSelrifenBackupJob(Compartment compartment, T backup);

        protected abstract Task GetAdditionalBackupInfo(List<T> backups);
        #endregion

        #region Private methods
        /// <summary>
        /// Skips names already present, so the first Client recorded for a name is kept.
        /// </summary>
        private void AddBackupClient(Client client)
        {
            if (!_clients.ContainsKey(client.ClientName))
            {
                _clients.Add(client.ClientName, client);
            }
        }
        #endregion
    }
}
