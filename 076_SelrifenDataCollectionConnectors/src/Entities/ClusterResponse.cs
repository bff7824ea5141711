/*
 * Describes a whole cluster as one JSON object rather than a paged list: identity, version, DNS
 * setup, management interfaces, performance data, timezone, certificate and peering policy. The
 * small types declared after ClusterResponse give those nested objects their shape.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class ClusterResponse
{
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("uuid")]
    public string Uuid { get; set; }
    [JsonProperty("location")]
    public string Location { get; set; }
    [JsonProperty("version")]
    public Version Version { get; set; }
    /// <summary>
    /// These lists stay null, not empty, when their key is absent.
    /// </summary>
    [JsonProperty("dns_domains")]
    public List<string> DnsDomains { get; set; }
    [JsonProperty("name_servers")]
    public List<string> NameServers { get; set; }
    [JsonProperty("management_interfaces")]
    public List<ManagementInterface> ManagementInterfaces { get; set; }
    [JsonProperty("metric")]
    public Metric Metric { get; set; }
    [JsonProperty("statistics")]
    public Statistics Statistics { get; set; }
    [JsonProperty("timezone")]
    public Timezone Timezone { get; set; }
    [JsonProperty("certificate")]
    public Certificate Certificate { get; set; }
    /// <summary>
    /// Non-nullable bools read false when the key is missing, so false cannot be told apart from
    /// absent; a JSON null here fails under default settings.
    /// </summary>
    [JsonProperty("san_optimized")]
    public bool SanOptimized { get; set; }
    [JsonProperty("peering_policy")]
    public PeeringPolicy PeeringPolicy { get; set; }
    [JsonProperty("auto_enable_analytics")]
    public bool AutoEnableAnalytics { get; set; }
    [JsonProperty("auto_enable_activity_tracking")]
    public bool AutoEnableActivityTracking { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}

public class Certificate
{
    [JsonProperty("uuid")]
    public string Uuid { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}

/// <summary>
/// Wraps a single address string; ManagementInterface.Ip is null if the ip object is missing.
/// </summary>
public class Ip
{
    [JsonProperty("address")]
    public string Address { get; set; }
}

public class ManagementInterface
{
    [JsonProperty("uuid")]
    public string Uuid { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("ip")]
    public Ip Ip { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}

public class PeeringPolicy
{
    /// <summary>
    /// Reads 0 when the key is absent.
    /// </summary>
    [JsonProperty("minimum_passphrase_length")]
    public int MinimumPassphraseLength { get; set; }
    [JsonProperty("authentication_required")]
    public bool AuthenticationRequired { get; set; }
    [JsonProperty("encryption_required")]
    public bool EncryptionRequired { get; set; }
}

public class Timezone
{
    [JsonProperty("name")]
    public string Name { get; set; }
}

/// <summary>
/// Carries the full version text and its numeric parts separately; the parts are not derived from
/// Full here, and absent parts read as 0.
/// </summary>
public class Version
{
    [JsonProperty("full")]
    public string Full { get; set; }
    [JsonProperty("generation")]
    public int Generation { get; set; }
    [JsonProperty("major")]
    public int Major { get; set; }
    [JsonProperty("minor")]
    public int Minor { get; set; }
}
