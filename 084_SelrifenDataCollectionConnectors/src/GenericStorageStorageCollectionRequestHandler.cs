/*
 * Collects storage metrics from an S3-compatible endpoint and turns them into storage units with
 * attributes: one unit per account and one per bucket. Handle lists the buckets, then in parallel
 * pages through each bucket's objects, reads its location, encryption and object-lock settings,
 * and adds one BucketStorageData to a concurrent bag. After that loop, the two rollup methods read
 * the bag and fill the StorageUnits and StorageUnitAttributes bags, which the server service then
 * inserts. Every S3 call goes through Execute, which the connector's capture mode switches between
 * calling the endpoint, calling and caching the result, and replaying a cached result.
 */
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Selrifen.Capture;
using Selrifen.DataCollection.Connectors.GenericStorage.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.TempContainer2.Domain;
using Selrifen.DataCollection.TempContainer2.Domain.Commands;
using Selrifen.DataCollection.TempContainer2.Domain.Queries;
using Selrifen.ManagedAPI;
using GenericStorage;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Text.Json;

namespace Selrifen.DataCollection.Connectors.GenericStorage.Infra
{
	/// <summary>
	/// Handle assigns plugin, serverId and lastPulledDate before anything else, and Execute and
	/// both rollup methods read those fields, so they can only run after that point.
	/// </summary>
	public class GenericStorageStorageCollectionRequestHandler(ILogger<GenericStorageStorageCollectionRequestHandler> logger,
       IMediator mediator) : IRequestHandler<GenericStorageStorageCollectionRequest>
	{
		private readonly ILogger<GenericStorageStorageCollectionRequestHandler> _logger = logger;
		private readonly IMediator _mediator = mediator;

		/// <summary>
		/// Built from the same mediator and logger. It supplies the last-pulled date and the server
		/// version, and it inserts the collected units.
		/// </summary>
		private readonly ServerService _serverService = new ServerService(mediator, logger);
		/// <summary>
		/// Several bucket iterations of the parallel loop add to this bag at the same time. The
		/// rollups read it only after the loop has finished.
		/// </summary>
		private readonly ConcurrentBag<BucketStorageData> _s3BucketsResponse = [];

		private readonly ConcurrentBag<StorageUnit> StorageUnits = [];
		private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes = [];
		private GenericStoragePlugin plugin;
		private int serverId;
		private DateTime lastPulledDate;

		public async Task Handle(GenericStorageStorageCollectionRequest mediatorRequest, CancellationToken cancellationToken)
		{
			// A missing connector throws before any client is created or any cache is read.
			plugin = mediatorRequest.Connector ?? throw new ArgumentNullException(nameof(mediatorRequest), "Connector was not sent.");
			serverId = mediatorRequest.ServerId;

			// The returned date is stamped on every storage unit built later in this run.
			lastPulledDate = await _serverService.SetLastSuccesfulStorageUpdate();

			// In Playback mode no client exists and s3 stays null. The lambdas dereference it with
			// ! only inside Execute, which in Playback reads the cache and never invokes them.
			AmazonS3Client? s3 =
				plugin.CaptureMode != Capture.Capture.Playback
				? new AmazonS3Client(
					new BasicAWSCredentials(plugin.AccessKey, plugin.Secret),
					new AmazonS3Config { ServiceURL = plugin.Endpoint })
				: null;

			// The finally block disposes the client whether collection succeeds or throws.
			try
			{
                // With no bucket name, the cache key here is just the method name followed by a
                // dash.
                var bucketListResponse = await Execute(
                    () => s3!.ListBucketsAsync(cancellationToken),
                    nameof(s3.ListBucketsAsync));

                // With no buckets, the method returns early, so no rollups run, no server version
                // is set and nothing is inserted.
                if (bucketListResponse.Buckets.Count <= 0)
					return;

                // Each iteration writes only its own locals and then adds one entry to the shared
                // bag. The lambda's cancellationToken parameter shadows the outer one.
                await Parallel.ForEachAsync(bucketListResponse.Buckets, async (bucket, cancellationToken) =>
				{
					// The location call is started but not awaited, so it runs while the objects
					// are being listed. It is awaited only when the record is built, so its
					// failure is not caught by the encryption or lock handlers below.
					Task<GetBucketLocationResponse> locationTask = Execute(
                        () => s3!.GetBucketLocationAsync(bucket.BucketName, cancellationToken),
                        nameof(s3.GetBucketLocationAsync),
                        bucket.BucketName);

					// These defaults survive only where a later step fails. If the encryption call
					// throws, encryptionType stays "Unknown".
					long bytesUsed = 0;
                    long objectCount = 0;
					string encryptionType = "Unknown";
					string objectLock = "Disabled";

                    // The same request object is reused for every page, and each response's
                    // continuation token moves it forward.
                    ListObjectsV2Request request = new() { BucketName = bucket.BucketName };

					ListObjectsV2Response response;
					int page = 0;
                    do
					{
						// The first page keeps the plain bucket key; later pages add their index.
						string pageKey = page == 0 ? bucket.BucketName : $"{bucket.BucketName}/{page}";
						// The counter is read before it is incremented, so keys run bucket,
						// bucket/1, bucket/2 and so on. This gives each page its own cache key, so
						// Playback can replay the pages in order.
						page++;
						response = await Execute(
							() => s3!.ListObjectsV2Async(request, cancellationToken),
							nameof(s3.ListObjectsV2Async),
							pageKey);

						// Totals accumulate across pages, and a missing Size counts as zero. For
						// example, pages of 1000 and 250 objects give an objectCount of 1250.
						objectCount += response.S3Objects.LongCount();
						bytesUsed += response.S3Objects.Sum(o => o.Size ?? 0);
						request.ContinuationToken = response.NextContinuationToken;
					}
					while (response.IsTruncated == true);

					try
					{
						var encryptionResponse = await Execute(
                            () => s3!.GetBucketEncryptionAsync(new GetBucketEncryptionRequest
                            {
                                BucketName = bucket.BucketName
                            }, cancellationToken),
                            nameof(s3.GetBucketEncryptionAsync),
                            bucket.BucketName);

						// Only the first rule is read. A response with no configuration gives
						// "None", which differs from the "Unknown" left in place by a thrown call.
						var rule = encryptionResponse.ServerSideEncryptionConfiguration?.ServerSideEncryptionRules?.FirstOrDefault();
						encryptionType = rule?.ServerSideEncryptionByDefault?.ServerSideEncryptionAlgorithm?.ToString() ?? "None";
					}
					catch (Exception ex)
					{
						Logger.LogWarn($"Failed to get encryption for {bucket.BucketName}: {ex.Message}");
					}

					try
					{

						var lockResponse = await Execute(
							() => s3!.GetObjectLockConfigurationAsync(new GetObjectLockConfigurationRequest
							{
								BucketName = bucket.BucketName
							}, cancellationToken),
							nameof(s3.GetObjectLockConfigurationAsync),
							bucket.BucketName);

						var objectLockConfig = lockResponse?.ObjectLockConfiguration;

						// The enabled flag is compared as text, ignoring case. Any exception in
						// this block, including one from the call itself, leads to the catch and
						// sets "Unknown".
						if (string.Equals(objectLockConfig.ObjectLockEnabled.ToString(), "Enabled", StringComparison.OrdinalIgnoreCase))
						{
							var retention = objectLockConfig?.Rule?.DefaultRetention;
							var mode = retention?.Mode?.ToString() ?? "Enabled";
							// Days takes precedence over Years. For example, mode GOVERNANCE with
							// 30 days gives "GOVERNANCE:30d", and a missing retention gives plain
							// "Enabled".
							var period =
								retention != null
								? retention.Days > 0
								? $":{retention.Days}d"
                                : retention.Years > 0
								? $":{retention.Years}y"
                                : ""
								: "";
							objectLock = $"{mode}{period}";
						}
						else
							objectLock = "Disabled";
					}
					catch (Exception ex)
					{
						Logger.LogWarn($"Failed to get object lock for {bucket.BucketName}: {ex.Message}");
						objectLock = "Unknown";
					}

					// The location task is awaited here, at the point where the one record for
					// this bucket is added.
					_s3BucketsResponse.Add(new BucketStorageData
					{
                        BucketName = bucket.BucketName,
                        BucketCreationDate = bucket.CreationDate.GetValueOrDefault().ToUniversalTime(),
						AccountId = plugin.AccountId,
						Region = (await locationTask).Location.Value,
                        Size = bytesUsed,
						ObjectCount = objectCount,
						EncryptionType = encryptionType,
						ObjectLock = objectLock
					});
						
				});

				// Both rollups are synchronous and log any non-cancellation error themselves, so
				// the inserts below still run with whatever units were added.
				GetMetricsForAWSAccount(cancellationToken);
				GetMetricsForS3Buckets(cancellationToken);

				await _serverService.SetServerVersion(cancellationToken);
				// The server service receives the accumulated units and attributes only after both
				// rollups have filled them.
				await _serverService.InsertStorageUnitsAndAttributes(StorageUnits, StorageUnitAttributes, cancellationToken);
			}
			finally
			{
				s3?.Dispose();
			}
		}

		/// <summary>
		/// The cache key is funcName-bucketName. None calls the endpoint directly. Capture calls it
		/// and stores the result as JSON. Any other mode reads the stored JSON and throws
		/// KeyNotFoundException when the key is absent. Two calls with the same name and bucket
		/// share one entry, which is why pages pass distinct keys.
		/// </summary>
		private async Task<T> Execute<T>(Func<Task<T>> func, string funcName, string bucketName = "")
		{
			if (plugin.CaptureMode == Capture.Capture.None)
				return await func();

			string key = $"{funcName}-{bucketName}";

			if (plugin.CaptureMode == Capture.Capture.Capture)
			{
				T result = await func();
				await _mediator.Send(new AddCacheCommand
				{
					Key = key,
					Value = JsonSerializer.Serialize(result)
				});
				return result;
			}

			var cachedJson = await _mediator.Send(new TryGetCachedValueQuery { Key = key });

			if (cachedJson == null)
			{
				_logger.LogWarning("Did not find value for cached {key}", key);
				throw new KeyNotFoundException(key);
			}

			// The cached text is deserialized back into the caller's response type.
			return JsonSerializer.Deserialize<T>(cachedJson)!;
		}

        /// <summary>
        /// Builds one account-level unit per AccountId from the collected bucket records.
        /// </summary>
        private void GetMetricsForAWSAccount(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (_s3BucketsResponse == null || _s3BucketsResponse.Count == 0)
                    return;

                // Group all buckets by AccountId so metrics represent the whole account
                var accountGroups = _s3BucketsResponse
                    .GroupBy(b =>
                    {
                        // A blank or null AccountId groups under "Unknown".
                        if (!string.IsNullOrWhiteSpace(b?.AccountId))
                            return b.AccountId;
                        return "Unknown";
                    })
                    .ToList();

                foreach (var group in accountGroups)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    string accountKey = group.Key;
                    // For example, buckets of 100 and 300 bytes in one account give 400 used
                    // bytes.
                    long accountConsumedBytes = group.Sum(b => b?.Size ?? 0);
                    long accountObjectCount = group.Sum(b => b?.ObjectCount ?? 0);
                    int bucketCount = group.Count();

                    // Try to collect a set of regions found across buckets
                    string regions = string.Join(", ",
                        group.Select(b => b?.Region)
                             .Where(s => !string.IsNullOrWhiteSpace(s))
                             .Distinct());

                    // A fresh key ties this unit to its attributes. It is generated anew on every
                    // run.
                    Guid storageUnitKey = Guid.NewGuid();

                    string storageName = accountKey == "Unknown" ? "Account (Unknown)" : accountKey;

                    long consumedBytes = accountConsumedBytes;
                    long totalCapacity = -1L;       // Not used for this rollup
                    long freeCapacity = -1L;        // Not used for this rollup
                    long objectCount = accountObjectCount;

                    StorageUnits.Add(new StorageUnit
                    {
                        StorageUnitKey = storageUnitKey,
                        ServerId = serverId,
                        Capacity = totalCapacity,
                        Used = consumedBytes,
                        ObjectCount = objectCount,
                        LastPulledDate = lastPulledDate.ToSelrifenDate()
                    });

                    // Each tuple carries a name, a value, whether the attribute is a key
                    // attribute, and a logging flag. Storage Type and Storage Name are the key
                    // pair.
                    var storageAttributes = new List<(string attributeName, string? attributeValue, bool isKeyAttribute, bool shouldLog)>
                    {
                        ("Storage Type", "Account", true, true),
                        ("Storage Name", storageName, true, false),
                        ("Free", freeCapacity.ToString(), false, true),
                        ("Account Id", accountKey, false, true),
                        ("Region", regions, false, true),
                        ("Bucket Count", bucketCount.ToString(), false, true)
                    };

                    // The attributes are linked to the unit through storageUnitKey.
                    ParseHelper.AddStorageUnitAttributes(StorageUnitAttributes, storageUnitKey, 1, storageAttributes);
                }

				_logger.LogInformation("Account Metrics Collected (per account rollup).");
            }
            catch (OperationCanceledException)
            {
				_logger.LogWarning("Account Metrics collection canceled.");
                throw;
            }
            catch (Exception ex)
            {
				_logger.LogError(ex, "Error While Trying to Collect Account Metrics.");
            }
        }

		/// <summary>
		/// Builds one bucket-level unit and its attributes for each collected record.
		/// </summary>
		private void GetMetricsForS3Buckets(CancellationToken cancellationToken)
		{
			try
			{
				cancellationToken.ThrowIfCancellationRequested();
				if (_s3BucketsResponse == null || _s3BucketsResponse.Count == 0)
					return;

				foreach (var bucket in _s3BucketsResponse)
				{
					Guid storageUnitKey = Guid.NewGuid();
					string storageName = bucket?.BucketName ?? string.Empty;

					long consumedBytes = bucket?.Size ?? 0L;
					long totalCapacity = -1L;
					long freeCapacity = -1L;
					// A null record reports -1 objects rather than 0.
					long objectCount = bucket?.ObjectCount ?? -1L;

					// Storage unit extra metrics
					string encryption = string.IsNullOrWhiteSpace(bucket?.EncryptionType) ? "Unknown" : bucket.EncryptionType;
					var objectLock = bucket?.ObjectLock ?? "Disabled";
					// Status is "Yes" only when the lock text is neither Disabled nor Unknown. For
					// example, "GOVERNANCE:30d" gives "Yes", and the mode attribute repeats that
					// raw text.
					var mutabilityStatus = !objectLock.Equals("Disabled", StringComparison.OrdinalIgnoreCase) &&
						!string.Equals(objectLock, "Unknown", StringComparison.OrdinalIgnoreCase) ? "Yes" : "No";
					var mutabilityMode = objectLock;

					StorageUnits.Add(new StorageUnit
					{
						StorageUnitKey = storageUnitKey,
						ServerId = serverId,
						Capacity = totalCapacity,
						Used = consumedBytes,
						ObjectCount = objectCount,
						LastPulledDate = lastPulledDate.ToSelrifenDate()
					});

					var storageAttributes = new List<(string attributeName, string? attributeValue, bool isKeyAttribute, bool shouldLog)>
					{
						("Storage Name", storageName, true, false),
						("Storage Type", "Bucket", true, true)
					};

					// Add Account Id and Region attributes
					storageAttributes.Add(("Account Id", bucket?.AccountId ?? string.Empty, false, true));
					storageAttributes.Add(("Region", bucket?.Region ?? string.Empty, false, true));
                    // Add creation date attribute in YYYY-MM-DD format (UTC)
                    storageAttributes.Add(("Creation Date", bucket?.BucketCreationDate.ToString("yyyy-MM-dd") ?? string.Empty, false, true));
                    // As with the account rollup, -1 stands for a free capacity that is not
                    // measured.
                    storageAttributes.Add(("Free", freeCapacity.ToString(), false, true));
					storageAttributes.Add(("Encryption", encryption, false, true));
					storageAttributes.Add(("Immutability Status (Lock Enabled)", mutabilityStatus, false, true));
					storageAttributes.Add(("Immutability Mode", mutabilityMode, false, true));

					// Same linking by storageUnitKey as the account units.
					ParseHelper.AddStorageUnitAttributes(StorageUnitAttributes, storageUnitKey, 2, storageAttributes);
				}

				_logger.LogInformation("S3 Buckets Metrics Collected");

			}
			catch (OperationCanceledException)
			{
				_logger.LogWarning("S3 Buckets Metrics collection canceled.");
				throw;
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Error while trying to collect S3 Buckets metrics.");
			}
		}
	}
}
