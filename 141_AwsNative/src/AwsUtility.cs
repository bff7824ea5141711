/*
 * Finds AWS regions and checks which of them a set of credentials can reach. Region lists come
 * from the EC2 DescribeRegions call, from region system names, or from display names mapped
 * through the SDK's region table. GetIdentity returns the caller identity and the first non-empty
 * account alias. VerifyAccess drops regions with a restricted prefix. For each remaining region it
 * runs four describe probes in parallel (EC2 instances, RDS DB instances, Redshift clusters, FSx
 * file systems), with at most three regions in flight at once. Every probe adds a RegionAccess to
 * a shared ConcurrentBag, which is then read to decide the result and to build the missing-access
 * report.
 */
using Amazon;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.IdentityManagement;
using Amazon.IdentityManagement.Model;
using Amazon.Organizations;
using Amazon.Organizations.Model;
using Amazon.RDS;
using Amazon.Redshift;
using Amazon.Runtime;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace AwsNative
{
    /// <summary>
    /// Every member is static, so there is no per-instance state. The only shared data are the
    /// constants and the restricted prefix set, which every call reads.
    /// </summary>
    public class AwsUtility
    {
        /// <summary>
        /// Each probe's CancellationTokenSource fires after this many seconds. An unreachable
        /// region therefore costs about this long per service before it is recorded as having no
        /// access.
        /// </summary>
        private const int VerifyTimeoutSeconds = 15; // Timeout in seconds for faster verification (skip slow regions)
        /// <summary>
        /// Passed as MaxErrorRetry to every probe client, so the SDK retries a failed probe request
        /// at most once.
        /// </summary>
        private const int VerifyMaxRetries = 1; // Minimal retries for speed
        /// <summary>
        /// Initial count of the region semaphore. Each admitted region runs four probes, so at most
        /// 3 × 4 = 12 probe requests are in flight together.
        /// </summary>
        private const int MaxConcurrentRegions = 3; // Limit concurrent regions to reduce server load

        /// <summary>
        /// Restricted region prefixes that cannot be verified with standard credentials.
        /// </summary>
        private static readonly HashSet<string> RestrictedRegionPrefixes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "cn-"  // China regions require special credentials
        };

        /// <summary>
        /// Checks if a region is restricted (requires special credentials not available for standard users).
        /// </summary>
        /// <param name="regionSystemName">The AWS region system name (e.g., "cn-north-1")</param>
        /// <returns>True if the region is restricted</returns>
        private static bool IsRestrictedRegion(string regionSystemName)
        {
            foreach (string prefix in RestrictedRegionPrefixes)
            {
                // The set's comparer and StartsWith both ignore case, so "CN-North-1" matches
                // "cn-". The region name must not be null, because StartsWith is called on it.
                if (regionSystemName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #region Region
        /// <summary>
        /// Reads only the SDK's built-in region table and makes no network call. It returns a new
        /// list that the caller may change.
        /// </summary>
        public static IList<RegionEndpoint> GetAllEnumerableRegionsEndpoint()
        {
            return RegionEndpoint.EnumerableAllRegions.ToList();
        }

        /// <summary>
        /// Asks EC2 which regions exist. useAllRegions is false only on success. It is set to true
        /// in every failure case, so the caller can tell that the returned list is not from a good
        /// response. When the response or client is null, the method returns null; when an
        /// exception is thrown, it returns the list as far as it was filled.
        /// </summary>
        public static IList<RegionEndpoint> GetDescribeRegionEndpoints(AWSCredentials credentials, out bool useAllRegions)
        {
            Logger.LogInfo("In GetDescribeRegionEndpoints");
            useAllRegions = false;
            var awsRegions = new List<RegionEndpoint>();

            try
            {
                // With null credentials, the SDK's default credential and region resolution picks
                // the account and the endpoint that answers DescribeRegions.
                var ec2Client = credentials != null ? new AmazonEC2Client(credentials) : new AmazonEC2Client();
                if (ec2Client == null)
                {
                    Logger.LogWarn("Getting null EC2Client");
                    useAllRegions = true;
                    return null;
                }

                Logger.LogInfo("Get Describe Regions");

                // AllRegions = true makes EC2 also list regions that are not enabled for the
                // account, not only the opted-in ones.
                var dectr = new DescribeRegionsRequest() { AllRegions = true };

                // The DescribeRegions call runs inside the capture helper, and the value the
                // helper returns is used as the response.
                var result = AwsNative.Utils.AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeRegionsResponse>(
                    () => ec2Client.DescribeRegions(dectr)
                );


                if (result == null || result.Regions == null)
                {
                    Logger.LogWarn("Getting null response on DescribeRegions");
                    useAllRegions = true;
                    return null;
                }

                RegionEndpoint regionEndpoint;
                foreach (var region in result.Regions)
                {
                    // Each returned region name is mapped to an SDK endpoint, and only non-null
                    // results are kept. Output order follows the order of the response.
                    regionEndpoint = RegionEndpoint.GetBySystemName(region.RegionName);
                    if (regionEndpoint != null)
                    {
                        awsRegions.Add(regionEndpoint);
                    }
                }
            }
            catch (Exception ex)
            {
                useAllRegions = true;
                Logger.LogError("Failed in GetAllValidRegionEndpoints with error:" + ex.Message);
            }

            return awsRegions;
        }

        /// <summary>
        /// Maps system names to endpoints. It first tries a case-insensitive match of the trimmed
        /// name against the SDK table, for example " US-EAST-1 " matches us-east-1. If that fails,
        /// it falls back to GetBySystemName with the untrimmed name. Duplicate input names produce
        /// duplicate endpoints, and regionsToCollect must not be null.
        /// </summary>
        public static IList<RegionEndpoint> GetDescribeRegionEndpoints(IList<string> regionsToCollect)
        {
            Logger.LogInfo("In GetDescribeRegionEndpoints");
            IList<RegionEndpoint> awsRegions = new List<RegionEndpoint>();
            List<RegionEndpoint> regionSystemsFromSDK = RegionEndpoint.EnumerableAllRegions.ToList();

            foreach (var regionName in regionsToCollect)
            {
                RegionEndpoint regionEndpoint = regionSystemsFromSDK.FirstOrDefault(r => r.SystemName.Equals(regionName.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (regionEndpoint != null)
                {
                    awsRegions.Add(regionEndpoint);
                }
                else
                {
                    regionEndpoint = RegionEndpoint.GetBySystemName(regionName);
                    if (regionEndpoint != null)
                    {
                        awsRegions.Add(regionEndpoint);
                    }
                }
            }

            return awsRegions;
        }

        /// <summary>
        /// Builds STS and IAM clients from the given credentials, or from the default chain when
        /// they are null. It returns the GetCallerIdentity response, or null when any step outside
        /// the alias lookup throws. In that case accountAlias stays empty, because the alias is
        /// assigned only after the identity call succeeds.
        /// </summary>
        public static GetCallerIdentityResponse GetIdentity(ACCESS_TYPE AccessType, AWSCredentials awsCredentials, out string accountAlias)
        {
            Logger.LogInfo("In GetIdentity");

            IAmazonSecurityTokenService stsClient = null;
            IAmazonIdentityManagementService iamClient = null;
            GetCallerIdentityResponse caller = null;
            ListAccountAliasesResponse aliasResponse = null;
            accountAlias = string.Empty;

            try
            {
                if (awsCredentials != null)
                {
                    string secretKey = awsCredentials.GetCredentials().SecretKey;
                    string accessKey = awsCredentials.GetCredentials().AccessKey;
                    // Role-based access types carry temporary credentials, which AWS rejects
                    // without their session token. The session credentials are therefore rebuilt
                    // with the token included.
                    if (AccessType == ACCESS_TYPE.RoleAccess  || AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased)
                    {
                        string token = awsCredentials.GetCredentials().Token;
                        var tempFederationCreds = new SessionAWSCredentials(accessKey, secretKey, token);
                        stsClient = new AmazonSecurityTokenServiceClient(tempFederationCreds);
                        iamClient = new AmazonIdentityManagementServiceClient(tempFederationCreds);
                    }
                    else
                    {
                        // All other access types are treated as long-term access keys. Only the
                        // key pair is passed on, so any session token on the incoming credentials
                        // is dropped.
                        var creds = new BasicAWSCredentials(accessKey, secretKey);
                        stsClient = new AmazonSecurityTokenServiceClient(creds);
                        iamClient = new AmazonIdentityManagementServiceClient(creds);
                    }
                }
                else
                {
                    stsClient = new AmazonSecurityTokenServiceClient();
                    iamClient = new AmazonIdentityManagementServiceClient();
                }

                var request = new GetCallerIdentityRequest();
                if (stsClient == null)
                {
                    Logger.LogError("Getting null Security Token Service Client on caller identity");
                    return null;
                }

                caller = stsClient.GetCallerIdentity(request);
                if (caller == null)
                {
                    Logger.LogError("Getting null response on caller identity");
                }

                // The alias lookup has its own try block, so a missing iam:ListAccountAliases
                // permission only loses the alias and still returns the caller identity.
                try
                {
                    aliasResponse = iamClient.ListAccountAliases();
                }
                catch (Exception ex)
                {
                    Logger.LogError("Failed getting iam:ListAccountAliases with error:" + ex.Message);
                }

                if (aliasResponse != null)
                {
                    // Takes the first non-empty alias and stops. If every alias is empty or there
                    // are none, accountAlias stays an empty string.
                    foreach (var alias in aliasResponse.AccountAliases)
                    {
                        if (string.IsNullOrEmpty(alias) == false)
                        {
                            accountAlias = alias;
                            break;
                        }
                    }
                }
                else
                {
                    Logger.LogError("Getting null Identity Management Service Client on caller identity");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed in GetIdentity with error:" + ex.Message);
                return null;
            }

            return caller;
        }

        /// <summary>
        /// Matches each display name, trimmed and ignoring case, against the SDK table, for example
        /// "US East (N. Virginia)" gives "us-east-1". Names that do not match are dropped and
        /// repeats are removed by Distinct. The resulting system names then go through the
        /// system-name overload.
        /// </summary>
        public static IList<RegionEndpoint> GetDescribeRegionEndpointsFromFliendlyName(IList<string> friendlyRegions)
        {
            Logger.LogDebug("In GetDescribeRegionEndpointsFromFliendlyName");
            IList<RegionEndpoint> awsRegions = new List<RegionEndpoint>();
            List<RegionEndpoint> regionSystemsFromSDK = RegionEndpoint.EnumerableAllRegions.ToList();

            var regionSystemNames = friendlyRegions
                .Select(friendlyName =>
                    regionSystemsFromSDK?.FirstOrDefault(r => r.DisplayName.Equals(friendlyName.Trim(), StringComparison.InvariantCultureIgnoreCase))?.SystemName
                )
                .Where(code => !string.IsNullOrEmpty(code))
                .Distinct()
                .ToList();

            return GetDescribeRegionEndpoints(regionSystemNames);
        }

        /// <summary>
        /// Result of access verification - includes what access the current credentials have.
        /// </summary>
        public struct RegionAccess
        {
            /// <summary>
            /// The region that was probed. VerifyAccess groups failures by its SystemName.
            /// </summary>
            internal Amazon.RegionEndpoint Endpoint { get; set; }
            /// <summary>
            /// True only when the describe call finished without any exception inside the timeout.
            /// </summary>
            internal bool HasAccess { get; set; }
            /// <summary>
            /// The service label set by the probe: "EC2", "RDS", "Redshift" or "FileSystems". It
            /// appears in the missing-access messages.
            /// </summary>
            internal string Type { get; set; }

            internal RegionAccess(Amazon.RegionEndpoint endpoint, bool hasAccess, string type)
            {
                Endpoint = endpoint;
                HasAccess = hasAccess;
                Type = type;
            }
        }

        /// <summary>
        /// Same check as the overload below, but the per-region results are discarded.
        /// </summary>
        public static bool VerifyAccess(AWSCredentials awsCredentials, IList<RegionEndpoint> regionEndpoints, bool throwExceptionIfNoAccess = false)
        {
            return VerifyAccess(awsCredentials, regionEndpoints, out _, throwExceptionIfNoAccess);
        }

        /// <summary>
        /// Returns true when at least one probe succeeded, even if others failed. It returns false
        /// for a null or empty list, and also when every region is restricted, because then no
        /// probe runs. With throwExceptionIfNoAccess set, a single failed probe throws, even when
        /// other probes succeeded.
        /// </summary>
        public static bool VerifyAccess(AWSCredentials awsCredentials, IList<RegionEndpoint> regionEndpoints, out List<RegionAccess> regionAccesses, bool throwExceptionIfNoAccess = false)
        {
            var verifyStartTime = DateTime.UtcNow;
            Logger.LogDomInfo($"[{verifyStartTime:HH:mm:ss.fff}] Verifying access for {regionEndpoints?.Count ?? 0} regions...");
            // The out list is assigned before the early return, so callers get an empty list
            // rather than an unassigned one.
            regionAccesses = new List<RegionAccess>();

            if (regionEndpoints == null || regionEndpoints.Count < 1)
            {
                Logger.LogDomError("No valid region endpoints provided");
                return false;
            }

            // Filter out restricted regions (China) that require special credentials
            var regionsToVerify = regionEndpoints.Where(r => !IsRestrictedRegion(r.SystemName)).ToList();
            // Skipped regions create no RegionAccess entries, so they count neither as access nor
            // as missing access.
            var skippedRegions = regionEndpoints.Where(r => IsRestrictedRegion(r.SystemName)).ToList();

            if (skippedRegions.Count > 0)
            {
                Logger.LogInfo($"Skipping {skippedRegions.Count} restricted regions (require special credentials): {string.Join(", ", skippedRegions.Select(r => r.SystemName))}");
            }

            Logger.LogInfo("Regions to verify: " + string.Join(", ", regionsToVerify.Select(r => r.SystemName)));

            var concurrentCollection = new ConcurrentBag<RegionAccess>();
            // Used only as the denominator of the progress percentage. For example, 5 regions give
            // 20 tasks.
            int tasksCount = regionsToVerify.Count * 4; // number of tasks (Count of regions * Count of service types
            Logger.LogInfo($"Starting {tasksCount} verification tasks (4 services x {regionsToVerify.Count} regions) - max {MaxConcurrentRegions} regions in parallel");

            // Use semaphore to limit concurrent regions and reduce server load
            using (var semaphore = new SemaphoreSlim(MaxConcurrentRegions))
            {
                // Blocks the calling thread until every region lambda finishes. All lambdas start
                // at once, but each waits on the semaphore before probing, so at most three
                // regions are probed at the same time.
                Task.WaitAll(regionsToVerify.Select(async aregion =>
                {
                    await semaphore.WaitAsync();
                    try
                    {
                        Logger.LogInfo($"[{DateTime.UtcNow:HH:mm:ss.fff}] Verifying region: {aregion.SystemName} ({aregion.DisplayName})");
                        // The region keeps its semaphore slot until all four probes finish. One
                        // slow service can therefore hold the slot for up to the timeout.
                        await Task.WhenAll(new List<Task>
                        {
                            VerifyEC2AccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount),
                            VerifyRDSAccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount),
                            VerifyRedshiftAccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount),
                            VerifyFileSystemsAccessAsync(awsCredentials, aregion, concurrentCollection, tasksCount)
                        });
                        Logger.LogInfo($"[{DateTime.UtcNow:HH:mm:ss.fff}] Finished region: {aregion.SystemName}");
                    }
                    finally
                    {
                        // Releasing in finally means a region that throws still frees its slot for
                        // the regions still waiting.
                        semaphore.Release();
                    }
                }).ToArray());
            }

            var verifyEndTime = DateTime.UtcNow;
            Logger.LogDomInfo($"[{verifyEndTime:HH:mm:ss.fff}] All verification tasks completed in {(verifyEndTime - verifyStartTime).TotalSeconds:F2}s");

            // A snapshot of the bag after all tasks have joined. The order of its entries is not
            // defined.
            regionAccesses = concurrentCollection.ToList();
            bool hasNoAccess = regionAccesses.Any(r => r.HasAccess == false);
            bool hasAccess = regionAccesses.Any(r => r.HasAccess == true);

            // Groups failed probes by region, sorts regions and then service types, and joins them
            // into text. For example, EC2 and RDS failures in us-west-2 plus FileSystems in
            // eu-west-1 give "eu-west-1 - FileSystems" and "us-west-2 - EC2, RDS".
            var missingAccessMessages = regionAccesses.Where(r => r.HasAccess == false).GroupBy(r => r.Endpoint.SystemName).OrderBy(r => r.Key).Select(g => g.Key + " - " + string.Join(", ", g.Select(r => r.Type).OrderBy(t => t))).ToList();

            if (hasNoAccess)
            {
                if (throwExceptionIfNoAccess)
                {
                    // Thrown only after every probe has completed, with all missing region and
                    // service pairs joined by commas.
                    throw new ApplicationException("No access for: " + string.Join(", ", missingAccessMessages));
                }
                else
                {
                    Logger.LogDomError("No access for:\n" + string.Join("\n", missingAccessMessages));
                }
            }

            Logger.LogDomInfo($"Access verified. Has access: {hasAccess}");
            return hasAccess;
        }

        /// <summary>
        /// Runs the blocking EC2 probe on the thread pool, adds its result to the shared bag and
        /// logs progress. The three other wrappers below follow the same pattern for their service.
        /// </summary>
        private static Task VerifyEC2AccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyEC2Access(awsCredentials, aregion));
                sw.Stop();
                // The count is read after this probe's own Add, so it includes this probe. Adds
                // from other threads can make logged values skip or repeat. For example, 3 of 8
                // entries logs 37%.
                Logger.LogInfo($"{GetPercentage(concurrentCollection.Count(), tasksCount)}%: {aregion.DisplayName} - EC2 ({sw.ElapsedMilliseconds}ms)");
            });
        }

        /// <summary>
        /// Rounds down, so 7 of 12 gives 58, and 100 appears only when i equals size.
        /// </summary>
        private static int GetPercentage(int i, int size)
        {
            return (int)Math.Floor(100.0 * i / size);
        }

        /// <summary>
        /// Makes a single DescribeInstances call in the region. Any exception, whether from
        /// permissions, the network or the timeout, leaves hasAccess false. The result is returned
        /// in both cases, so every probe contributes exactly one entry.
        /// </summary>
        private static RegionAccess VerifyEC2Access(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            // Verify using describe api
            bool hasAccess = false;
            var requestStart = DateTime.UtcNow;

            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var config = new AmazonEC2Config
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };

                    // With null credentials, the client falls back to the SDK's default credential
                    // chain but still uses the probed region.
                    var ec2Client = awsCredentials != null ?
                        new AmazonEC2Client(awsCredentials, config) :
                        new AmazonEC2Client(config);

                    var dmtr = new DescribeInstancesRequest();
                    var task = ec2Client.DescribeInstancesAsync(dmtr, cts.Token);
                    // The token is given to both the request and Wait. When the timeout fires,
                    // Wait throws OperationCanceledException even if the request has not reacted
                    // to the cancellation yet.
                    task.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - requestStart).TotalMilliseconds;
                // Task.Wait wraps request failures in an AggregateException, so the inner message
                // is preferred because it carries the service error.
                var errorMsg = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] EC2 {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {errorMsg}");
            }

            return new RegionAccess(aregion, hasAccess, "EC2");
        }

        private static Task VerifyRDSAccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyRDSAccess(awsCredentials, aregion));
                sw.Stop();
                Logger.LogInfo($"{GetPercentage(concurrentCollection.Count(), tasksCount)}%: {aregion.DisplayName} - RDS ({sw.ElapsedMilliseconds}ms)");
            });
        }

        /// <summary>
        /// Same pattern as the EC2 probe, with DescribeDBInstances as the call that must succeed
        /// within the timeout.
        /// </summary>
        private static RegionAccess VerifyRDSAccess(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            // Verify using describe api
            bool hasAccess = false;
            var requestStart = DateTime.UtcNow;

            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var config = new AmazonRDSConfig
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };

                    var rdsClient = awsCredentials != null ?
                        new Amazon.RDS.AmazonRDSClient(awsCredentials, config) :
                        new Amazon.RDS.AmazonRDSClient(config);

                    var dictr = new Amazon.RDS.Model.DescribeDBInstancesRequest();
                    var task = rdsClient.DescribeDBInstancesAsync(dictr, cts.Token);
                    // Waiting with the same token bounds the wait at VerifyTimeoutSeconds even if
                    // the request itself does not stop.
                    task.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - requestStart).TotalMilliseconds;
                var errorMsg = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] RDS {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {errorMsg}");
            }

            return new RegionAccess(aregion, hasAccess, "RDS");
        }

        private static Task VerifyRedshiftAccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyRedshiftAccess(awsCredentials, aregion));
                sw.Stop();
                Logger.LogInfo($"{GetPercentage(concurrentCollection.Count(), tasksCount)}%: {aregion.DisplayName} - Redshift ({sw.ElapsedMilliseconds}ms)");
            });
        }

        /// <summary>
        /// Same pattern as the EC2 probe, with DescribeClusters as the call that proves access.
        /// </summary>
        private static RegionAccess VerifyRedshiftAccess(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            // Verify using describe api
            bool hasAccess = false;
            var requestStart = DateTime.UtcNow;

            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var config = new AmazonRedshiftConfig
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };

                    var redshiftClient = awsCredentials != null ?
                        new Amazon.Redshift.AmazonRedshiftClient(awsCredentials, config) :
                        new Amazon.Redshift.AmazonRedshiftClient(config);

                    var dictr = new Amazon.Redshift.Model.DescribeClustersRequest();
                    var task = redshiftClient.DescribeClustersAsync(dictr, cts.Token);
                    task.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - requestStart).TotalMilliseconds;
                // The inner exception message is used when Wait wrapped the failure, and the outer
                // message otherwise, for example for a cancellation.
                var errorMsg = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] Redshift {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {errorMsg}");
            }

            return new RegionAccess(aregion, hasAccess, "Redshift");
        }

        private static Task VerifyFileSystemsAccessAsync(AWSCredentials awsCredentials, RegionEndpoint aregion, ConcurrentBag<RegionAccess> concurrentCollection, int tasksCount)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                concurrentCollection.Add(VerifyFileSystemsAccess(awsCredentials, aregion));
                sw.Stop();
                Logger.LogInfo($"{GetPercentage(concurrentCollection.Count(), tasksCount)}%: {aregion.DisplayName} - FileSystems ({sw.ElapsedMilliseconds}ms)");
            });
        }

        /// <summary>
        /// Same pattern as the other probes, using the FSx DescribeFileSystems call and recording
        /// the result under the "FileSystems" label.
        /// </summary>
        private static RegionAccess VerifyFileSystemsAccess(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            // Verify using describe api
            bool hasAccess = false;
            var requestStart = DateTime.UtcNow;

            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(VerifyTimeoutSeconds)))
                {
                    var config = new Amazon.FSx.AmazonFSxConfig
                    {
                        RegionEndpoint = aregion,
                        MaxErrorRetry = VerifyMaxRetries
                    };

                    Amazon.FSx.AmazonFSxClient Client = awsCredentials != null ?
                        new Amazon.FSx.AmazonFSxClient(awsCredentials, config) :
                        new Amazon.FSx.AmazonFSxClient(config);

                    Amazon.FSx.Model.DescribeFileSystemsRequest req = new Amazon.FSx.Model.DescribeFileSystemsRequest();
                    var task = Client.DescribeFileSystemsAsync(req, cts.Token);
                    task.Wait(cts.Token);
                    hasAccess = true;
                }
            }
            catch (Exception ex)
            {
                var elapsed = (DateTime.UtcNow - requestStart).TotalMilliseconds;
                var errorMsg = ex.InnerException?.Message ?? ex.Message;
                Logger.LogWarn($"[{DateTime.UtcNow:HH:mm:ss.fff}] FileSystems {aregion.SystemName} failed after {elapsed:F0}ms: {ex.GetType().Name} - {errorMsg}");
            }

            // Returned whether or not the call succeeded, so the region always contributes this
            // service's entry to the bag.
            return new RegionAccess(aregion, hasAccess, "FileSystems");
        }

        #endregion
    }
}
