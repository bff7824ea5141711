using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;
/// <summary>
/// Same endpoint as the cluster statistics, but "devid=all" asks for each node's values instead of
/// a single cluster total.
/// </summary>
public class GetNodesStatisticsQueryHandler : GetQueryHandlerBase<GetNodesStatisticsQuery, StatisticsResponse>
{
    public GetNodesStatisticsQueryHandler(ILogger<GetNodesStatisticsQueryHandler> logger, IClientFactory httpClientFactory)
        : base(logger, httpClientFactory) { }

    public override string GetEndpoint()
    {
        return "platform/{0}/statistics/current";
    }

    /// <summary>
    ///'cluster.ifs.bytes.total.gb', 'cluster.ifs.bytes.free.gb', 'cluster.ifs.bytes.used.gb' (Logical) (Better)
    ///used for Selrifen totalCapacityBalance-able capacity
    /// 'node.ifs.bytes.avail' (Physical)
    /// 'node.ifs.bytes.free' (Physical)
    /// 'node.ifs.bytes.used' (Physical)
    /// node.ifs.bytes.total (Physical) (Best)
    ///
    /// used for Selrifen usedCapacity
    /// For Used Capacity, use the following property:
    /// Physical: 'node.ifs.bytes.used' ??
    ///
    /// 'cluster.data.reduce.physical', 'cluster.data.reduce.logical', 'cluster.data.reduce.ratio.efficiency', 'cluster.data.reduce.available'
    ///
    /// node.ifs.ssd.bytes.total           cluster.ifs.ssd.bytes.free
    /// cluster.ifs.ssd.bytes.total        cluster.ifs.ssd.bytes.used          node.ifs.ssd.bytes.free
    /// node.ifs.ssd.bytes.used
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings()
    {
        // These are per-node totals, free and used bytes for all storage and for SSD, plus health
        // and CPU count. The cluster.* keys in the summary are not requested.
        var keys = new List<string>
        {
            "node.health",
            "node.ifs.bytes.total", "node.ifs.bytes.free", "node.ifs.bytes.used",
            "node.ifs.ssd.bytes.total", "node.ifs.ssd.bytes.free", "node.ifs.ssd.bytes.used",
            "node.cpu.count"
        };
        var keyStr = string.Join(",", keys);
        return new Dictionary<string, string>
        {
            { "keys", keyStr }, { "devid", "all" }
        };
    }
}
