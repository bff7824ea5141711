/*
 * Data-transfer shapes that the web API returns and accepts for DUS/RDC nodes and DCFU upgrade
 * packages. The services in this module fill them field by field from the application server's
 * types.
 */
namespace Selrifen.WebApi.Modules.DUS;

// ── DUS ─────────────────────────────────────────────────────────────────────

/// <summary>
/// DUS / RDC node DTO.
/// </summary>
public class DUSDto
{
    public string? DUSName { get; set; }
    public string? DusStatus { get; set; }
    public int Id { get; set; }
    public string? InstallationId { get; set; }
    /// <summary>
    /// The three flags are nullable so a request body may omit them, and when DUSRDCService sends a
    /// DTO back to the server a missing flag becomes false.
    /// </summary>
    public bool? IsEnabled { get; set; }
    public bool? IsMaster { get; set; }
    public bool? IsRdcHostnode { get; set; }
    public string? Name { get; set; }
    public string? RdcFileStoragePath { get; set; }
    public string? RdcPublicKey { get; set; }
    public string? RdcRefreshToken { get; set; }
    /// <summary>
    /// The mapping methods pass this through unchanged in both directions, so it appears in API
    /// responses exactly as the server returns it.
    /// </summary>
    public string? RdcSecret { get; set; }
    public string? Status { get; set; }
    public string? Version { get; set; }
}

// ── DCFU ─────────────────────────────────────────────────────────────────────

/// <summary>DCFU upgrade package descriptor.</summary>
public class DcfuPackageDto
{
    public bool Available { get; set; }
    public string? Description { get; set; }
    public string? EnumBuild { get; set; }
    public string? FilePath { get; set; }
    public int PackageId { get; set; }
    public int? ProductId { get; set; }
    public string? Type { get; set; }
}

/// <summary>DCFU exchange package — tracks upgrade status per DUS node.</summary>
public class DcfuExchangePackageDto
{
    public string? LastMessage { get; set; }
    public string? PackageType { get; set; }
    public string? PackageVersion { get; set; }
    public string? RdcFriendlyName { get; set; }
    public string? RdcName { get; set; }
    public string? Status { get; set; }
    /// <summary>
    /// This is not nullable: it is copied straight from the server's record and serialises as a
    /// full date-time.
    /// </summary>
    public DateTime UpdateDate { get; set; }
}
