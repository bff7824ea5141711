/*
 * Collects storage metrics from a Cohesity cluster and stores them as storage units with keyed
 * attributes. Handle first builds the per-run services from the request. It then fetches cluster,
 * node, tenant, protection job, consumption, storage domain and policy data into instance fields,
 * with at most four calls at a time through a shared semaphore. Three builders read those fields,
 * and each adds StorageUnit records plus matching StorageUnitAttribute records, linked by a fresh
 * Guid per unit, into two concurrent bags. The server version and both bags then go to
 * ServerService, so each step relies on the fields filled by the steps before it.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Infra;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Services;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Services.Interfaces;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using Cohesity;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;

namespace Selrifen.DataCollection.Connectors.Cohesity
{
    /// <summary>
    /// Handles one CohesityStorageCollectionRequest through MediatR; the data of a run is kept in
    /// instance fields rather than passed between methods as arguments.
    /// </summary>
    public class CohesityStorageCollectionRequestHandler : IRequestHandler<CohesityStorageCollectionRequest>
    {
        #region Private Properties
        private readonly ILogger<CohesityStorageCollectionRequestHandler> _logger;

        private readonly IMediator _mediator;

        private readonly IConfiguration _configuration;

        /// <summary>
        /// Created per run in InitializeLocalPropsAndConfigs; every Cohesity API call in
        /// ExecuteAPIRequestsInParallel goes through it.
        /// </summary>
        private IDataAccessService _dataAccessService;

        private ServerService _serverService;

        /// <summary>
        /// Read once before any fetch and stamped on every StorageUnit built in the run.
        /// </summary>
        private DateTime _lastPulledDate;

        private Plugin _connector;

        private int _serverId;

        private string _apiUrl;

        /// <summary>
        /// Set by the cluster fetch; if it is null, every cluster-derived value in the builders
        /// falls back to an empty string, zero or false.
        /// </summary>
        private ClusterResponse _clusterResponse;

        /// <summary>
        /// Nullable, so a missing value reads as false through GetValueOrDefault and the tenant
        /// fetch is skipped.
        /// </summary>
        private bool? _multiTenancyEnabled;

        private List<NodeResponse> _nodesResponse;

        private List<Tenant> _tenants;

        private List<ProtectionJob> _protectionJobs;

        private List<ProtectionJobConsumptionStatsItem> _protectionJobsConsumption;

        /// <summary>
        /// Holds one StorageDomainsResponse per tenant, or a single one without tenants; the
        /// individual domains sit in each response's StatsList.
        /// </summary>
        private List<StorageDomainsResponse> _storageDomains;

        private List<StorageDomainDetailsResponse> _storageDomainDetails;

        private List<PolicyResponse> _policiesResponse;

        /// <summary>
        /// These bags collect the rows to insert, and each StorageUnit's key is repeated on all
        /// attributes that describe it. Nothing in the shown code empties these bags or the lists
        /// above, so a second Handle call on the same instance would add to the first run's data.
        /// </summary>
        private readonly ConcurrentBag<StorageUnit> StorageUnits;

        private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes;

        /// <summary>
        /// Created with four slots and shared by every fetch stage, so at most four API calls run
        /// at once.
        /// </summary>
        private SemaphoreSlim _sharedSemaphore;
        #endregion

        #region Constructor
        public CohesityStorageCollectionRequestHandler(ILogger<CohesityStorageCollectionRequestHandler> logger, IMediator mediator, IConfiguration configuration)
        {
            _logger = logger;
            _mediator = mediator; 
            _configuration = configuration;

            // The fetch lambdas append to these lists instead of assigning them, so the lists must
            // exist before any fetch starts.
            _protectionJobs = new List<ProtectionJob>();
            _protectionJobsConsumption = new List<ProtectionJobConsumptionStatsItem>();
            _storageDomains = new List<StorageDomainsResponse>();
            _storageDomainDetails = new List<StorageDomainDetailsResponse>();
            _policiesResponse = new List<PolicyResponse>();

            StorageUnits = new ConcurrentBag<StorageUnit>();
            StorageUnitAttributes = new ConcurrentBag<StorageUnitAttribute>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Order matters: initialization creates the services and semaphore, fetching fills the
        /// fields, and the three builders read them. The builders catch and log their own errors,
        /// so one failing builder does not stop the others or the insert. Failures in
        /// initialization, fetching, the version update or the insert are logged here and rethrown
        /// to the caller.
        /// </summary>
        public async Task Handle(CohesityStorageCollectionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("Starting Cohesity handler");

                await InitializeLocalPropsAndConfigs(request, cancellationToken);

                await ExecuteAPIRequestsInParallel(cancellationToken);

                GetMetricsForCluster(cancellationToken);

                GetMetricsForProtectionGroups(cancellationToken);

                GetMetricsForStorageDomains(cancellationToken);

                await _serverService.SetServerVersion(_clusterResponse, cancellationToken);

                // Inserts everything the builders added, including units from a builder that
                // stopped partway, since nothing removes bag entries after an error.
                await _serverService.InsertStorageUnitsAndAttributes(StorageUnits, StorageUnitAttributes, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to execute Cohesity handler.");

                throw;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds exactly one unit for the whole cluster, built from cluster stats, node serials and
        /// the file counts of all storage domains. ThrowIfCancellationRequested sits inside the
        /// try, so a cancellation is logged as an error here and the run goes on to the next
        /// builder.
        /// </summary>
        private void GetMetricsForCluster(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // This key ties the unit to each of the twelve attributes added below.
                Guid storageUnitKey = Guid.NewGuid();

                string storageName = _clusterResponse?.Name ?? string.Empty;
                // Joins every hardware model into one comma-separated string; two models A and B
                // give "A, B", and no models give an empty string.
                string storageModel = string.Join(", ", _clusterResponse?.HardwareInfo?.HardwareModels ?? Enumerable.Empty<string>());
                string storageVersion = _clusterResponse?.ClusterSoftwareVersion ?? string.Empty;

                // Serials come from each node's chassis; nodes with no chassis or an empty serial
                // are dropped, so the join leaves no blank entries.
                string storageSerials = string.Join(", ",
                    _nodesResponse?.Select(node => node.ChassisInfo?.ChassisSerial)
                                  .Where(serial => !string.IsNullOrEmpty(serial)) ?? Enumerable.Empty<string>()
                );

                long storageCapacity = _clusterResponse?.Stats?.UsagePerfStats?.PhysicalCapacityBytes ?? 0;
                long storageUsed = _clusterResponse?.Stats?.UsagePerfStats?.TotalPhysicalUsageBytes ?? 0;
                bool storageEncryptionEnabled = _clusterResponse?.EncryptionEnabled ?? false;

                // Compression uses local physical usage as the pre value and bytes written as the
                // post value. Dedup uses bytes in and bytes after dedup. Any missing stat becomes
                // 0 before GetRatio receives it.
                long compPre = _clusterResponse?.Stats?.DataUsageStats?.LocalTotalPhysicalUsageBytes ?? 0;
                long compPost = _clusterResponse?.Stats?.DataUsageStats?.DataWrittenBytes ?? 0;
                double compFactor = ParseHelper.GetRatio(compPre, compPost);

                long dedupPre = _clusterResponse?.Stats?.DataUsageStats?.DataInBytes ?? 0;
                long dedupPost = _clusterResponse?.Stats?.DataUsageStats?.DataInBytesAfterDedup ?? 0;
                double dedupFactor = ParseHelper.GetRatio(dedupPre, dedupPost);

                // Sum over long? skips nulls, and a domain response with no StatsList counts as 0;
                // stats lists [10, null] and a missing list give 10. The -1 applies only if
                // _storageDomains were null, which the constructor prevents.
                long storageNumberOfFiles = _storageDomains?.Sum(sd => sd?.StatsList?.Sum(sl => sl?.Stats?.NumFiles) ?? 0) ?? -1;

                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitKey,
                    ServerId = _serverId,
                    Capacity = storageCapacity,
                    Used = storageUsed,
                    ObjectCount = storageNumberOfFiles,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });

                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageTypeCluster(storageUnitKey));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageName(storageUnitKey, storageName));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PreDedup(storageUnitKey, dedupPre));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PostDedup(storageUnitKey, dedupPost));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_DedupFactor(storageUnitKey, dedupFactor));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PreComp(storageUnitKey, compPre));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PostComp(storageUnitKey, compPost));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_CompressionFactor(storageUnitKey, compFactor));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Encryption(storageUnitKey, storageEncryptionEnabled));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Version(storageUnitKey, storageVersion));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Model(storageUnitKey, storageModel));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Serial(storageUnitKey, storageSerials));

                _logger.LogInformation("Cluster Metrics Collected");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect Cluster Metrics.");
            }
        }

        /// <summary>
        /// Adds one unit per protection job gathered across all tenants, matched by id to its
        /// consumption stats and its policy. With no jobs nothing is added and the success message
        /// is not logged.
        /// </summary>
        private void GetMetricsForProtectionGroups(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (_protectionJobs == null || _protectionJobs.Count == 0)
                    return;

                foreach (var job in _protectionJobs)
                {
                    // Each job gets its own key so that its thirteen attributes can be matched to
                    // its unit.
                    Guid storageUnitKey = Guid.NewGuid();

                    // Only the first consumption entry with the job's Id is used; with no match,
                    // every usage figure below falls back to 0 and the file count to -1.
                    var storageConsumption = _protectionJobsConsumption?.Where(pj => pj.Id == job.Id)?.FirstOrDefault();

                    // Matched on the job's PolicyId; a missing policy gives a maximum lock of 0
                    // and is passed as null to the immutability helpers.
                    var policy = _policiesResponse?.Where(pp => pp.Id == job.PolicyId)?.FirstOrDefault();

                    string storageName = _clusterResponse?.Name ?? string.Empty;
                    string storageGroup = job.Name;
                    string storageGroupType = ParseHelper.GetProtectionGroupType(job);

                    // No API response supplies capacity for a protection group, so -1 is stored.
                    long storageCapacity = -1;

                    long storageUsed = storageConsumption?.Stats?.StorageConsumedBytes ?? 0;

                    // Here compression starts from the dedup output, so the two ratios chain from
                    // bytes in to after dedup to written. For example, 1000 in, 400 after dedup
                    // and 100 written give dedup pre/post 1000/400 and compression pre/post
                    // 400/100.
                    long compPre = storageConsumption?.Stats?.DataInBytesAfterDedup ?? 0;
                    long compPost = storageConsumption?.Stats?.DataWrittenBytes ?? 0;
                    double compFactor = ParseHelper.GetRatio(compPre, compPost);

                    long dedupPre = storageConsumption?.Stats?.DataInBytes ?? 0;
                    long dedupPost = storageConsumption?.Stats?.DataInBytesAfterDedup ?? 0;
                    double dedupFactor = ParseHelper.GetRatio(dedupPre, dedupPost);

                    long storageNumberOfFiles = storageConsumption?.Stats?.NumFiles ?? -1;
                    int storageMinimum = 0;
                    // The minimum lock is fixed at 0, while the maximum is the policy's DataLock
                    // days to keep.
                    int storageMaximum = policy?.DatalockConfig?.DaysToKeep ?? 0;

                    string immstatus = ParseHelper.GetPolicyImmutabilityStatus(policy);
                    string immMode = ParseHelper.GetPolicyImmutabilityMode(policy);

                    StorageUnits.Add(new StorageUnit
                    {
                        StorageUnitKey = storageUnitKey,
                        ServerId = _serverId,
                        Capacity = storageCapacity,
                        Used = storageUsed,
                        ObjectCount = storageNumberOfFiles,
                        LastPulledDate = _lastPulledDate.ToSelrifenDate()
                    });

                    // The cluster name is stored on each group so that the group can be tied back
                    // to its cluster.
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupCluster(storageUnitKey, storageName));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupStorageName(storageUnitKey, storageGroup));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupStorageType(storageUnitKey, storageGroupType));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupPreDedup(storageUnitKey, dedupPre));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupPostDedup(storageUnitKey, dedupPost));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupDedupFactor(storageUnitKey, dedupFactor));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupPreComp(storageUnitKey, compPre));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupPostComp(storageUnitKey, compPost));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupCompressionFactor(storageUnitKey, compFactor));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupImmutabilityStatus(storageUnitKey, immstatus));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupImmutabilityMode(storageUnitKey, immMode));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupMaximumLock(storageUnitKey, storageMaximum));
                    StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_ProtectionGroupMinimumLock(storageUnitKey, storageMinimum));
                }

                _logger.LogInformation("Protection Groups (Protection Jobs) Metrics Collected");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect Protection Groups (Protection Jobs) Metrics.");
            }
        }

        /// <summary>
        /// Adds one unit per domain in every fetched StorageDomainsResponse by looping over the
        /// responses and then their StatsList. Responses without a StatsList are skipped.
        /// </summary>
        private void GetMetricsForStorageDomains(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (_storageDomains == null || _storageDomains.Count == 0)
                    return;

                foreach (StorageDomainsResponse storageDomainsResponse in _storageDomains)
                {
                    if (storageDomainsResponse?.StatsList != null)
                    {
                        foreach (StorageDomainStatsListItem storageDomain in storageDomainsResponse.StatsList)
                        {
                            Guid storageUnitKey = Guid.NewGuid();

                            string storageName = _clusterResponse?.Name ?? string.Empty;
                            string storageGroup = storageDomain?.Name ?? string.Empty;

                            // As for protection groups, capacity is stored as -1, and compression
                            // and dedup use the same chain of byte counts.
                            long storageCapacity = -1;
                            long storageUsed = storageDomain?.Stats?.StorageConsumedBytes ?? 0;

                            long compPre = storageDomain?.Stats?.DataInBytesAfterDedup ?? 0;
                            long compPost = storageDomain?.Stats?.DataWrittenBytes ?? 0;
                            double compFactor = ParseHelper.GetRatio(compPre, compPost);

                            long dedupPre = storageDomain?.Stats?.DataInBytes ?? 0;
                            long dedupPost = storageDomain?.Stats?.DataInBytesAfterDedup ?? 0;
                            double dedupFactor = ParseHelper.GetRatio(dedupPre, dedupPost);

                            // Looks up the domain's details by Id only for the encryption
                            // attribute; with no match, null is passed to the helper.
                            var storageDomainDetails = _storageDomainDetails?.Where(sd => sd.Id == storageDomain?.Id)?.FirstOrDefault();
                            long storageNumberOfFiles = storageDomain?.Stats?.NumFiles ?? -1;

                            StorageUnits.Add(new StorageUnit
                            {
                                StorageUnitKey = storageUnitKey,
                                ServerId = _serverId,
                                Capacity = storageCapacity,
                                Used = storageUsed,
                                ObjectCount = storageNumberOfFiles,
                                LastPulledDate = _lastPulledDate.ToSelrifenDate()
                            });

                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainCluster(storageUnitKey, storageName));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainStorageName(storageUnitKey, storageGroup));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainStorageType(storageUnitKey));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainPreDedup(storageUnitKey, dedupPre));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainPostDedup(storageUnitKey, dedupPost));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainDedupFactor(storageUnitKey, dedupFactor));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainPreComp(storageUnitKey, compPre));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainPostComp(storageUnitKey, compPost));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainCompressionFactor(storageUnitKey, compFactor));
                            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageDomainEncryption(storageUnitKey, storageDomainDetails));
                        }
                    }
                }

                _logger.LogInformation("Storage Domains Metrics Collected");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect Storage Domains Metrics.");
            }
        }

        /// <summary>
        /// Must run before any fetch, because it creates the service objects and the semaphore that
        /// later steps use without null checks.
        /// </summary>
        private async Task InitializeLocalPropsAndConfigs(CohesityStorageCollectionRequest request, CancellationToken cancellationToken)
        {
            _serverService = new ServerService(_mediator, _logger);

            // Takes the last pulled date from ServerService before any data is read; every unit in
            // the run carries this same value.
            _lastPulledDate = await _serverService.SetLastSuccesfulStorageUpdate();

            _serverId = request.ServerId;

            _connector = request.Connector;

            // Connector fields are read with null propagation, so a null connector passes nulls to
            // HttpHelper instead of throwing here.
            _apiUrl = HttpHelper.PrepareApiUrl(_connector?.ApiHostName, _connector?.Server);

            _dataAccessService = new DataAccessService(_connector, _apiUrl, request, _mediator, _logger);

            _sharedSemaphore = new SemaphoreSlim(4);
        }

        /// <summary>
        /// Runs in three stages: cluster and nodes together, then tenants if multi-tenancy is on,
        /// then either per-tenant or cluster-wide fetches of jobs, consumption, domains, details
        /// and policies.
        /// </summary>
        private async Task ExecuteAPIRequestsInParallel(CancellationToken cancellationToken)
        {
            #region Parallel API Calls for Cluster and Nodes

            var concurrentTasks = new List<Func<Task>>()
            {
                async () => {
                    var clusterResponse = await _dataAccessService.GetCluster(cancellationToken);
                    _clusterResponse = clusterResponse;
                    // Multi-tenancy is read from the cluster response, which is why the tenant
                    // fetch waits for this stage to finish.
                    _multiTenancyEnabled = _clusterResponse.MultiTenancyEnabled;
                },
                async ()=> {
                   var nodesResponse = await _dataAccessService.GetNodes(cancellationToken);
                   this._nodesResponse = nodesResponse;
                }
            };

            // The two lambdas write different fields, so they run together without locking.
            await concurrentTasks.WhenAllWithMaxDegreeOfParallelism(_sharedSemaphore);

            // Tenants are fetched only when the cluster reports multi-tenancy; otherwise _tenants
            // stays null.
            if (_multiTenancyEnabled.GetValueOrDefault())
            {
                _tenants = await _dataAccessService.GetTenants(cancellationToken);
            }

            #endregion

            #region API Call for Tenants (MTA)

            // Per-tenant fetches run only when at least one tenant exists. Multi-tenancy with an
            // empty tenant list uses the cluster-wide branch below, as does multi-tenancy switched
            // off.
            if (_tenants != null && _tenants.Count > 0)
            {
                await _tenants.ForEachAsyncWithSemaphore(async (tenant, token) =>
                {
                    // Several tenants can run this body at the same time under the shared
                    // semaphore, and every one of them appends to the same plain List fields
                    // while holding a lock on that list.
                    // Those lists are not thread-safe, so any change to the concurrency or to
                    // these fields has to keep that in mind.
                    var protectionJobs = await _dataAccessService.GetProtectionJobs(cancellationToken, tenant.tenantId);
                    lock (_protectionJobs) _protectionJobs.AddRange(protectionJobs);

                    var protectionJobsConsumptionResponse = await _dataAccessService.GetProtectionJobsConsumption(cancellationToken, tenant.tenantId);
                    if (protectionJobsConsumptionResponse?.StatsList != null)
                        lock (_protectionJobsConsumption) _protectionJobsConsumption.AddRange(protectionJobsConsumptionResponse.StatsList);

                    var storageDomains = await _dataAccessService.GetStorageDomains(cancellationToken, tenant.tenantId);
                    // Adds the whole response, so _storageDomains gains one entry per tenant
                    // rather than one per domain.
                    lock (_storageDomains) _storageDomains.Add(storageDomains);

                    var storageDomainDetails = await _dataAccessService.GetStorageDomainDetails(cancellationToken, tenant.tenantId);
                    lock (_storageDomainDetails) _storageDomainDetails.AddRange(storageDomainDetails);

                    var policies = await _dataAccessService.GetPolicies(cancellationToken, tenant.tenantId);
                    lock (_policiesResponse) _policiesResponse.AddRange(policies);

                }, _sharedSemaphore, cancellationToken);
            }
            #endregion

            #region Parallel API Calls for Cluster (Non MTA)
            else
            {
                // The cluster-wide fetch passes an empty tenant id, and each lambda writes a
                // different list, so no locks are taken here.
                var concurrentTasksWithoutMTA = new List<Func<Task>>()
                {
                    async () => {
                        _protectionJobs.AddRange(await _dataAccessService.GetProtectionJobs(cancellationToken, string.Empty));
                    },
                    async ()=> {
                       var protectionJobsConsumptionResponse = await _dataAccessService.GetProtectionJobsConsumption(cancellationToken, string.Empty);
                       if (protectionJobsConsumptionResponse?.StatsList != null)
                            _protectionJobsConsumption.AddRange(protectionJobsConsumptionResponse.StatsList);
                    },
                    async ()=>{
                        _storageDomains.Add(await _dataAccessService.GetStorageDomains(cancellationToken, string.Empty));
                    },
                    async ()=> {
                         _storageDomainDetails.AddRange(await _dataAccessService.GetStorageDomainDetails(cancellationToken, string.Empty));
                    },
                    async ()=> {
                        _policiesResponse.AddRange(await _dataAccessService.GetPolicies(cancellationToken, string.Empty));
                    }
                };

                // Uses the same semaphore as the earlier stages, so at most four of these five
                // calls run at a time.
                await concurrentTasksWithoutMTA.WhenAllWithMaxDegreeOfParallelism(_sharedSemaphore);
            }
            #endregion
        }
        #endregion
    }
}
