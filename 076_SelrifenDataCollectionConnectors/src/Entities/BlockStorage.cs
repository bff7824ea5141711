/*
 * Block storage totals used by aggregate space, aggregate records and cluster storage. Its long
 * fields read 0 when absent, so a missing value looks the same as zero, and a JSON null for them
 * fails under default serializer settings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class BlockStorage
{
    [JsonProperty("used")]
    public long Used { get; set; }
    [JsonProperty("size")]
    public long Size { get; set; }
    [JsonProperty("available")]
    public long Available { get; set; }
    [JsonProperty("physical_used")]
    public long PhysicalUsed { get; set; }
    [JsonProperty("inactive_data")]
    public long InactiveData { get; set; }
    [JsonProperty("medias")]
    public List<Media> Medias { get; set; }
    [JsonProperty("primary")]
    public Primary Primary { get; set; }
    [JsonProperty("hybrid_cache")]
    public HybridCache HybridCache { get; set; }
    [JsonProperty("mirror")]
    public Mirror Mirror { get; set; }
}
