/*
 * Reads current cluster-wide statistics through GetQueryHandlerBase. The wanted counters are named
 * in a single keys query parameter built by GetQueryStrings.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;
public class GetClusterStatisticsQueryHandler : GetQueryHandlerBase<GetClusterStatisticsQuery, StatisticsResponse>
{
    public GetClusterStatisticsQueryHandler(ILogger<GetClusterStatisticsQueryHandler> logger, IClientFactory httpClientFactory)
        : base(logger, httpClientFactory) { }

    public override string GetEndpoint()
    {
        // This is the same statistics endpoint the node query uses; here only keys is sent, with
        // no devid parameter.
        return "platform/{0}/statistics/current";
    }

    /// <summary>
    ///used for balance-able capacity
    /// 'ifs.bytes.avail' (Physical)
    /// 'ifs.bytes.free' (Physical)
    /// 'ifs.bytes.used' (Physical)
    /// ifs.bytes.total (Physical) (Best)
    ///
    /// For Used Capacity, use the following property:
    /// Physical: 'ifs.bytes.used' ??
    ///
    /// 'cluster.data.reduce.physical', 'cluster.data.reduce.logical', 'cluster.data.reduce.ratio.efficiency', 'cluster.data.reduce.available'
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings()
    {
        // There are eight cluster-level keys: four byte counters and four data-reduction figures.
        // Their order here is the order in which they appear in the parameter value.
        var keys = new List<string>
        {
            "ifs.bytes.avail",
            "ifs.bytes.free",
            "ifs.bytes.used",
            "ifs.bytes.total",
            "cluster.data.reduce.physical",
            "cluster.data.reduce.logical",
            "cluster.data.reduce.ratio.efficiency",
            "cluster.data.reduce.available"
        };
        // The API receives one comma-separated value, for example ifs.bytes.avail,ifs.bytes.free
        // and so on through the list.
        var keyStr = string.Join(",", keys);
        // The base handler adds this entry as a query parameter with encoding switched on, so the
        // commas are encoded in the URL.
        return new Dictionary<string, string>
        {
            { "keys", keyStr }
        };
    }
}
