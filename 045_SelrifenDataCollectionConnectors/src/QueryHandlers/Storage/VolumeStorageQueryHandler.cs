/*
 * Retrieves volumes through the paged base handler. It sends a fixed field selection plus filters
 * for non-object-store volumes with a non-null state, ordered by name. The base class adds
 * return_timeout and the paging parameters, then merges each page's Records through
 * CombinePagingResponses.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Common;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    public class VolumeStorageQueryHandler(ILogger<VolumeStorageQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<VolumeStorageQuery, VolumeStorageResponse>(logger, httpClientFactory)
    {
        public override string GetEndpoint()
        {
            return ApiConstants.EndPoint_VolumeStorage;
        }

        /// <summary>
        /// Requests the whole space object, then lists "!space.*" entries after it so the API
        /// leaves out those sub-fields.
        /// </summary>
        public override Dictionary<string, string> GetQueryStrings()
        {
            var fields = new List<string>
            {
                $"{QS_Fields.Uuid}",
                $"{QS_Fields.Name}",
                $"{QS_Fields.Svm}",
                $"{QS_Fields.Nas}",
                $"{QS_Fields.State}",
                $"{QS_Fields.Space}",
                $"{QS_Fields.Metric}",
                $"{QS_Fields.Type}",
                $"{QS_Fields.SnapshotPolicy}",
                $"{QS_Fields.FlexcacheEndpointType}",
                $"{QS_Fields.Snapmirror}",
                $"{QS_Fields.IsSvmRoot}",
                $"{QS_Fields.Movement}",
                $"{QS_Fields.Quota}",
                $"{QS_Fields.Clone}",
                $"{QS_Fields.Snaplock}",
                $"{QS_Fields.Style}",
                $"{QS_Fields.Encryption}",
                $"{QS_Fields.Application}",
                $"{QS_Fields.Aggregates}",
                $"{QS_Fields.Guarantee}",
                $"{QS_Fields.ConsistencyGroup}",
                $"{QS_Fields.CreateTime}",
                $"{QS_Fields.AntiRansomwareState}",
                $"{QS_Fields.SnapshotDirectoryAccessEnabled}",
                $"{QS_Fields.ActivityTrackingState}",
                $"{QS_Fields.ActivityTrackingSupported}",
                $"{QS_Fields.AnalyticsState}",
                $"{QS_Fields.AnalyticsSupported}",
                $"{QS_Fields.RebalancingMaxConstituentImbalancePercent}",
                $"{QS_Fields.RebalancingState}",
                $"{QS_Fields.RebalancingMaxThreshold}",
                $"{QS_Fields.RebalancingStopTime}",
                $"{QS_Fields.RebalancingStartTime}",
                $"{QS_Fields.NotSpaceFootprint}",
                $"{QS_Fields.NotSpaceMetadata}",
                $"{QS_Fields.NotSpacePercentUsed}",
                $"{QS_Fields.NotSpaceAvailablePercent}",
                $"{QS_Fields.NotSpaceLocalTierFootprint}",
                $"{QS_Fields.NotSpaceTotalFootprint}",
                $"{QS_Fields.NotSpaceVolumeGuaranteeFootprint}",
                $"{QS_Fields.SnapshotLockingEnabled}",
                $"{QS_Fields.Efficiency}",
                $"{QS_Fields.Files}"
            };

            // Produces one value such as "uuid,name,svm,...,efficiency,files", sent as the fields
            // parameter.
            string fieldString = string.Join(",", fields);

            // The base class later adds return_timeout to this dictionary, so none of these keys
            // may be return_timeout.
            return new Dictionary<string, string>
            {
                { ApiConstants.QS_Fields, fieldString },
                { ApiConstants.QS_IsObjectStore, ApiConstants.QS_IsObjectStore_False },
                { ApiConstants.QS_State,  ApiConstants.QS_State_NotNull },
                { ApiConstants.QS_OrderBy,  ApiConstants.QS_OrderBy_Name }
            };
        }

        /// <summary>
        /// Enables HandlePagingAsync, which relies on the override below.
        /// </summary>
        public override bool AllowPaging()
        {
            return true;
        }

        /// <summary>
        /// Cases: if accumulated Records is null and the new page has Records, the new page is
        /// returned. If both have Records, the new Records are appended into the accumulated list
        /// in place. In every other case the accumulated response is returned unchanged.
        /// </summary>
        public override VolumeStorageResponse CombinePagingResponses(VolumeStorageResponse accumulatedResponse, VolumeStorageResponse newResponse)
        {
            if (accumulatedResponse?.Records == null)
            {
                if (newResponse?.Records != null)
                {
                    return newResponse;
                }
            }

            if (accumulatedResponse?.Records != null)
            {
                if (newResponse?.Records != null)
                {
                    accumulatedResponse.Records.AddRange(newResponse.Records);
                }
            }

            return accumulatedResponse;
        }
    }
}
