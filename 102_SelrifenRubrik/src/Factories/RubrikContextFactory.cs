/*
 * Builds the RubrikContext by pulling cluster info, client hosts, host shares, fileset templates
 * and SLA domain summaries through the backup mapper, one after another. Each fetch is timed under
 * its own StatisticsStopwatch label. The cluster info goes to the repository service before the
 * hosts are fetched. The results are bundled with the two SQL ignore flags. The private Get
 * helpers load filesets, databases and volume groups and return an empty bag for media-inventory
 * runs, on a mapper error, or when the mapper returns null.
 */
using System;
using System.Collections.Concurrent;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Utils;

namespace Selrifen.Rubrik.Factories
{
    internal class RubrikContextFactory
    {
        private readonly IRubrikBackupMapper _rubrikBackupMapper;
        private readonly RepositoryService _repositoryService;
        private readonly ClientHostDataFactory _clientHostDataFactory;
        private readonly StatisticsStopwatch _statisticsStopwatch;

        public RubrikContextFactory(IRubrikBackupMapper captureMapper, RepositoryService repositoryService, ClientHostDataFactory clientHostDataFactory, StatisticsStopwatch statisticsStopwatch)
        {
            _rubrikBackupMapper = captureMapper;
            _repositoryService = repositoryService;
            _clientHostDataFactory = clientHostDataFactory;
            _statisticsStopwatch = statisticsStopwatch;
        }

        /// <summary>
        /// Nothing here catches exceptions, so a failing mapper call stops the later fetches and
        /// propagates to the caller.
        /// </summary>
        public RubrikContext Factory(BackupUpdateType backupUpdateType, YesNoSelection ignoreSQLTransactionLogs, YesNoSelection ignoreSQLReplicationJobs)
        {
            
            // Each timer is stopped right after its step, so its label records only that fetch
            // and, for the later steps, its log line.
            var getClusterInfoTimer = _statisticsStopwatch.Start("RubrikContextFactory::Factory::GetClusterInfo");
            var rubrikCluster = _rubrikBackupMapper.GetClusterInfo();
            getClusterInfoTimer.Stop();


            // Stores the cluster's version in the repository service before any host, share or
            // template data is read.
            _repositoryService.SetServerVersion(rubrikCluster);

            var getHostDataTimer = _statisticsStopwatch.Start("RubrikContextFactory::Factory::GetHostsData");
            // The injected client host factory is passed to the mapper, which builds the host
            // entries with it.
            var clientHosts = _rubrikBackupMapper.GetHostsData(_clientHostDataFactory);

            Logger.LogInfo($"{clientHosts.Count} hosts fetched");
            getHostDataTimer.Stop();


            var getSharesTimer = _statisticsStopwatch.Start("RubrikContextFactory::Factory::GetShares");
            var hostShareDetailsAll = _rubrikBackupMapper.GetShares();

            Logger.LogInfo($"{hostShareDetailsAll.Count} host shares fetched");
            getSharesTimer.Stop();


            var getFilesetTemplatesTimer = _statisticsStopwatch.Start("RubrikContextFactory::Factory::GetFilesetTemplates");
            var filesetTemplates = _rubrikBackupMapper.GetFilesetTemplates();

            Logger.LogInfo($"{filesetTemplates.Count} templates fetched");
            getFilesetTemplatesTimer.Stop();


            var getSlaDomainSummariesTimer = _statisticsStopwatch.Start("RubrikContextFactory::Factory::GetSlaDomainSummaries");
            var slaDomainSummary = _rubrikBackupMapper.GetSlaDomainSummaries();

            Logger.LogInfo($"{slaDomainSummary.Count} sla's fetched");
            getSlaDomainSummariesTimer.Stop();

            // The constructor takes its arguments by position, so the order of the flags and
            // collections here must match its parameter list.
            var rubrikContext = new RubrikContext(ignoreSQLTransactionLogs, ignoreSQLReplicationJobs, rubrikCluster, clientHosts, hostShareDetailsAll, filesetTemplates, slaDomainSummary);

            return rubrikContext;
        }

        /// <summary>
        /// Media-inventory runs get an empty bag without any API call. On error, an error entry and
        /// a warning are logged and an empty bag is returned, so callers never receive null.
        /// </summary>
        private ConcurrentBag<FilesetSummary> GetFilesets(BackupUpdateType backupUpdateType)
        {
            if (backupUpdateType == BackupUpdateType.MediaInventory)
                return new ConcurrentBag<FilesetSummary>();

            ConcurrentBag<FilesetSummary> filesets = null;

            try
            {
                filesets = _rubrikBackupMapper.GetFilesets();
            }
            catch (Exception e)
            {
                Logger.LogError("GetMsdSqlDbEvents::Rubrik Error Api::FilesetGet:{0}, for cluster  {1}", e.Message, "local");
                Logger.LogDomWarn("Review the configuration on Rubrik related to the databases: " + e.Message);
            }

            // A null result from the mapper is treated the same as a failed call.
            return filesets == null
                ? new ConcurrentBag<FilesetSummary>()
                : filesets;
        }

        /// <summary>
        /// Same pattern as GetFilesets, applied to SQL Server databases.
        /// </summary>
        private ConcurrentBag<MssqlDbSummary> GetDatabases(BackupUpdateType backupUpdateType)
        {
            if (backupUpdateType == BackupUpdateType.MediaInventory)
                return new ConcurrentBag<MssqlDbSummary>();

            ConcurrentBag<MssqlDbSummary> databases = null;

            try
            {
                databases = _rubrikBackupMapper.GetDatabases();
            }
            catch (Exception e)
            {
                Logger.LogError("GetMsdSqlDbEvents::Rubrik Error Api::MssqlDbGet:{0}, for cluster  {1}", e.Message, "local");
                Logger.LogDomWarn("Review the configuration on Rubrik related to the databases: " + e.Message);
            }

            return databases == null
                ? new ConcurrentBag<MssqlDbSummary>()
                : databases;
        }

        /// <summary>
        /// Same pattern again, applied to volume groups.
        /// </summary>
        private ConcurrentBag<VolumeGroupSummary> GetVolumes(BackupUpdateType backupUpdateType)
        {
            if (backupUpdateType == BackupUpdateType.MediaInventory)
                return new ConcurrentBag<VolumeGroupSummary>();

            ConcurrentBag<VolumeGroupSummary> volumes = null;

            try
            {
                volumes = _rubrikBackupMapper.GetVolumes();
            }
            catch (Exception e)
            {
                Logger.LogError("GetMsdSqlDbEvents::Rubrik Error Api::MssqlDbGet:{0}, for cluster  {1}", e.Message, "local");
                Logger.LogDomWarn("Review the configuration on Rubrik related to the databases: " + e.Message);
            }

            return volumes == null
                ? new ConcurrentBag<VolumeGroupSummary>()
                : volumes;
        }
    }
}
