/*
 * Gathers daily per-resource backup costs for one account and region from AWS Cost Explorer and
 * adds them to the shared BackupDataCollector._costByResource dictionary. The constructor sets up
 * three parameter sets: AWS Backup, EC2 snapshot usage and RDS backup usage. CollectAllCosts runs
 * each set through CollectCostDataGeneric, which pages through GetCostAndUsageWithResources
 * grouped by resource id and keeps groups whose ARN belongs to this account. It then maps each ARN
 * to a resource with the set's resolver delegate and passes the result to CostFactory. For the AWS
 * Backup set, BuildRecoveryPointMap first lists every vault's recovery points so that a recovery
 * point ARN can be traced to its source resource. Errors are logged as warnings and end only the
 * set being processed.
 */
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CostExplorer;
using Amazon.CostExplorer.Model;
using Amazon.Runtime;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AwsNative
{
    internal class CostDataCollector
    {
        /// <summary>
        /// The key joins the account, region display name, recovery point ARN, cost type and day,
        /// as acct@regionName@rpArn@Backup@yyyy-MM-dd, so one row exists per recovery point per
        /// type per day.
        /// </summary>
        private const string dictionaryKey = "{0}@{1}@{2}@{3}@{4}";
        /// <summary>
        /// This is how many days before today (UTC) the Cost Explorer period starts.
        /// </summary>
        private int _dayslookback;
        /// <summary>
        /// This value is compared with the account id taken from each grouped ARN, and it is used
        /// as the linked-account value in filters and as the first part of the key.
        /// </summary>
        private string _accountNumber;
        private AWSCredentials _awsCredentials;
        /// <summary>
        /// The region serves three purposes: it is the client endpoint, its SystemName is the
        /// REGION filter value, and its DisplayName goes into the keys and the stored rows.
        /// </summary>
        private Amazon.RegionEndpoint _aregion;
        /// <summary>
        /// The constructor replaces this with its argument, which must not be null because
        /// BuildRecoveryPointMap calls ContainsKey on it.
        /// </summary>
        private Dictionary<string, string> _instanceIdToName = new ();
        /// <summary>
        /// These are backup jobs keyed by snapshot id, the text after the first '/' in a snapshot
        /// ARN; the caller must pass a non-null dictionary.
        /// </summary>
        private Dictionary<string, Selrifen.ManagedAPI.BackupJob> _backupJobs = new ();
        /// <summary>
        /// BuildRecoveryPointMap fills this cache on first use, and it is never cleared for the
        /// lifetime of the instance.
        /// </summary>
        private Dictionary<string, AWSRecPointResource> _recoveryPointToResourceArn = new ();
        /// <summary>
        /// GetOriginalResourceFromRecoveryPoint checks names against this dictionary; it must not
        /// be null when that resolver runs.
        /// </summary>
        private Dictionary<string, BackupDataCollector.ClientData> _clientsList;
        public CostDataCollector(AWSCredentials awsCredentials, RegionEndpoint aregion, string accountNumber, int dayslookback, Dictionary<string, BackupDataCollector.ClientData> clientsList, Dictionary<string, string> instanceIdToName, Dictionary<string, Selrifen.ManagedAPI.BackupJob> backupJobs)
        {
            _awsCredentials = awsCredentials;
            _aregion = aregion;
            // With no account number, only groups whose ARN account resolves to the text "Unknown"
            // pass the ownership check in CollectCostDataGeneric.
            _accountNumber = accountNumber ?? "Unknown";
            _dayslookback = dayslookback;
            _clientsList = clientsList;
            _instanceIdToName = instanceIdToName;
            _backupJobs = backupJobs;
            // CollectAllCosts queries the sets in this list order. In each set, UsageType narrows
            // the SERVICE filter, with null meaning no usage filter, and ResourceResolver maps a
            // grouped ARN to the resource recorded in the cost row.
            _allCostCollectors = new List<CostCollectionParams>
            {
                new CostCollectionParams
                {
                    // This is the only set without a usage type filter, and its ServiceName is
                    // what triggers BuildRecoveryPointMap. The EC2 and RDS sets below filter on
                    // both the plain and the region-prefixed usage type.
                    ServiceName = AwsConstants.awsBackupName,
                    UsageType = null,
                    CostType  = "Backup",
                    ResourceResolver = GetOriginalResourceFromRecoveryPoint
                },
                new CostCollectionParams
                {
                    ServiceName = AwsConstants.ceServiceEC2,
                    UsageType = new List<string> { AwsConstants.ceUsageTypeForBackupCostEC2, AWSUtils.GetPrefixedUsageType(_aregion.SystemName, AwsConstants.ceUsageTypeForBackupCostEC2) },
                    CostType = "Backup",
                    ResourceResolver = ResolveEbsSnapshotResource
                },
                new CostCollectionParams
                {
                    ServiceName = AwsConstants.ceServiceRDS,
                    UsageType = new List<string> { AwsConstants.ceUsageTypeForBackupCostRDS, AWSUtils.GetPrefixedUsageType(_aregion.SystemName, AwsConstants.ceUsageTypeForBackupCostRDS) },
                    CostType = "Backup",
                    ResourceResolver = ResolveRdsResource
                }
            };
        }

        /// <summary>
        /// Each set's failures are caught inside CollectCostDataGeneric, so a failed set does not
        /// stop the sets after it.
        /// </summary>
        public void CollectAllCosts()
        {
            foreach (var collectorParams in _allCostCollectors)
            {
                CollectCostDataGeneric(collectorParams);
            }
        }

        /// <summary>
        /// The method builds one filter, then pages through Cost Explorer results until no
        /// NextPageToken remains. It passes every owned group of every day to the set's resolver
        /// and then to CostFactory.
        /// </summary>
        private void CollectCostDataGeneric(CostCollectionParams param)
        {
            Logger.LogDebug($"In CollectCostData for {param.ServiceName}");

            try
            {
                // Without credentials, the SDK constructor falls back to its default credential
                // resolution; a new client is created for each parameter set.
                var costExplorerClient = _awsCredentials != null
                    ? new AmazonCostExplorerClient(_awsCredentials, _aregion)
                    : new AmazonCostExplorerClient(_aregion);

                // A null token asks for the first page; the loop ends when a response carries no
                // token.
                string nextToken = null;

                // Build the Cost Explorer filter once (same for all pages)
                var costExplorerFilter = BuildCostExplorerFilter(param.ServiceName, param.UsageType, supportsLinkedAccount: false);

                do
                {
                    // The period runs from _dayslookback days ago to today in UTC, so a lookback
                    // of 4 on the 10th asks for the 6th to the 10th. Cost Explorer treats End as
                    // exclusive, so today itself is not included. Grouping by RESOURCE_ID yields
                    // one group per resource per day.
                    var request = new GetCostAndUsageWithResourcesRequest
                    {
                        TimePeriod = new DateInterval
                        {
                            Start = DateTime.UtcNow.AddDays(-_dayslookback).ToString("yyyy-MM-dd"),
                            End = DateTime.UtcNow.ToString("yyyy-MM-dd")
                        },
                        Granularity = AwsConstants.costGranularity,
                        Metrics = new List<string> { AwsConstants.metricUnblendedCost },
                        GroupBy = new List<GroupDefinition>
                        {
                            new GroupDefinition
                            {
                                Key = AwsConstants.dimensionResource,
                                Type = GroupDefinitionType.DIMENSION
                            }
                        },
                        Filter = costExplorerFilter,
                        NextPageToken = nextToken
                    };

                    var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                       () => costExplorerClient.GetCostAndUsageWithResources(request)
                       );

                    // A page with no ResultsByTime ends paging for this set, while rows already
                    // added from earlier pages stay in place.
                    if (response?.ResultsByTime == null)
                    {
                        Logger.LogDebug("No data returned by AWS Cost Explorer.");
                        break;
                    }

                    // Only AWS Backup ARNs need the map. After the first successful build the map
                    // returns at once, but if the vaults hold no recovery points it stays empty
                    // and is queried again on every page.
                    if (param.ServiceName == AwsConstants.awsBackupName)
                    {
                        BuildRecoveryPointMap();
                    }
                    foreach (var resultByTime in response.ResultsByTime)
                    {
                        // TimePeriod.Start is a yyyy-MM-dd day, so this parses as midnight with an
                        // unspecified DateTimeKind.
                        var date = DateTime.Parse(resultByTime?.TimePeriod?.Start, null, DateTimeStyles.RoundtripKind);
                        foreach (var group in resultByTime.Groups)
                        {
                            // Grouping uses a single dimension, so the first key is the resource
                            // ARN; a group with no keys gives an empty string, which CostFactory
                            // later drops.
                            string resourceArn = group.Keys.ElementAtOrDefault(0) ?? string.Empty;
                            string cost = group?.Metrics[AwsConstants.metricUnblendedCost].Amount;

                            // Groups whose ARN names another account are skipped, because this
                            // filter does not restrict LINKED_ACCOUNT.
                            string resourceAccount = AWSUtils.GetAccountIdFromArn(resourceArn);
                            if (resourceAccount == _accountNumber)
                            {
                                // The resolver depends on the set: the recovery point map for AWS
                                // Backup, the snapshot id lookup for EC2 and the db name for RDS.
                                var resourceData = param.ResourceResolver(resourceArn);
                                CostFactory(resourceData, param.CostType, date, cost);
                            }
                        }
                    }

                    nextToken = response.NextPageToken;

                } while (!string.IsNullOrEmpty(nextToken));
            }
            catch (AmazonCostExplorerException ce)
            {
                Logger.LogDomWarn("AWS Cost Explorer API with error. Review the log for more info.");
                Logger.LogDebug($"AWS Cost Explorer API error: {ce.Message}");
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn("Unexpected error while collecting cost data. Review the log for more info.");
                Logger.LogDebug($"Unexpected error while collecting cost data: {ex.Message}");
            }
        }

        /// <summary>
        /// The method parses the amount with invariant culture, so "0.0123" becomes 0.0123. It
        /// drops unparsable amounts, zero amounts and resources without a RecoveryPointARN. The row
        /// stores the original amount string, not the parsed decimal.
        /// </summary>
        private void CostFactory(AWSRecPointResource resourceData, string cost_type, DateTime cost_date, string cost_amount)
        {
            string cost_date_str = cost_date.ToString("yyyy-MM-dd");

            if (decimal.TryParse(cost_amount, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal costAmount))
            {
                if (!string.IsNullOrEmpty(resourceData.RecoveryPointARN) && costAmount != 0)
                {
                    string key = string.Format(dictionaryKey, _accountNumber, _aregion.DisplayName, resourceData.RecoveryPointARN,
                        cost_type, cost_date_str);

                    // The dictionary is static and shared by all collectors; the first row for a
                    // key is kept, and a later duplicate, such as from a rerun over the same days,
                    // is ignored.
                    if (!BackupDataCollector._costByResource.ContainsKey(key))
                    {
                        // CostPeriod packs year and month as Year*100+Month, so month 7 of year Y
                        // becomes Y*100+7, an integer that sorts by time. Description is null when
                        // the resolver did not set ResouceType.
                        ResourceCostDetails resourceCostData = new ResourceCostDetails
                        {
                            Account = _accountNumber,
                            Region = _aregion.DisplayName,
                            ResourceId = resourceData.ResourceARN,
                            ResourceName = resourceData.ResourceName,
                            Description = resourceData.ResouceType,
                            CostType = cost_type,
                            CostProprietaryIdentifier = resourceData.RecoveryPointARN,
                            CostPeriod = cost_date.Year * 100 + cost_date.Month,
                            CostDate = cost_date_str,
                            CostAmount = cost_amount
                        };
                        BackupDataCollector._costByResource.Add(key, resourceCostData);
                    }
                }
            }
        }

        /// <summary>
        /// The method looks first in the recovery point map, then at a logical name from the ARN
        /// that matches a known client, and otherwise uses the ARN for all three fields. Neither
        /// fallback sets ResouceType.
        /// </summary>
        private AWSRecPointResource GetOriginalResourceFromRecoveryPoint(string recPoint)
        {
            var result = new AWSRecPointResource
            {
                RecoveryPointARN = recPoint,
                ResourceARN = recPoint,
                ResourceName = recPoint
            };

            // A hit returns the resource built by BuildRecoveryPointMap, including its lower-cased
            // name and resource type.
            if (!string.IsNullOrEmpty(recPoint) && _recoveryPointToResourceArn.TryGetValue(recPoint, out var resourceData))
            {
                return resourceData;
            }

            string resourceName = AWSUtils.TryExtractLogicalName(recPoint);
            if (!string.IsNullOrEmpty(resourceName) && _clientsList.ContainsKey(resourceName))
            {
               return new AWSRecPointResource
               {
                   RecoveryPointARN = recPoint,
                   ResourceName = resourceName,
                   ResourceARN = recPoint,
               };
            }

            return result;
        }

        /// <summary>
        /// The method fills the map from every vault's recovery points, keyed by recovery point
        /// ARN, and stops early once the map is non-empty. An exception ends the build but keeps
        /// the entries added so far, and a later call then skips the build because the map is no
        /// longer empty.
        /// </summary>
        public void BuildRecoveryPointMap()
        {
            Logger.LogDebug("In BuildRecoveryPointMap");

            if (_recoveryPointToResourceArn.Count > 0)
            {
                // Already built — no need to query again
                return;
            }

            try
            {
                var backupClient = _awsCredentials != null
                    ? new AmazonBackupClient(_awsCredentials, _aregion)
                    : new AmazonBackupClient(_aregion);

                string backupVaultsNextToken = null;
                // This set records every vault page token seen so far, so a service that repeats a
                // token cannot keep the loop running forever.
                var seenBackupVaultTokens = new HashSet<string>(StringComparer.Ordinal);
                do
                {
                    // 1) Get all Backup Vaults (paginated)
                    var listVaultsRequest = new ListBackupVaultsRequest
                    {
                        NextToken = backupVaultsNextToken
                    };

                    // In playback, a page past the end of the recording reads as an empty
                    // response, which ends the vault loop.
                    var listVaultsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                        () => backupClient.ListBackupVaults(listVaultsRequest), swallowNoMoreRecords: true, defaultValueFactory: () => new ListBackupVaultsResponse()
                        );

                    // An empty or missing vault list ends the outer loop even if a token was
                    // returned.
                    if (listVaultsResponse == null || listVaultsResponse.BackupVaultList == null || listVaultsResponse.BackupVaultList.Count == 0)
                        break;

                    foreach (var vault in listVaultsResponse.BackupVaultList)
                    {
                        string backupVaultName = vault?.BackupVaultName;
                        // Vaults without a name are skipped, because the recovery point request
                        // needs that name.
                        if (string.IsNullOrEmpty(backupVaultName))
                            continue;

                        // 2) For each vault, get recovery points (paginated within the vault)
                        string rpNextToken = null;
                        // This set is created anew for each vault, because tokens only repeat
                        // within one vault's listing.
                        var seenRpTokens = new HashSet<string>(StringComparer.Ordinal);
                        do
                        {
                             
                            var rpRequest = new ListRecoveryPointsByBackupVaultRequest
                            {
                                BackupVaultName = backupVaultName,
                                NextToken = rpNextToken
                            };

                            var rpResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                                () => backupClient.ListRecoveryPointsByBackupVault(rpRequest), swallowNoMoreRecords: true, defaultValueFactory: () => new ListRecoveryPointsByBackupVaultResponse()
                                );

                            // An empty page ends the listing for this vault only, and the loop
                            // moves on to the next vault.
                            if (rpResponse == null || rpResponse.RecoveryPoints == null || rpResponse.RecoveryPoints.Count == 0)
                                break;

                            foreach (var rp in rpResponse?.RecoveryPoints)
                            {
                                string recoveryPointArn = rp?.RecoveryPointArn;
                                // The first entry seen for a recovery point ARN wins, so the same
                                // ARN in a later vault or page does not replace it.
                                if (!string.IsNullOrEmpty(recoveryPointArn) && !_recoveryPointToResourceArn.ContainsKey(recoveryPointArn))
                                {
                                    var logicalName = rp.ResourceName ?? string.Empty;
                                    // When the recovery point has no ResourceName, the instance id
                                    // from its resource ARN is looked up in the name map instead.
                                    if(string.IsNullOrEmpty(logicalName))
                                    {
                                        var instanceId = AWSUtils.TryExtractInstanceId(rp.ResourceArn);
                                        // An instance whose recorded name is empty falls back to
                                        // its id, and an id missing from the map leaves the name
                                        // empty.
                                        if(!string.IsNullOrEmpty(instanceId) && _instanceIdToName.ContainsKey(instanceId))
                                            logicalName = string.IsNullOrEmpty(_instanceIdToName[instanceId]) ? instanceId : _instanceIdToName[instanceId];
                                    }

                                    // Names are stored lower-cased, so "WebServer" becomes
                                    // "webserver".
                                    var resource = new AWSRecPointResource
                                    {
                                        ResourceName = logicalName.ToLowerInvariant() ?? string.Empty,
                                        ResouceType = rp.ResourceType,
                                        ResourceARN = rp.ResourceArn,
                                        RecoveryPointARN = recoveryPointArn
                                    };

                                    _recoveryPointToResourceArn[recoveryPointArn] = resource;
                                }
                            }
                            rpNextToken = rpResponse.NextToken;
                            // HashSet.Add returns false for a token already seen, which stops a
                            // page sequence that would otherwise repeat.
                            if (!string.IsNullOrEmpty(rpNextToken) && !seenRpTokens.Add(rpNextToken))
                            {
                                Logger.LogWarn("Detected repeating NextToken in ListRecoveryPointsByBackupVault; breaking loop.");
                                break;
                            }
                        }
                        while (!string.IsNullOrEmpty(rpNextToken));
                    }

                    backupVaultsNextToken = listVaultsResponse.NextToken;
                    if (!string.IsNullOrEmpty(backupVaultsNextToken) && !seenBackupVaultTokens.Add(backupVaultsNextToken))
                    {
                        Logger.LogWarn("Detected repeating NextToken in ListBackupVaults; breaking loop.");
                        break;
                    }

                } while (!string.IsNullOrEmpty(backupVaultsNextToken));

                Logger.LogDebug("End BuildRecoveryPointMap");
            }
            catch (Exception ex)
            {
                // The failure is logged as a warning with details at debug level, and the Cost
                // Explorer pass continues with whatever the map holds.
                Selrifen.ManagedAPI.Logger.LogDomWarn("Error building RecoveryPoint Map. Review the log for more info.");
                Selrifen.ManagedAPI.Logger.LogDebug($"Unexpected error while building RecoveryPoint Map: {ex.Message}");
            }
        }

        /// <summary>
        /// The method combines with AND the SERVICE filter, the REGION filter for this client's
        /// region, and optionally USAGE_TYPE (matching any listed value), LINKED_ACCOUNT equal to
        /// this account, and NOT this account. Collectors here pass supportsLinkedAccount as false
        /// and leave excludeSelfAccount false, so ownership is checked by ARN instead. Setting both
        /// flags asks for an account that is and is not this one, which matches nothing.
        /// </summary>
        public Expression BuildCostExplorerFilter(string serviceName, List<string> usageType, bool supportsLinkedAccount,bool excludeSelfAccount = false)
        {
            var filters = new List<Expression>
            {
                new Expression
                {
                    Dimensions = new DimensionValues
                    {
                        Key = Dimension.SERVICE,
                        Values = new List<string> { serviceName }
                    }
                },
                new Expression
                {
                    Dimensions = new DimensionValues
                    {
                        Key = Dimension.REGION,
                        Values = new List<string> { _aregion.SystemName }
                    }
                }
            };

            // A null list adds no usage type filter, while a list with several values matches any
            // one of them.
            if (usageType != null)
            {
                filters.Add(new Expression
                {
                    Dimensions = new DimensionValues
                    {
                        Key = Dimension.USAGE_TYPE,
                        Values = usageType
                    } 
                }
                );
            }

            if (supportsLinkedAccount)
            {
                filters.Add(new Expression
                {
                    Dimensions = new DimensionValues
                    {
                        Key = Dimension.LINKED_ACCOUNT,
                        Values = new List<string> { _accountNumber }
                    }
                });
            }

            if (excludeSelfAccount)
            {
                filters.Add(new Expression
                {
                    Not = new Expression
                    {
                        Dimensions = new DimensionValues
                        {
                            Key = Dimension.LINKED_ACCOUNT,
                            Values = new List<string> { _accountNumber }
                        }
                    }
                });
            }

            return new Expression
            {
                And = filters
            };
        }

        /// <summary>
        /// This class bundles one cost query: the SERVICE filter value, an optional usage type
        /// list, the cost type label stored on each row, and the resolver for grouped ARNs.
        /// </summary>
        public class CostCollectionParams
        {
            public string ServiceName { get; set; }
            public List<string> UsageType { get; set; }
            public string CostType { get; set; }

            public ResourceResolverDelegate ResourceResolver { get; set; }
        }

        /// <summary>
        /// This is what a resolver returns. CostFactory keys on RecoveryPointARN and records
        /// ResourceARN, ResourceName and ResouceType.
        /// </summary>
        public class AWSRecPointResource
        {
            public string RecoveryPointARN { get; set; }
            public string ResourceARN { get; set; }
            public string ResourceName { get; set; }
            public string ResouceType { get; set; }
        }

        /// <summary>
        /// The delegate receives the grouped RESOURCE_ID value, which may be an empty string.
        /// </summary>
        public delegate AWSRecPointResource ResourceResolverDelegate(string resourceId);

        /// <summary>
        /// The constructor assigns this list, and CollectAllCosts only reads it.
        /// </summary>
        private readonly List<CostCollectionParams> _allCostCollectors;


        /// <summary>
        /// The method takes the segment after the first '/', so
        /// arn:aws:ec2:us-east-1:123456789012:snapshot/snap-0abc gives snap-0abc, and "a/b/c" gives
        /// "b". A string without '/' is used whole as the id. A matching backup job supplies
        /// ClientName as the name. A null or empty ARN gives an empty name and a null or empty
        /// RecoveryPointARN, which CostFactory drops.
        /// </summary>
        public AWSRecPointResource ResolveEbsSnapshotResource(string snapshotArn)
        {
            // Example: arn:aws:ec2:<region>:<account>:snapshot/<snapshot-id>
            string snapshotId = string.Empty;

            if (!string.IsNullOrEmpty(snapshotArn))
            {
                var parts = snapshotArn.Split('/');
                if (parts.Length > 1)
                {
                    snapshotId = parts[1];
                }
                else
                {
                    snapshotId = snapshotArn;
                }
            }

            if (!string.IsNullOrEmpty(snapshotId) && _backupJobs.TryGetValue(snapshotId, out var backupJob))
            {
                return new AWSRecPointResource
                {
                    RecoveryPointARN = snapshotArn,
                    ResourceARN = snapshotArn,
                    ResourceName = backupJob.ClientName ?? snapshotArn,
                    ResouceType = AWSUtils.GetServiceTypeFromARN(snapshotArn)
                };
            }

            return new AWSRecPointResource
            {
                RecoveryPointARN = snapshotArn,
                ResourceARN = snapshotArn,
                ResourceName = snapshotId ?? snapshotArn,
                ResouceType = AWSUtils.GetServiceTypeFromARN(snapshotArn)
            };
        }

        /// <summary>
        /// The name comes from AWSUtils.ExtractRdsResourceName, and the ARN is used when that
        /// returns null; the ARN also serves as the recovery point and resource ARN.
        /// </summary>
        public AWSRecPointResource ResolveRdsResource(string rdsArn)
        {   
            // Extract db name from RDS arn (after "db:")
            string RdsName = AWSUtils.ExtractRdsResourceName(rdsArn);
            return new AWSRecPointResource
            {
                RecoveryPointARN = rdsArn,
                ResourceARN = rdsArn,
                ResourceName = RdsName ?? rdsArn,
                ResouceType = AWSUtils.GetServiceTypeFromARN(rdsArn)
            };
        }
    }
}
