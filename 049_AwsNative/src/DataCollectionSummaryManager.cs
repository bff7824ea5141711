/*
 * Builds data collection summaries for one collection type, one per region name, and records a
 * success or failure entry for each resource collected in that region. When summary creation is
 * turned off, every method does nothing and the ones that return a summary give null. AddSummary
 * must run for a region before its resource status calls or GetSummaryByRegion. Regions, or role
 * credentials, that lack access get a failed summary with HasAccess set to false, and later status
 * calls on that summary are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using static AwsNative.AwsUtility;
using static AwsNative.AwsConstants;
using Amazon;

using DataCollectionSummary = Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary;
using AccessType = Selrifen.ManagedAPI.Extensions.RequestExtension.AccessType;

namespace AwsNative
{
    public class DataCollectionSummaryManager
    {
        public readonly IList<DataCollectionSummary> Summaries;
        private readonly string _collectionType;
        private readonly bool _createDataCollectionSummary;

        public DataCollectionSummaryManager(string collectionType, bool createDataCollectionSummary)
        {
            _collectionType = collectionType;
            _createDataCollectionSummary = createDataCollectionSummary;
            Summaries = new List<DataCollectionSummary>();
        }

        public DataCollectionSummary AddSummary(string accountId, string accountAlias, ACCESS_TYPE accessType, string accessCredentials,
                                                       RegionEndpoint aregion, string collectionStatus, string failureMessage = null)
        {
            if (!_createDataCollectionSummary)
                return null;

            var region = aregion?.SystemName ?? "";
            
            // A summary is matched on region name alone, so a later call for the same region
            // returns the existing summary without updating its account, status or failure
            // message. A null endpoint maps to "", so all region-less summaries share one entry.
            DataCollectionSummary summary = Summaries.FirstOrDefault(s => s.GetSummary().Region == region);
            if (summary == null)
            {
                summary = new DataCollectionSummary(productName, _collectionType);
                summary.SetSummary(accountId, accountAlias, GetAccessType(accessType), accessCredentials, region,
                                   collectionStatus, failureMessage);
                Summaries.Add(summary);
            }

            return summary;
        }

        private string GetAccessType(ACCESS_TYPE accessType)
        {
            // Any value other than UserAccess, RoleAccess included, is reported as IAMRole.
            return accessType == ACCESS_TYPE.UserAccess ? AccessType.Profile.ToString() : AccessType.IAMRole.ToString();
        }

        private void AddResource(DataCollectionSummary summary, string resourceType, string collectionStatus, string failureMessage = null)
        {
            if (!_createDataCollectionSummary)
                return;

            summary.AddResource(resourceType, collectionStatus, failureMessage);
        }

        internal void AddSuccessResourceStatus(DataCollectionSummary summary, string resourceType)
        {
            if (!_createDataCollectionSummary) return;
            // Summaries marked as having no access already hold their single no-access entry and
            // get no further resources.
            if (!summary.HasAccess) return;

            AddResource(summary, resourceType, successStatus);
        }

        internal void AddFailureResourceStatus(DataCollectionSummary summary, string resourceType, string failureMessage = null)
        {
            if (!_createDataCollectionSummary) return;
            if (!summary.HasAccess) return;

            // One failed resource marks the whole region summary as failed, and no method here
            // sets it back to success.
            summary.GetSummary().CollectionStatus = failureStatus;
            AddResource(summary, resourceType, failureStatus, failureMessage);
        }

        internal void AddSummaryForRegionsWithNoAccess(string accountId, string accountAlias, ACCESS_TYPE accessType,
                                                       string accessCredentials, List<RegionAccess> regionAccesses)
        {
            if (!_createDataCollectionSummary) return;

            // The same region can appear several times in the list. It gets a no-access summary
            // only if none of its entries has access; for example, two entries for one region, one
            // with access, produce no summary.
            var regionGroups = regionAccesses.GroupBy(ra => ra.Endpoint.SystemName);
            foreach (var regionGroup in regionGroups.Where(g => !g.Any(r => r.HasAccess)))
            {
                var ep = regionGroup.First().Endpoint;
                var summary = AddSummary(accountId, accountAlias, accessType, accessCredentials, ep,
                                         failureStatus, noAccess);
                summary.HasAccess = false;

                AddResource(summary, regionType, failureStatus, noAccess);
            }
        }

        internal void AddSummaryForArnWithNoAccess(string accessCredentials)
        {
            if (!_createDataCollectionSummary) return;

            var summary = AddSummary(string.Empty, string.Empty, ACCESS_TYPE.RoleAccess, accessCredentials, null,
                                     failureStatus, noAccess);
            summary.HasAccess = false;

            AddResource(summary, accountType, failureStatus, noAccess);
        }

        internal DataCollectionSummary GetSummaryByRegion(RegionEndpoint aregion)
        {
            if (!_createDataCollectionSummary) return null;
            // First throws if no summary exists for the region, so AddSummary must have created
            // one earlier.
            return Summaries.First(s => s.GetSummary().Region == aregion.SystemName);
        }
    }
}
