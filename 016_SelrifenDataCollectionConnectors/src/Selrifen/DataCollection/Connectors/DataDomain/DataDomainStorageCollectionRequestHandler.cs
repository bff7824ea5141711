/*
 * Collects storage metrics from one Data Domain appliance and stores them as storage units, each
 * with a set of attribute rows. Handle runs the steps in a fixed order. It sets up the services,
 * URL and semaphore, then builds one appliance-level unit, then builds one unit per MTree. After
 * that it sets the server version and inserts everything. MTree parsing reads the encryption and
 * system responses that the system step stores in fields, so the system step must run first.
 * Errors in the two collection steps are logged and only raise a shared failure flag, which is
 * handed to the insert.
 */
using Selrifen.DataCollection.Connectors.DataDomain.Infra;
using Selrifen.DataCollection.Connectors.DataDomain.Infra.Services;
using Selrifen.DataCollection.Connectors.DataDomain.Infra.Common;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.ManagedAPI;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using DataDomain;
using DataDomain.Dto;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;

namespace Selrifen.DataCollection.Connectors.DataDomain
{
    /// <summary>
    /// Each Handle call fills the two bags and the response fields on this instance. The fields are
    /// not cleared, so anything added by an earlier Handle call on the same instance would still be
    /// there at insert time.
    /// </summary>
    public class DataDomainStorageCollectionRequestHandler : IRequestHandler<DataDomainStorageCollectionRequest>
    {
        private readonly ILogger<DataDomainStorageCollectionRequestHandler> _logger;
        private readonly IMediator _mediator;
        private readonly IConfiguration _configuration;
        private DataAccessService?                  _dataAccessService;
        private ServerService?                      _serverService;
        private DateTime                            _lastPulledDate;
        private DataDomainPlugin?                   _connector;
        private int                                 _serverId;
        private string                              _apiUrl;
        /// <summary>
        /// Set by any failed collection step, including MTree parses running at the same time. It
        /// is passed to the insert so the stored batch is marked as partial.
        /// </summary>
        private bool                                _hasFailedRequests = false;
        private SystemResponse?                     _systemResponse;
        private FileSystemsResponse?                _fileSystemResponse;
        private FileSystemsEncryptionsResponse?     _fileSystemEncryptionResponse;
        private MTreesResponse?                     _mTreesResponse;

        /// <summary>
        /// These are concurrent bags because ParseMTreeAsync runs for several MTrees at once and
        /// every call adds to both bags.
        /// </summary>
        private readonly ConcurrentBag<StorageUnit> StorageUnits;
        private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes;
        /// <summary>
        /// The semaphore is static, so one instance is shared by every handler of this class.
        /// InitializeLocalPropsAndConfigs replaces it on each run, and it caps the system requests,
        /// the MTree list request and the per-MTree parses.
        /// </summary>
        static SemaphoreSlim SharedSemaphore;

        public DataDomainStorageCollectionRequestHandler(ILogger<DataDomainStorageCollectionRequestHandler> logger, IMediator mediator,
            IConfiguration configuration)
        {
            _logger = logger;
            _mediator = mediator;
            _configuration = configuration;
            StorageUnits = new ConcurrentBag<StorageUnit>();
            StorageUnitAttributes = new ConcurrentBag<StorageUnitAttribute>();
        }

        /// <summary>
        /// Initialization errors propagate here and are rethrown. Failures in the system or MTree
        /// steps do not stop the run; they only set the failure flag.
        /// </summary>
        public async Task Handle(DataDomainStorageCollectionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("Starting Data Domain handler");

                await InitializeLocalPropsAndConfigs(request, cancellationToken);

                await GetMetricsForSystem(cancellationToken);

                await GetMetricsForMTrees(cancellationToken);
                
                // _systemResponse can still be null at this point if the system step failed before
                // assigning it.
                await _serverService.SetServerVersion(_systemResponse, cancellationToken);

                await _serverService.InsertStorageUnitsAndAttributes(StorageUnits,StorageUnitAttributes,_hasFailedRequests, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to execute Data Domain handler.");
                throw;
            }
        }

        private async Task GetMetricsForSystem(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The lambdas assign these variables when the semaphore helper invokes them. That
                // is how the started tasks are read back after the wait.
                Task<SystemResponse> getSystemTask = null;
                Task<FileSystemsResponse> getFileSystemTask = null;
                Task<FileSystemsEncryptionsResponse> getFileSystemEncryptionsTask = null;

                // Each of the three requests starts as the semaphore lets it, and all are awaited
                // together; one fault here skips the whole appliance row and only sets the failure flag.
                await Extensions.WhenAllWithMaxDegreeOfParallelism([() => getSystemTask = _dataAccessService.GetSystem(cancellationToken),
                    () => getFileSystemTask = _dataAccessService.GetFileSystems(cancellationToken),
                    () => getFileSystemEncryptionsTask = _dataAccessService.GetFileSystemsEncryptions(cancellationToken)], SharedSemaphore);

                //Results For Process
                _systemResponse = getSystemTask.Result;

                //Results For Logic
                _fileSystemResponse = getFileSystemTask.Result;
                _fileSystemEncryptionResponse = getFileSystemEncryptionsTask.Result;

                // A new key ties the appliance StorageUnit to its ten attribute rows added below.
                Guid storageKey = Guid.NewGuid();

                //StorageUnit
                long capacityLimit = _systemResponse?.PhysicalCapacity?.Total ?? ParseHelper.GetFileSystemCapacity(_fileSystemResponse, x => x.DcTotal);
                // Each capacity value prefers the system response and falls back to the
                // file-system response. The fallback is used when the system response, or its
                // capacity block, is missing.
                long capacity = _systemResponse?.PhysicalCapacity?.Used ?? ParseHelper.GetFileSystemCapacity(_fileSystemResponse, x => x.DcUsed);
                long nonCompressedCapacity = _systemResponse?.LogicalCapacity?.Used ?? ParseHelper.GetFileSystemCapacity(_fileSystemResponse, x => x.VsUsed);
                double compressionRatio = ParseHelper.GetCompRatio(nonCompressedCapacity, capacity);
                // The cleanable space and the encryption value come only from the file-system
                // responses, with no system-level source.
                long spaceCleaning = ParseHelper.GetFileSystemCapacity(_fileSystemResponse, x => x.DcCredit);
                string encryption = ParseHelper.GetApplianceEncryption(_fileSystemEncryptionResponse);
                string model = _systemResponse?.Model ?? string.Empty ;
                string serialNo = _systemResponse?.Serialno ?? string.Empty;
                string versionNo = ParseHelper.GetApplianceVersion(_systemResponse);

                // The appliance row carries the total as Capacity and the physical used as Used.
                // ObjectCount is not collected and is set to -1.
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageKey,
                    ServerId = _serverId,
                    Capacity = capacityLimit,
                    Used = capacity,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageTypeAppliance(storageKey));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageName(storageKey,_systemResponse)); //Appliance Name
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PreComp(storageKey,nonCompressedCapacity));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PostComp(storageKey,capacity));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_CompressionFactor(storageKey,compressionRatio));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Clenable(storageKey,spaceCleaning));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Encryption(storageKey,encryption));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Model(storageKey,model));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Serial(storageKey,serialNo));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Version(storageKey,versionNo));

                _logger.LogInformation("System Metrics Collected");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect System Metrics.");
                _hasFailedRequests = true;
            }
        }

        /// <summary>
        /// This step reads _fileSystemEncryptionResponse and _systemResponse, which are set by
        /// GetMetricsForSystem, so it must run after that step.
        /// </summary>
        private async Task GetMetricsForMTrees(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                Task<MTreesResponse> getMTreeTask = null;
                await Extensions.WhenAllWithMaxDegreeOfParallelism([() => getMTreeTask = _dataAccessService.GetMTrees(cancellationToken)], SharedSemaphore);

                _mTreesResponse = getMTreeTask.Result;

                // Each MTree is parsed under the same shared semaphore that also limits the
                // compression-stats request inside ParseMTreeAsync. ParseMTreeAsync catches its
                // own errors, so one failing MTree does not stop the others.
                await _mTreesResponse.Mtree.ForEachAsyncWithSemaphore(async(tree, ct) => await ParseMTreeAsync(tree, ct), SharedSemaphore, cancellationToken);

                // The count is the number of MTrees returned, not the number parsed successfully.
                _logger.LogInformation("{Count} MTrees Metrics Collected", _mTreesResponse.Mtree.Count);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect MTrees Metrics.");
                _hasFailedRequests = true;
            }
        }

        /// <summary>
        /// This makes one compression-stats request per MTree and adds one StorageUnit plus eleven
        /// attribute rows. Any error only sets the failure flag.
        /// </summary>
        public async Task ParseMTreeAsync(Mtree mtree, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                MTreeCompressionStatsResponse mTreeCompressionStatsResponse = await _dataAccessService.GetMTreeCompressionStats(mtree.Id, cancellationToken);

                // The logical size takes the first source that is present. It tries the newest
                // capacity-usage entry, then the MTree's own logical capacity, then the
                // pre-compression figure from the stats response.
                Guid storageKey = Guid.NewGuid();
                //StorageUnit
                long capacity = (long?)mtree?.CapacityUsageDetails?.LastOrDefault()?.LogicalCapacity?.Used
                ?? (long?)mtree?.LogicalCapacity?.Used
                ?? ParseHelper.GetMTreeCapacity(mTreeCompressionStatsResponse, x => x.PreCompressionInBytes);
                // The physical used value tries the newest usage entry first, then the
                // post-compression figure from the stats.
                long used = (long?)mtree?.CapacityUsageDetails?.LastOrDefault()?.PhysicalCapacity?.Used
                ?? ParseHelper.GetMTreeCapacity(mTreeCompressionStatsResponse, x => x.PostCompressionInBytes);
                // A -1 used value is stored as 0 on the unit, while the raw -1 still goes to the
                // post-comp attribute and into the ratio. For example, when used is -1, Used is 0
                // and the post-comp attribute is -1.
                long storageUsed = used != -1 ? used : 0;
                double compressionRatio = ParseHelper.GetCompRatio(capacity, used);

                //StorageUnitAttributes
                var immutabilityStatus = mtree?.MtreeRlDetail?.RlStatus ?? string.Empty;
                var immutabilityMode = mtree?.MtreeRlDetail?.RlMode ?? string.Empty;
                // Lock periods arrive in seconds and are converted to days. A missing
                // retention-lock detail gives 0.
                int maximumLock = (int)(mtree?.MtreeRlDetail?.RlMaxPeriod?.ConvertSecondsToDays() ?? 0);
                int minimumLock = (int)(mtree?.MtreeRlDetail?.RlMinPeriod?.ConvertSecondsToDays() ?? 0);
                var encryption = ParseHelper.GetMtreeEncryption(mtree, _fileSystemEncryptionResponse);

                // MTree rows have no capacity limit and are written with Capacity -1.
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageKey,
                    ServerId = _serverId,
                    Capacity = -1,
                    Used = storageUsed,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MTreeStorageType(storageKey));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MTreeStorageName(mtree, storageKey));
                // This links the MTree row to its appliance through _systemResponse.
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreeAppliance(storageKey, _systemResponse));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreePreComp(storageKey, capacity));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreePostComp(storageKey, used));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreeCompressionFactor(storageKey, compressionRatio));//ComprFactor need double
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreeImmutabilityStatus(storageKey, immutabilityStatus));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreeImmutabilityMode(storageKey, immutabilityMode));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreeMaximumLock(storageKey, maximumLock));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreeMinimumLock(storageKey, minimumLock));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_MtreeEncryption(storageKey, encryption));

                _logger.LogInformation("{Name} MTree Metrics Collected", mtree?.Name);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect {Name} MTree Metrics.", mtree?.Name);
                _hasFailedRequests = true;
            }
        }

        private async Task InitializeLocalPropsAndConfigs(DataDomainStorageCollectionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                _serverService = new ServerService(_mediator, _logger);
                DateTime lastPulledDate = await _serverService.SetLastSuccesfulStorageUpdate();
                _lastPulledDate = lastPulledDate;
                _serverId = request.ServerId;
                _connector = request.Connector;
                // The scheme is https only when the connector reports an installed certificate. A
                // null connector gives http.
                string apiScheme = _connector?.SSLCertificateInstalled == true ? "https://" : "http://";
                // The API host is used when it is set; otherwise the server name is used. A
                // trailing slash is trimmed before the port is appended.
                _apiUrl = (!string.IsNullOrEmpty(_connector?.ApiHostnameOrIp) ? _connector?.ApiHostnameOrIp : _connector?.Server) ?? "";
                _apiUrl = _apiUrl.TrimEnd('/');
                _apiUrl = new Uri($"{(_apiUrl.Contains("http") ? "" : apiScheme)}{_apiUrl}:{_connector?.ApiUrlPort}").ToString();
                _dataAccessService = new DataAccessService(_connector, _apiUrl,request,_mediator, _logger);
                // The semaphore allows at most ApiMaxParallelism concurrent calls, or 4 when the
                // connector or that setting is null.
                SharedSemaphore = new SemaphoreSlim(_connector?.ApiMaxParallelism ?? 4);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error on StorageCollection Handler");
                throw;
            }
        }
    }
}
