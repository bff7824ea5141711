namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// The cluster's internal API (under /api/internal): the calls the plugin makes.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "12.0.3.0 (NJsonSchema v9.12.5.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial interface IRubrikInternalApiClient
    {
        /// <summary>Get the list of Managed Volumes.</summary>
        ManagedVolumeSummaryListResponse ManagedVolumeGet(string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, string name, Sort_by26? sort_by, Sort_order14? sort_order);

        /// <summary>Get the snapshots of a Managed Volume.</summary>
        ManagedVolumeSnapshotSummaryListResponse ManagedVolumeSnapshotByIdGet2(string id);

        /// <summary>Get the snappable id of a Microsoft SQL database.</summary>
        MssqlSnappableId MssqlDbSnappableIdByIdGet(string id);

        /// <summary>Get the storage statistics of a snapshot.</summary>
        SnapshotStorageStats SnapshotStorageStatsByIdGet(string id, string snappable_id);

        /// <summary>Get the storage used by all SLA Domains.</summary>
        OfflineStatSummary StatsSlaDomainStorageGet();

        /// <summary>Get the storage used by an SLA Domain.</summary>
        OfflineStatSummary StatsSlaDomainStorageByIdGet(string id);

        /// <summary>Get the cluster's storage: total, used and available.</summary>
        SystemStorageStats StatsSystemStorageGet();

        /// <summary>Get the cluster's available storage.</summary>
        OfflineStatSummary StatsAvailableStorageGet();

        /// <summary>Get the host shares (NAS).</summary>
        HostShareDetailListResponse HostShareGet(string share_type, string hostname, string primary_cluster_id);
    }
}
