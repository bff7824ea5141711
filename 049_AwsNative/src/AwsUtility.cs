/*
 * Resolves AWS region endpoints and checks what a set of credentials can reach. Regions come from
 * an EC2 DescribeRegions call, from system names or from display names. GetIdentity fetches the
 * STS caller identity and the first non-empty account alias. VerifyAccess drops restricted
 * regions, then runs one task per region, with a semaphore admitting at most MaxConcurrentRegions
 * at a time. Each admitted region starts four probe tasks (EC2, RDS, Redshift, FSx) that add
 * RegionAccess results to a shared ConcurrentBag, which is read only after Task.WaitAll returns.
 * Each probe builds a fresh client with a 15-second cancellation token and counts as success only
 * if its describe call completes without throwing.
 */
using Amazon;
using Amazon.EC2;
using Amazon.FSx;
using Amazon.IdentityManagement;
using Amazon.IdentityManagement.Model;
using Amazon.RDS;
using Amazon.Redshift;
using Amazon.Runtime;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AwsNative
{
    public class AwsUtility
    {
        /// <summary>
        /// Lifetime of each probe's cancellation token; a probe still pending when it fires throws
        /// OperationCanceledException and is recorded as no access.
        /// </summary>
        private const int VerifyTimeoutSeconds = 15;
        /// <summary>
        /// Passed as MaxErrorRetry to every probe client, so the SDK retries a failing describe
        /// call at most once before the probe gives up.
        /// </summary>
        private const int VerifyMaxRetries = 1;
        /// <summary>
        /// Initial and maximum semaphore count in VerifyAccess; with 3, at most 12 probe tasks (3
        /// regions x 4 services) are in flight at once.
        /// </summary>
        private const int MaxConcurrentRegions = 3;

        /// <summary>
        /// Regions that require special credentials and won't work with standard AWS credentials
        /// </summary>
        private static readonly HashSet<string> RestrictedRegionPrefixes = new(StringComparer.OrdinalIgnoreCase)
        {
            "cn-"   // China regions - require cn- specific credentials
        };

        /// <summary>
        /// Matches on prefix, ignoring case: "cn-north-1" or "CN-NORTHWEST-1" match "cn-", while
        /// "us-east-1" does not.
        /// </summary>
        private static bool IsRestrictedRegion(string regionSystemName)
        {
            foreach (string prefix in RestrictedRegionPrefixes)
            {
                if (regionSystemName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Built from the SDK's static region table, so no network call is made and opt-in status
        /// is not considered.
        /// </summary>
        public static IList<RegionEndpoint> GetAllEnumerableRegionsEndpoint()
        {
            return RegionEndpoint.EnumerableAllRegions.ToList();
        }

        /// <summary>
        /// On success returns one endpoint per described region with useAllRegions false. If the
        /// client or response is null it returns null with the flag set. If an exception is thrown
        /// it returns whatever list was built so far, possibly empty, also with the flag set.
        /// Callers therefore need to check both the flag and for null.
        /// </summary>
        public static IList<RegionEndpoint> GetDescribeRegionEndpoints(AWSCredentials credentials, out bool useAllRegions)
        {
            Logger.LogInfo("In GetDescribeRegionEndpoints");
            useAllRegions = false;
            IList<RegionEndpoint> regionEndpoints = new List<RegionEndpoint>();
            try
            {
                // Without explicit credentials the client falls back to the SDK's default
                // credential and region resolution.
                var client = credentials != null ? new AmazonEC2Client(credentials) : new AmazonEC2Client();

                if (client == null)
                {
                    Logger.LogWarn("Getting null EC2Client");
                    useAllRegions = true;
                    return null;
                }

                Logger.LogInfo("Get Describe Regions");

                // AllRegions = true includes regions that are not enabled for the account, not
                // only the opted-in ones.
                var request = new Amazon.EC2.Model.DescribeRegionsRequest { AllRegions = true };

                var regionsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeRegions(request));

                if (regionsResponse == null || regionsResponse.Regions == null)
                {
                    Logger.LogWarn("Getting null response on DescribeRegions");
                    useAllRegions = true;
                    return null;
                }

                RegionEndpoint region;
                foreach (var reg in regionsResponse.Regions)
                {
                    // Names that yield no endpoint are skipped rather than added as null.
                    region = RegionEndpoint.GetBySystemName(reg.RegionName);
                    if (region != null) regionEndpoints.Add(region);
                }
            }
            catch (Exception ex)
            {
                // Endpoints added before the failure stay in the returned list.
                useAllRegions = true;
                Logger.LogError($"Failed in GetAllValidRegionEndpoints with error:{ex.Message}");
            }

            return regionEndpoints;
        }

        /// <summary>
        /// Each name is trimmed and compared case-insensitively with the SDK's known system names,
        /// so " US-EAST-1 " resolves to us-east-1. A name with no match goes to GetBySystemName
        /// untrimmed. Duplicate names produce duplicate endpoints, and a null list throws.
        /// </summary>
        public static IList<RegionEndpoint> GetDescribeRegionEndpoints(IList<string> regionsToCollect)
        {
            Logger.LogInfo("In GetDescribeRegionEndpoints");
            IList<RegionEndpoint> regionEndpoints = new List<RegionEndpoint>();
            var endpoints = RegionEndpoint.EnumerableAllRegions.ToList();
            foreach (var regionName in regionsToCollect)
            {
                var region = endpoints.FirstOrDefault(r => r.SystemName.Equals(regionName.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (region != null)
                {
                    regionEndpoints.Add(region);
                }
                else
                {
                    region = RegionEndpoint.GetBySystemName(regionName);
                    if (region != null) regionEndpoints.Add(region);
                }
            }
            return regionEndpoints;
        }

        /// <summary>
        /// Returns the caller identity, or null if building clients or calling STS throws. The
        /// alias comes back through the out parameter and stays empty when alias lookup fails or
        /// finds nothing. Role-based access types build session credentials that carry the token.
        /// Other access types use only the key pair, dropping any token. Null credentials use the
        /// SDK default chain.
        /// </summary>
        public static GetCallerIdentityResponse GetIdentity(ACCESS_TYPE AccessType, AWSCredentials awsCredentials, out string accountAlias)
        {
            Logger.LogInfo("In GetIdentity");
            IAmazonSecurityTokenService stsClient = null;
            IAmazonIdentityManagementService iamClient = null;
            GetCallerIdentityResponse identityResponse = null;
            ListAccountAliasesResponse accountAliasesResponse = null;
            accountAlias = string.Empty;

            try
            {
                if (awsCredentials != null)
                {
                    var secretKey = awsCredentials.GetCredentials().SecretKey;
                    var accessKeyId = awsCredentials.GetCredentials().AccessKey;

                    // Both role-based types need the session token; basic credentials built from
                    // the key pair alone would omit it.
                    if (AccessType == ACCESS_TYPE.RoleAccess || AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased)
                    {
                        var token = awsCredentials.GetCredentials().Token;
                        var temporaryCredentials = new SessionAWSCredentials(accessKeyId, secretKey, token);
                        stsClient = new AmazonSecurityTokenServiceClient(temporaryCredentials);
                        iamClient = new AmazonIdentityManagementServiceClient(temporaryCredentials);
                    }
                    else
                    {
                        var basicAwsCredentials = new BasicAWSCredentials(accessKeyId, secretKey);
                        stsClient = new AmazonSecurityTokenServiceClient(basicAwsCredentials);
                        iamClient = new AmazonIdentityManagementServiceClient(basicAwsCredentials);
                    }
                }
                else
                {
                    stsClient = new AmazonSecurityTokenServiceClient();
                    iamClient = new AmazonIdentityManagementServiceClient();
                }

                var identityRequest = new GetCallerIdentityRequest();

                if (stsClient == null)
                {
                    Logger.LogError("Getting null Security Token Service Client on caller identity");
                    return null;
                }

                // A null response is only logged; execution continues to the alias lookup, and
                // null is still what gets returned.
                identityResponse = stsClient.GetCallerIdentity(identityRequest);
                if (identityResponse == null)
                {
                    Logger.LogError("Getting null response on caller identity");
                }

                // Kept in its own try so that a failing alias lookup leaves the alias empty
                // without discarding an identity already obtained.
                try
                {
                    accountAliasesResponse = iamClient.ListAccountAliases();
                }
                catch (Exception ex)
                {
                    Logger.LogError("Failed getting iam:ListAccountAliases with error:" + ex.Message);
                }
                if (accountAliasesResponse != null)
                {
                    // Only the first non-empty alias is kept; later ones are ignored.
                    foreach (string aliasName in accountAliasesResponse.AccountAliases)
                    {
                        if (!string.IsNullOrEmpty(aliasName))
                        {
                            accountAlias = aliasName;
                            break;
                        }
                    }
                }
                else
                {
                    Logger.LogError("Getting null Identity Management Service Client on caller identity");
                }

                return identityResponse;
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed in GetIdentity with error:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Each friendly name is trimmed and matched case-insensitively against DisplayName, then
        /// replaced by its SystemName. Unmatched names become null and are filtered out, Distinct
        /// removes repeats, and the resulting codes go through the system-name overload. An input
        /// naming no known region yields an empty list.
        /// </summary>
        public static IList<RegionEndpoint> GetDescribeRegionEndpointsFromFliendlyName(IList<string> friendlyRegions)
        {
            Logger.LogDebug("In GetDescribeRegionEndpointsFromFliendlyName");
            var regionEndpoints = new List<RegionEndpoint>();
            var awsRegions = RegionEndpoint.EnumerableAllRegions.ToList();

            return GetDescribeRegionEndpoints(friendlyRegions.Select(friendlyName => awsRegions?.FirstOrDefault(r => r.DisplayName.Equals(friendlyName.Trim(), StringComparison.InvariantCultureIgnoreCase))?.SystemName)
                 .Where(code => !string.IsNullOrEmpty(code)).Distinct().ToList());
        }

        /// <summary>
        /// Same check, but discards the per-service results.
        /// </summary>
        public static bool VerifyAccess(AWSCredentials awsCredentials, IList<RegionEndpoint> regionEndpoints, bool throwExceptionIfNoAccess = false)
        {
            return VerifyAccess(awsCredentials, regionEndpoints, out _, throwExceptionIfNoAccess);
        }

        /// <summary>
        /// Returns true when at least one probe in any region succeeded, even if others failed.
        /// With throwExceptionIfNoAccess set, any single failed probe throws ApplicationException,
        /// even when other probes succeeded. A null or empty input returns false with an empty
        /// result list. If every region is restricted, no probes run and false is returned.
        /// </summary>
        public static bool VerifyAccess(AWSCredentials awsCredentials, IList<RegionEndpoint> regionEndpoints, out List<RegionAccess> regionAccesses, bool throwExceptionIfNoAccess = false)
        {
            DateTime startTime = DateTime.UtcNow;
            Logger.LogDomInfo($"[{startTime:HH:mm:ss.fff}] Verifying access for {regionEndpoints?.Count ?? 0} regions...");
            regionAccesses = new List<RegionAccess>();

            if (regionEndpoints == null || regionEndpoints.Count < 1)
            {
                Logger.LogDomError("No valid region endpoints provided");
                return false;
            }

            // Restricted regions get no probe and no RegionAccess entry, so they appear neither as
            // accessible nor as denied in the results.
            var allRegions = regionEndpoints.Where(r => !IsRestrictedRegion(r.SystemName)).ToList();
            var skippedRegions = regionEndpoints.Where(r => IsRestrictedRegion(r.SystemName)).ToList();
            if (skippedRegions.Count > 0)
            {
                Logger.LogInfo($"Skipping {skippedRegions.Count} restricted regions (require special credentials): {string.Join(", ", skippedRegions.Select(r => r.SystemName))}");
            }

            Logger.LogInfo($"Regions to verify: {string.Join(", ", allRegions.Select(r => r.SystemName))}");
            var concurrentCollection = new ConcurrentBag<RegionAccess>();
            // Used only as the denominator for progress percentages; for example, 5 regions give
            // 20.
            var tasksCount = allRegions.Count * 4; // 4 services per region (EC2, RDS, Redshift, FileSystems)
            Logger.LogInfo($"Starting {tasksCount} verification tasks (4 services x {allRegions.Count} regions) - max {MaxConcurrentRegions} regions in parallel");

            // Use semaphore to limit concurrent API calls and avoid AWS throttling
            using var semaphore = new SemaphoreSlim(MaxConcurrentRegions);

            // Process regions with controlled concurrency - each region's services run in parallel,
            // but only MaxConcurrentRegions regions are processed at a time
            Task.WaitAll(allRegions.Select(async aregion =>
            {
                // The fifth region (and later ones) waits here until a region holding a slot
                // finishes all four probes. The enclosing Task.WaitAll blocks the calling thread
                // until every region lambda completes.
                await semaphore.WaitAsync();
                try
                {
                    Logger.LogInfo($"[{DateTime.UtcNow:HH:mm:ss.fff}] Verifying region: {aregion.SystemName} ({aregion.DisplayName})");
                    // Each probe catches its own exceptions and records HasAccess false, so AWS
                    // errors and timeouts do not fault this WhenAll.
                    await Task.WhenAll(
                        VerifyEC2AccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount),
                        VerifyRDSAccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount),
                        VerifyRedshiftAccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount),
                        VerifyFileSystemsAccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount)
                    );
                    Logger.LogInfo($"[{DateTime.UtcNow:HH:mm:ss.fff}] Finished region: {aregion.SystemName}");
                }
                finally
                {
                    // Released in finally so that a faulting region still frees its slot;
                    // otherwise regions waiting on the semaphore could stall.
                    semaphore.Release();
                }
            }).ToArray());

            DateTime endTime = DateTime.UtcNow;
            Logger.LogDomInfo($"[{endTime:HH:mm:ss.fff}] All verification tasks completed in {(endTime - startTime).TotalSeconds:F2}s");

            // Snapshot taken once WaitAll has returned, when no probe is still adding. The bag's
            // order is unspecified, so callers should not rely on result ordering.
            regionAccesses = concurrentCollection.ToList();
            bool hasNoAccess = regionAccesses.Any(r => !r.HasAccess);
            bool hasAccess = regionAccesses.Any(r => r.HasAccess);

            // Failures are grouped per region, sorted by region name with services sorted inside
            // each group, giving lines such as "eu-west-1 - FileSystems, RDS".
            var regionTypes = regionAccesses.Where(r => !r.HasAccess)
                .GroupBy(r => r.Endpoint.SystemName)
                .OrderBy(r => r.Key)
                .Select(g => $"{g.Key} - {string.Join(", ", g.Select(r => r.Type).OrderBy(t => t))}")
                .ToList();

            if (hasNoAccess)
            {
                // Throws before the failures are logged, so on this path the DOM error line is
                // never written.
                if (throwExceptionIfNoAccess)
                    throw new ApplicationException("No access for: " + string.Join(", ", regionTypes));

                Logger.LogDomError("No access for:\n"+ string.Join("\n", regionTypes));
            }
            // Reached even when some probes failed; the result reflects only whether any single
            // probe succeeded.
            Logger.LogDomInfo($"Access verified. Has access: {hasAccess}");
            return hasAccess;
        }

        /// <summary>
        /// Runs the blocking EC2 probe on the thread pool, adds its result to the shared bag, then
        /// logs progress and elapsed time.
        /// </summary>
        private static Task VerifyEC2AccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyEC2Access(awsCredentials, aregion));
                sw.Stop();
                // Count is read after this probe's Add and may already include other probes'
                // results, so percentages only roughly track completion. For example, the 7th
                // result of 20 logs floor(35.0) = 35%.
                Logger.LogInfo("{0}%: {1} - EC2 ({2}ms)", GetPercentage(concurrentCollection.Count(), tasksCount), aregion.DisplayName, sw.ElapsedMilliseconds);
            });
        }

        /// <summary>
        /// Integer percentage rounded down: 7 of 12 gives floor(58.33) = 58.
        /// </summary>
        private static int GetPercentage(int i, int size)
        {
            return (int)Math.Floor(100 * (double)i / size);
        }

        /// <summary>
        /// Success means only that DescribeInstances completed within the timeout; the response
        /// itself is never inspected. Any failure, whether authorization, network or timeout,
        /// records false.
        /// </summary>
        private static RegionAccess VerifyEC2Access(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            bool hasAccess = false;
            DateTime taskStart = DateTime.UtcNow;
            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var clientConfig = new AmazonEC2Config
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };
                    var client = awsCredentials != null
                        ? new AmazonEC2Client(awsCredentials, clientConfig)
                        : new AmazonEC2Client(clientConfig);

                    var instancesRequest = new Amazon.EC2.Model.DescribeInstancesRequest();
                    // The token goes both to the request and to Wait, so Wait stops blocking at
                    // the timeout even if the request has not finished.
                    var t = client.DescribeInstancesAsync(instancesRequest, cts.Token);
                    t.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - taskStart).TotalMilliseconds;
                // Errors raised through Wait arrive wrapped in AggregateException, so the inner
                // exception's message is the one that describes the AWS error.
                var innerMessage = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] EC2 {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {innerMessage}");
            }

            // The "EC2" label is what the failure report groups and sorts by.
            return new RegionAccess(aregion, hasAccess, "EC2");
        }

        /// <summary>
        /// One probe outcome: the region, whether the call succeeded, and the service label.
        /// Members are internal, so code outside this assembly sees the type but not its values.
        /// </summary>
        public struct RegionAccess
        {
            internal RegionEndpoint Endpoint { get; set; }
            internal bool HasAccess { get; set; }
            internal string Type { get; set; }

            internal RegionAccess(RegionEndpoint endpoint, bool hasAccess, string type)
            {
                Endpoint = endpoint;
                HasAccess = hasAccess;
                Type = type;
            }
        }

        /// <summary>
        /// Thread-pool wrapper for the RDS probe; it shares the bag and progress denominator with
        /// the other three probe kinds.
        /// </summary>
        private static Task VerifyRDSAccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyRDSAccess(awsCredentials, aregion));
                sw.Stop();
                Logger.LogInfo("{0}%: {1} - RDS ({2}ms)", GetPercentage(concurrentCollection.Count(), tasksCount), aregion.DisplayName, sw.ElapsedMilliseconds);
            });
        }

        /// <summary>
        /// Same probe pattern using DescribeDBInstances. The instance list is not examined; only
        /// completion within the timeout matters.
        /// </summary>
        private static RegionAccess VerifyRDSAccess(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            bool hasAccess = false;
            DateTime taskStart = DateTime.UtcNow;
            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var clientConfig = new AmazonRDSConfig
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };
                    var client = awsCredentials != null
                        ? new AmazonRDSClient(awsCredentials, clientConfig)
                        : new AmazonRDSClient(clientConfig);

                    var instancesRequest = new Amazon.RDS.Model.DescribeDBInstancesRequest();
                    var t = client.DescribeDBInstancesAsync(instancesRequest, cts.Token);
                    // Throws OperationCanceledException if the 15 seconds pass first, or
                    // AggregateException on an AWS error; both are caught below and recorded as no
                    // access.
                    t.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - taskStart).TotalMilliseconds;
                var innerMessage = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] RDS {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {innerMessage}");
            }

            return new RegionAccess(aregion, hasAccess, "RDS");
        }

        /// <summary>
        /// Thread-pool wrapper for the Redshift probe; its progress line counts every result in the
        /// shared bag, not just Redshift results.
        /// </summary>
        private static Task VerifyRedshiftAccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyRedshiftAccess(awsCredentials, aregion));
                sw.Stop();
                Logger.LogInfo("{0}%: {1} - Redshift ({2}ms)", GetPercentage(concurrentCollection.Count(), tasksCount), aregion.DisplayName, sw.ElapsedMilliseconds);
            });
        }

        /// <summary>
        /// Probes Redshift with DescribeClusters. An account with no clusters still counts as
        /// access, because only a completed call is required.
        /// </summary>
        private static RegionAccess VerifyRedshiftAccess(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            bool hasAccess = false;
            DateTime taskStart = DateTime.UtcNow;
            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var clientConfig = new AmazonRedshiftConfig
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };
                    var client = awsCredentials != null
                        ? new AmazonRedshiftClient(awsCredentials, clientConfig)
                        : new AmazonRedshiftClient(clientConfig);

                    var instancesRequest = new Amazon.Redshift.Model.DescribeClustersRequest();
                    var t = client.DescribeClustersAsync(instancesRequest, cts.Token);
                    t.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - taskStart).TotalMilliseconds;
                var innerMessage = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] Redshift {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {innerMessage}");
            }

            return new RegionAccess(aregion, hasAccess, "Redshift");
        }

        /// <summary>
        /// Thread-pool wrapper for the FSx probe, which is reported under the label "FileSystems".
        /// </summary>
        private static Task VerifyFileSystemsAccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyFileSystemsAccess(awsCredentials, aregion));
                sw.Stop();
                Logger.LogInfo("{0}%: {1} - FileSystems ({2}ms)", GetPercentage(concurrentCollection.Count(), tasksCount), aregion.DisplayName, sw.ElapsedMilliseconds);
            });
        }

        /// <summary>
        /// Probes FSx with DescribeFileSystems under the same timeout and retry limits as the other
        /// services. The result is labelled "FileSystems", which is the name failure reports show.
        /// </summary>
        private static RegionAccess VerifyFileSystemsAccess(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            bool hasAccess = false;
            DateTime taskStart = DateTime.UtcNow;
            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var clientConfig = new AmazonFSxConfig
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };
                    var client = awsCredentials != null
                        ? new AmazonFSxClient(awsCredentials, clientConfig)
                        : new AmazonFSxClient(clientConfig);

                    var instancesRequest = new Amazon.FSx.Model.DescribeFileSystemsRequest();
                    var t = client.DescribeFileSystemsAsync(instancesRequest, cts.Token);
                    // Blocks this thread-pool thread until the call completes or the token fires,
                    // which is why each probe runs inside Task.Run.
                    t.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - taskStart).TotalMilliseconds;
                var innerMessage = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] FileSystems {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {innerMessage}");
            }

            return new RegionAccess(aregion, hasAccess, "FileSystems");
        }
    }
}
