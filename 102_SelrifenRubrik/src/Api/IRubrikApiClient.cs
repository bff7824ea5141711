using SlaDomainDefinition = Selrifen.Rubrik.Api.Internal.SlaDomainDefinition;
using SearchResponseListResponse = Selrifen.Rubrik.Api.Internal.SearchResponseListResponse;
namespace Selrifen.Rubrik.Api
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "12.0.3.0 (NJsonSchema v9.12.5.0 (Newtonsoft.Json v11.0.0.0))")]
    public interface IRubrikApiClient
    {
        /// <summary>
        /// Get information for specific cluster.
        /// </summary>
        System.Threading.Tasks.Task<ClusterInfo> ClusterByIdGetAsync(string id);
        /// <summary>
        /// Get information for specific cluster.
        /// </summary>
        ClusterInfo ClusterByIdGet(string id);

        /// <summary>
        /// Get information for specific cluster.
        /// </summary>
        System.Threading.Tasks.Task<ClusterInfo> ClusterByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update a specific cluster.
        /// </summary>
        System.Threading.Tasks.Task<ClusterInfo> ClusterByIdPatchAsync(string id, ClusterUpdate cluster_update);
        /// <summary>
        /// Update a specific cluster.
        /// </summary>
        ClusterInfo ClusterByIdPatch(string id, ClusterUpdate cluster_update);

        /// <summary>
        /// Update a specific cluster.
        /// </summary>
        System.Threading.Tasks.Task<ClusterInfo> ClusterByIdPatchAsync(string id, ClusterUpdate cluster_update, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get the version of Rubrik Cloud Data Management (CDM) software on the cluster.
        /// </summary>
        System.Threading.Tasks.Task<ClusterVersion> ClusterVersionByIdGetAsync(string id);
        /// <summary>
        /// Get the version of Rubrik Cloud Data Management (CDM) software on the cluster.
        /// </summary>
        ClusterVersion ClusterVersionByIdGet(string id);

        /// <summary>
        /// Get the version of Rubrik Cloud Data Management (CDM) software on the cluster.
        /// </summary>
        System.Threading.Tasks.Task<ClusterVersion> ClusterVersionByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get the asked API versions and the latest API version for the cluster.
        ///                       Cluster must be running CDM version 5.0.1-p1-13022 or later.
        /// </summary>
        System.Threading.Tasks.Task<ClusterApiVersion> ClusterApiVersionByIdGetAsync(string id);
        /// <summary>
        /// Get the asked API versions and the latest API version for the cluster.
        ///                       Cluster must be running CDM version 5.0.1-p1-13022 or later.
        /// </summary>
        ClusterApiVersion ClusterApiVersionByIdGet(string id);

        /// <summary>
        /// Get the asked API versions and the latest API version for the cluster.
        ///                       Cluster must be running CDM version 5.0.1-p1-13022 or later.
        /// </summary>
        System.Threading.Tasks.Task<ClusterApiVersion> ClusterApiVersionByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of filesets.  
        ///                        Includes latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetSummaryListResponse> FilesetGetAsync(string primary_cluster_id, string host_id, string share_id, bool? is_relic, string effective_sla_domain_id, string template_id, int? limit, int? offset, string name, string host_name, Sort_by7? sort_by, Sort_order? sort_order);
        /// <summary>
        /// Get a list of filesets.  
        ///                        Includes latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        FilesetSummaryListResponse FilesetGet(string primary_cluster_id, string host_id, string share_id, bool? is_relic, string effective_sla_domain_id, string template_id, int? limit, int? offset, string name, string host_name, Sort_by7? sort_by, Sort_order? sort_order);

        /// <summary>
        /// Get a list of filesets.  
        ///                        Includes latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetSummaryListResponse> FilesetGetAsync(string primary_cluster_id, string host_id, string share_id, bool? is_relic, string effective_sla_domain_id, string template_id, int? limit, int? offset, string name, string host_name, Sort_by7? sort_by, Sort_order? sort_order, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Create a new fileset.
        /// </summary>
        System.Threading.Tasks.Task<FilesetDetail> FilesetPostAsync(FilesetCreate definition);
        /// <summary>
        /// Create a new fileset.
        /// </summary>
        FilesetDetail FilesetPost(FilesetCreate definition);

        /// <summary>
        /// Create a new fileset.
        /// </summary>
        System.Threading.Tasks.Task<FilesetDetail> FilesetPostAsync(FilesetCreate definition, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information for specific fileset.           
        ///                        Latest backup time, local storage usage, provisioned storage, etc.           
        ///                       If include_exocompute_data is true, includes exocompute configurations.
        /// </summary>
        System.Threading.Tasks.Task<FilesetDetail> FilesetByIdGetAsync(string id);
        /// <summary>
        /// Get information for specific fileset.           
        ///                        Latest backup time, local storage usage, provisioned storage, etc.           
        ///                       If include_exocompute_data is true, includes exocompute configurations.
        /// </summary>
        FilesetDetail FilesetByIdGet(string id);

        /// <summary>
        /// Get information for specific fileset.           
        ///                        Latest backup time, local storage usage, provisioned storage, etc.           
        ///                       If include_exocompute_data is true, includes exocompute configurations.
        /// </summary>
        System.Threading.Tasks.Task<FilesetDetail> FilesetByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task<FilesetDetail> FilesetByIdPatchAsync(string id, FilesetUpdate fileset_update_properties);
        /// <summary>
        /// Update a specific fileset.
        /// </summary>
        FilesetDetail FilesetByIdPatch(string id, FilesetUpdate fileset_update_properties);

        /// <summary>
        /// Update a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task<FilesetDetail> FilesetByIdPatchAsync(string id, FilesetUpdate fileset_update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete a specific fileset.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task FilesetByIdDeleteAsync(string id, bool? preserve_snapshots);
        /// <summary>
        /// Delete a specific fileset.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        void FilesetByIdDelete(string id, bool? preserve_snapshots);

        /// <summary>
        /// Delete a specific fileset.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task FilesetByIdDeleteAsync(string id, bool? preserve_snapshots, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get missed snapshot information for a fileset between a start date and an end date.
        /// </summary>
        System.Threading.Tasks.Task<MissedSnapshotListResponse> FilesetMissedSnapshotByIdGetAsync(string id);
        /// <summary>
        /// Get missed snapshot information for a fileset between a start date and an end date.
        /// </summary>
        MissedSnapshotListResponse FilesetMissedSnapshotByIdGet(string id);

        /// <summary>
        /// Get missed snapshot information for a fileset between a start date and an end date.
        /// </summary>
        System.Threading.Tasks.Task<MissedSnapshotListResponse> FilesetMissedSnapshotByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Search for a file by name in snapshots of a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task<SearchResponseListResponse> FilesetSearchByIdGetAsync(string id, string path);
        /// <summary>
        /// Search for a file by name in snapshots of a specific fileset.
        /// </summary>
        SearchResponseListResponse FilesetSearchByIdGet(string id, string path);

        /// <summary>
        /// Search for a file by name in snapshots of a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task<SearchResponseListResponse> FilesetSearchByIdGetAsync(string id, string path, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate an on-demand snapshot (backup) job to protect the data in a fileset.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotByIdPostAsync(string id, BaseOnDemandSnapshotConfig config);
        /// <summary>
        /// Initiate an on-demand snapshot (backup) job to protect the data in a fileset.
        /// </summary>
        AsyncRequestStatus FilesetSnapshotByIdPost(string id, BaseOnDemandSnapshotConfig config);

        /// <summary>
        /// Initiate an on-demand snapshot (backup) job to protect the data in a fileset.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotByIdPostAsync(string id, BaseOnDemandSnapshotConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete all snapshots of a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task FilesetSnapshotByIdDeleteAsync(string id);
        /// <summary>
        /// Delete all snapshots of a specific fileset.
        /// </summary>
        void FilesetSnapshotByIdDelete(string id);

        /// <summary>
        /// Delete all snapshots of a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task FilesetSnapshotByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information for specific fileset snapshot.            
        ///                        Information includes host_id, fileset_id, date, expiration, indexed state, indexed snapshot, quarantine data, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetSnapshotDetail> FilesetSnapshotByIdGetAsync(string id, bool? verbose);
        /// <summary>
        /// Get information for specific fileset snapshot.            
        ///                        Information includes host_id, fileset_id, date, expiration, indexed state, indexed snapshot, quarantine data, etc.
        /// </summary>
        FilesetSnapshotDetail FilesetSnapshotByIdGet(string id, bool? verbose);

        /// <summary>
        /// Get information for specific fileset snapshot.            
        ///                        Information includes host_id, fileset_id, date, expiration, indexed state, indexed snapshot, quarantine data, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetSnapshotDetail> FilesetSnapshotByIdGetAsync(string id, bool? verbose, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete a specific fileset snapshot.  Syncronous deletions are limited to 5,000 stored objects per fileset snapshot. Please talk to your Rubrik Support representatives before using on fileset snapshots with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task FilesetSnapshotByIdDelete2Async(string id, Location2 location);
        /// <summary>
        /// Delete a specific fileset snapshot.  Syncronous deletions are limited to 5,000 stored objects per fileset snapshot. Please talk to your Rubrik Support representatives before using on fileset snapshots with more than 5,000 stored objects.
        /// </summary>
        void FilesetSnapshotByIdDelete2(string id, Location2 location);

        /// <summary>
        /// Delete a specific fileset snapshot.  Syncronous deletions are limited to 5,000 stored objects per fileset snapshot. Please talk to your Rubrik Support representatives before using on fileset snapshots with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task FilesetSnapshotByIdDelete2Async(string id, Location2 location, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Browse the file system of the fileset snapshot.
        /// </summary>
        System.Threading.Tasks.Task<BrowseResponseListResponse> FilesetSnapshotBrowseByIdGetAsync(string id, string path, int? offset, int? limit);
        /// <summary>
        /// Browse the file system of the fileset snapshot.
        /// </summary>
        BrowseResponseListResponse FilesetSnapshotBrowseByIdGet(string id, string path, int? offset, int? limit);

        /// <summary>
        /// Browse the file system of the fileset snapshot.
        /// </summary>
        System.Threading.Tasks.Task<BrowseResponseListResponse> FilesetSnapshotBrowseByIdGetAsync(string id, string path, int? offset, int? limit, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate a job to download files from a fileset snapshot.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotDownloadByIdPostAsync(string id);
        /// <summary>
        /// Initiate a job to download files from a fileset snapshot.
        /// </summary>
        AsyncRequestStatus FilesetSnapshotDownloadByIdPost(string id);

        /// <summary>
        /// Initiate a job to download files from a fileset snapshot.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotDownloadByIdPostAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate a job to download a file from a fileset snapshot.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotDownloadFileByIdPostAsync(string id, FilesetDownloadFileJobConfig config);
        /// <summary>
        /// Initiate a job to download a file from a fileset snapshot.
        /// </summary>
        AsyncRequestStatus FilesetSnapshotDownloadFileByIdPost(string id, FilesetDownloadFileJobConfig config);

        /// <summary>
        /// Initiate a job to download a file from a fileset snapshot.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotDownloadFileByIdPostAsync(string id, FilesetDownloadFileJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate export file to Network share.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotExportFileByIdPostAsync(string id, FilesetExportFileJobConfig config);
        /// <summary>
        /// Initiate export file to Network share.
        /// </summary>
        AsyncRequestStatus FilesetSnapshotExportFileByIdPost(string id, FilesetExportFileJobConfig config);

        /// <summary>
        /// Initiate export file to Network share.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotExportFileByIdPostAsync(string id, FilesetExportFileJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate a job to restore a file.  Default file name is the original file name.  Default restore path is the original directory.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotRestoreFileByIdPostAsync(string id, FilesetRestoreFileJobConfig config);
        /// <summary>
        /// Initiate a job to restore a file.  Default file name is the original file name.  Default restore path is the original directory.
        /// </summary>
        AsyncRequestStatus FilesetSnapshotRestoreFileByIdPost(string id, FilesetRestoreFileJobConfig config);

        /// <summary>
        /// Initiate a job to restore a file.  Default file name is the original file name.  Default restore path is the original directory.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetSnapshotRestoreFileByIdPostAsync(string id, FilesetRestoreFileJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Check the over all status of an asyncronous request.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetRequestByIdGetAsync(string id);
        /// <summary>
        /// Check the over all status of an asyncronous request.
        /// </summary>
        AsyncRequestStatus FilesetRequestByIdGet(string id);

        /// <summary>
        /// Check the over all status of an asyncronous request.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> FilesetRequestByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of fileset templates.           
        ///                        Includes latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetailListResponse> FilesetTemplateGetAsync(string primary_cluster_id, Operating_system_type? operating_system_type, Share_type? share_type, string name, Sort_by8? sort_by, Sort_order2? sort_order);
        /// <summary>
        /// Get a list of fileset templates.           
        ///                        Includes latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        FilesetTemplateDetailListResponse FilesetTemplateGet(string primary_cluster_id, Operating_system_type? operating_system_type, Share_type? share_type, string name, Sort_by8? sort_by, Sort_order2? sort_order);

        /// <summary>
        /// Get a list of fileset templates.           
        ///                        Includes latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetailListResponse> FilesetTemplateGetAsync(string primary_cluster_id, Operating_system_type? operating_system_type, Share_type? share_type, string name, Sort_by8? sort_by, Sort_order2? sort_order, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Create a new fileset template.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetail> FilesetTemplatePostAsync(FilesetTemplateCreate definition);
        /// <summary>
        /// Create a new fileset template.
        /// </summary>
        FilesetTemplateDetail FilesetTemplatePost(FilesetTemplateCreate definition);

        /// <summary>
        /// Create a new fileset template.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetail> FilesetTemplatePostAsync(FilesetTemplateCreate definition, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information for specific fileset template.           
        ///                        Latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetail> FilesetTemplateByIdGetAsync(string id);
        /// <summary>
        /// Get information for specific fileset template.           
        ///                        Latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        FilesetTemplateDetail FilesetTemplateByIdGet(string id);

        /// <summary>
        /// Get information for specific fileset template.           
        ///                        Latest backup time, local storage usage, provisioned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetail> FilesetTemplateByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update a specific fileset template.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetail> FilesetTemplateByIdPatchAsync(string id, FilesetTemplatePatch definition);
        /// <summary>
        /// Update a specific fileset template.
        /// </summary>
        FilesetTemplateDetail FilesetTemplateByIdPatch(string id, FilesetTemplatePatch definition);

        /// <summary>
        /// Update a specific fileset template.
        /// </summary>
        System.Threading.Tasks.Task<FilesetTemplateDetail> FilesetTemplateByIdPatchAsync(string id, FilesetTemplatePatch definition, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete a specific fileset template.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task FilesetTemplateByIdDeleteAsync(string id, bool? preserve_snapshots);
        /// <summary>
        /// Delete a specific fileset template.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        void FilesetTemplateByIdDelete(string id, bool? preserve_snapshots);

        /// <summary>
        /// Delete a specific fileset template.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task FilesetTemplateByIdDeleteAsync(string id, bool? preserve_snapshots, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of hosts.
        /// </summary>
        System.Threading.Tasks.Task<HostSummaryListResponse> HostGetAsync(Operating_system_type2? operating_system_type, string primary_cluster_id, string hostname, Sort_by9? sort_by, Sort_order3? sort_order);
       
        RbsHostSummary RbsHostGet(string name, string username, string password,
           long operation_timeout=600);

        System.Threading.Tasks.Task<RbsHostSummary> RbsHostGetAsync(string name, string username,
            string password, long operation_timeout, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Get a list of hosts.
        /// </summary>
        HostSummaryListResponse HostGet(Operating_system_type2? operating_system_type, string primary_cluster_id, string hostname, Sort_by9? sort_by, Sort_order3? sort_order);

        /// <summary>
        /// Get a list of hosts.
        /// </summary>
        System.Threading.Tasks.Task<HostSummaryListResponse> HostGetAsync(Operating_system_type2? operating_system_type, string primary_cluster_id, string hostname, Sort_by9? sort_by, Sort_order3? sort_order, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Register a new host.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostPostAsync(HostRegister host);
        /// <summary>
        /// Register a new host.
        /// </summary>
        HostDetail HostPost(HostRegister host);

        /// <summary>
        /// Register a new host.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostPostAsync(HostRegister host, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a specific host.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostByIdGetAsync(string id);
        /// <summary>
        /// Get a specific host.
        /// </summary>
        HostDetail HostByIdGet(string id);

        /// <summary>
        /// Get a specific host.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update a host.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostByIdPatchAsync(string id, HostUpdate host_update_properties);
        /// <summary>
        /// Update a host.
        /// </summary>
        HostDetail HostByIdPatch(string id, HostUpdate host_update_properties);

        /// <summary>
        /// Update a host.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostByIdPatchAsync(string id, HostUpdate host_update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete a specific host.
        /// </summary>
        System.Threading.Tasks.Task HostByIdDeleteAsync(string id);
        /// <summary>
        /// Delete a specific host.
        /// </summary>
        void HostByIdDelete(string id);

        /// <summary>
        /// Delete a specific host.
        /// </summary>
        System.Threading.Tasks.Task HostByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Refreshes hostname, IP, cert and clock.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostRefreshByIdPostAsync(string id);
        /// <summary>
        /// Refreshes hostname, IP, cert and clock.
        /// </summary>
        HostDetail HostRefreshByIdPost(string id);

        /// <summary>
        /// Refreshes hostname, IP, cert and clock.
        /// </summary>
        System.Threading.Tasks.Task<HostDetail> HostRefreshByIdPostAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Search for a file by name in snapshots of a specific host.
        /// </summary>
        System.Threading.Tasks.Task<SearchResponseListResponse> HostSearchByIdGetAsync(string id, string path);
        /// <summary>
        /// Search for a file by name in snapshots of a specific host.
        /// </summary>
        SearchResponseListResponse HostSearchByIdGet(string id, string path);

        /// <summary>
        /// Search for a file by name in snapshots of a specific host.
        /// </summary>
        System.Threading.Tasks.Task<SearchResponseListResponse> HostSearchByIdGetAsync(string id, string path, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of LDAP services.
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummaryListResponse> LdapServiceGetAsync();
        /// <summary>
        /// Get a list of LDAP services.
        /// </summary>
        LdapServiceSummaryListResponse LdapServiceGet();

        /// <summary>
        /// Get a list of LDAP services.
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummaryListResponse> LdapServiceGetAsync(System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Create and configure a new LDAP service
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummary> LdapServicePostAsync(LdapServiceInfo ldap_service_info);
        /// <summary>
        /// Create and configure a new LDAP service
        /// </summary>
        LdapServiceSummary LdapServicePost(LdapServiceInfo ldap_service_info);

        /// <summary>
        /// Create and configure a new LDAP service
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummary> LdapServicePostAsync(LdapServiceInfo ldap_service_info, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get the LDAP service.
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummary> LdapServiceByIdGetAsync(string id);
        /// <summary>
        /// Get the LDAP service.
        /// </summary>
        LdapServiceSummary LdapServiceByIdGet(string id);

        /// <summary>
        /// Get the LDAP service.
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummary> LdapServiceByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update configuration for the LDAP service.
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummary> LdapServiceByIdPatchAsync(string id, LdapServiceInfoUpdate ldap_service_info);
        /// <summary>
        /// Update configuration for the LDAP service.
        /// </summary>
        LdapServiceSummary LdapServiceByIdPatch(string id, LdapServiceInfoUpdate ldap_service_info);

        /// <summary>
        /// Update configuration for the LDAP service.
        /// </summary>
        System.Threading.Tasks.Task<LdapServiceSummary> LdapServiceByIdPatchAsync(string id, LdapServiceInfoUpdate ldap_service_info, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete the LDAP service.
        /// </summary>
        System.Threading.Tasks.Task LdapServiceByIdDeleteAsync(string id);
        /// <summary>
        /// Delete the LDAP service.
        /// </summary>
        void LdapServiceByIdDelete(string id);

        /// <summary>
        /// Delete the LDAP service.
        /// </summary>
        System.Threading.Tasks.Task LdapServiceByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of managed MSSQL databases.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbSummaryListResponse> MssqlDbGetAsync(string instance_id, string availability_group_id, string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, bool? is_live_mount, bool? is_log_shipping_secondary, int? offset, int? limit);
        /// <summary>
        /// Get a list of managed MSSQL databases.
        /// </summary>
        MssqlDbSummaryListResponse MssqlDbGet(string instance_id, string availability_group_id, string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, bool? is_live_mount, bool? is_log_shipping_secondary, int? offset, int? limit);

        /// <summary>
        /// Get a list of managed MSSQL databases.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbSummaryListResponse> MssqlDbGetAsync(string instance_id, string availability_group_id, string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, bool? is_live_mount, bool? is_log_shipping_secondary, int? offset, int? limit, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information for specific MSSQL Database.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbDetail> MssqlDbByIdGetAsync(string id);
        /// <summary>
        /// Get information for specific MSSQL Database.
        /// </summary>
        MssqlDbDetail MssqlDbByIdGet(string id);

        /// <summary>
        /// Get information for specific MSSQL Database.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbDetail> MssqlDbByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update a specific MSSQL db.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbDetail> MssqlDbByIdPatchAsync(string id, MssqlDbUpdate db_update_properties);
        /// <summary>
        /// Update a specific MSSQL db.
        /// </summary>
        MssqlDbDetail MssqlDbByIdPatch(string id, MssqlDbUpdate db_update_properties);

        /// <summary>
        /// Update a specific MSSQL db.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbDetail> MssqlDbByIdPatchAsync(string id, MssqlDbUpdate db_update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a job to export a MSSQL database snapshot to a non-host operating system.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbExportByIdPostAsync(string id, ExportMssqlDbJobConfig config);
        /// <summary>
        /// Start a job to export a MSSQL database snapshot to a non-host operating system.
        /// </summary>
        AsyncRequestStatus MssqlDbExportByIdPost(string id, ExportMssqlDbJobConfig config);

        /// <summary>
        /// Start a job to export a MSSQL database snapshot to a non-host operating system.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbExportByIdPostAsync(string id, ExportMssqlDbJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information for recoverable time ranges of a MSSQL database that have been missed by a snapshot as a result, for example, of a replica filling up or a replica going offline.
        /// </summary>
        System.Threading.Tasks.Task<MssqlMissedRecoverableRangeListResponse> MssqlDbMissedRecoverableRangeByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);
        /// <summary>
        /// Get information for recoverable time ranges of a MSSQL database that have been missed by a snapshot as a result, for example, of a replica filling up or a replica going offline.
        /// </summary>
        MssqlMissedRecoverableRangeListResponse MssqlDbMissedRecoverableRangeByIdGet(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);

        /// <summary>
        /// Get information for recoverable time ranges of a MSSQL database that have been missed by a snapshot as a result, for example, of a replica filling up or a replica going offline.
        /// </summary>
        System.Threading.Tasks.Task<MssqlMissedRecoverableRangeListResponse> MssqlDbMissedRecoverableRangeByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get missed snapshot information for an MSSQL database.
        /// </summary>
        System.Threading.Tasks.Task<MissedSnapshotListResponse> MssqlDbMissedSnapshotByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);
        /// <summary>
        /// Get missed snapshot information for an MSSQL database.
        /// </summary>
        MissedSnapshotListResponse MssqlDbMissedSnapshotByIdGet(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);

        /// <summary>
        /// Get missed snapshot information for an MSSQL database.
        /// </summary>
        System.Threading.Tasks.Task<MissedSnapshotListResponse> MssqlDbMissedSnapshotByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a job to export a MSSQL database snapshot to a non-host operating system.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbMountByIdPostAsync(string id, MountMssqlDbConfig config);
        /// <summary>
        /// Start a job to export a MSSQL database snapshot to a non-host operating system.
        /// </summary>
        AsyncRequestStatus MssqlDbMountByIdPost(string id, MountMssqlDbConfig config);

        /// <summary>
        /// Start a job to export a MSSQL database snapshot to a non-host operating system.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbMountByIdPostAsync(string id, MountMssqlDbConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information for recoverable time ranges of a MSSQL database.
        /// </summary>
        System.Threading.Tasks.Task<MssqlRecoverableRangeListResponse> MssqlDbRecoverableRangeByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);
        /// <summary>
        /// Get information for recoverable time ranges of a MSSQL database.
        /// </summary>
        MssqlRecoverableRangeListResponse MssqlDbRecoverableRangeByIdGet(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);

        /// <summary>
        /// Get information for recoverable time ranges of a MSSQL database.
        /// </summary>
        System.Threading.Tasks.Task<MssqlRecoverableRangeListResponse> MssqlDbRecoverableRangeByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a job to restore a managed database to a recoverable timestamp.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbRestoreByIdPostAsync(string id, RestoreMssqlDbJobConfig config);
        /// <summary>
        /// Start a job to restore a managed database to a recoverable timestamp.
        /// </summary>
        AsyncRequestStatus MssqlDbRestoreByIdPost(string id, RestoreMssqlDbJobConfig config);

        /// <summary>
        /// Start a job to restore a managed database to a recoverable timestamp.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbRestoreByIdPostAsync(string id, RestoreMssqlDbJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// List snapshots that exist on a specific managed database.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbSnapshotSummaryListResponse> MssqlDbSnapshotByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);
        /// <summary>
        /// List snapshots that exist on a specific managed database.
        /// </summary>
        MssqlDbSnapshotSummaryListResponse MssqlDbSnapshotByIdGet(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time);

        /// <summary>
        /// List snapshots that exist on a specific managed database.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbSnapshotSummaryListResponse> MssqlDbSnapshotByIdGetAsync(string id, System.DateTimeOffset? after_time, System.DateTimeOffset? before_time, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate an on-demand snapshot job to protect a specific managed database.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbSnapshotByIdPostAsync(string id, MssqlBackupJobConfig config);
        /// <summary>
        /// Initiate an on-demand snapshot job to protect a specific managed database.
        /// </summary>
        AsyncRequestStatus MssqlDbSnapshotByIdPost(string id, MssqlBackupJobConfig config);

        /// <summary>
        /// Initiate an on-demand snapshot job to protect a specific managed database.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbSnapshotByIdPostAsync(string id, MssqlBackupJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete all snapshots of a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task MssqlDbSnapshotByIdDeleteAsync(string id);
        /// <summary>
        /// Delete all snapshots of a specific fileset.
        /// </summary>
        void MssqlDbSnapshotByIdDelete(string id);

        /// <summary>
        /// Delete all snapshots of a specific fileset.
        /// </summary>
        System.Threading.Tasks.Task MssqlDbSnapshotByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate a log backup job for a database.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogBackupByIdPostAsync(string id);
        /// <summary>
        /// Initiate a log backup job for a database.
        /// </summary>
        AsyncRequestStatus MssqlDbLogBackupByIdPost(string id);

        /// <summary>
        /// Initiate a log backup job for a database.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogBackupByIdPostAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of MSSQL mounts.
        /// </summary>
        System.Threading.Tasks.Task<MssqlMountSummaryListResponse> MssqlDbMountGetAsync(string source_database_id, string source_database_name, string target_instance_id, string mounted_database_name, Sort_by10? sort_by, Sort_order4? sort_order, int? offset, int? limit);
        /// <summary>
        /// Get a list of MSSQL mounts.
        /// </summary>
        MssqlMountSummaryListResponse MssqlDbMountGet(string source_database_id, string source_database_name, string target_instance_id, string mounted_database_name, Sort_by10? sort_by, Sort_order4? sort_order, int? offset, int? limit);

        /// <summary>
        /// Get a list of MSSQL mounts.
        /// </summary>
        System.Threading.Tasks.Task<MssqlMountSummaryListResponse> MssqlDbMountGetAsync(string source_database_id, string source_database_name, string target_instance_id, string mounted_database_name, Sort_by10? sort_by, Sort_order4? sort_order, int? offset, int? limit, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get details of a specific mount.
        /// </summary>
        System.Threading.Tasks.Task<MssqlMountDetail> MssqlDbMountByIdGetAsync(string id);
        /// <summary>
        /// Get details of a specific mount.
        /// </summary>
        MssqlMountDetail MssqlDbMountByIdGet(string id);

        /// <summary>
        /// Get details of a specific mount.
        /// </summary>
        System.Threading.Tasks.Task<MssqlMountDetail> MssqlDbMountByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a job to unmount a specific mount.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbMountByIdDeleteAsync(string id, bool? force);
        /// <summary>
        /// Start a job to unmount a specific mount.
        /// </summary>
        AsyncRequestStatus MssqlDbMountByIdDelete(string id, bool? force);

        /// <summary>
        /// Start a job to unmount a specific mount.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbMountByIdDeleteAsync(string id, bool? force, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Check the over all status of an asynchronous request.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbSnapshotDetail> MssqlDbSnapshotByIdGet2Async(string id);
        /// <summary>
        /// Check the over all status of an asynchronous request.
        /// </summary>
        MssqlDbSnapshotDetail MssqlDbSnapshotByIdGet2(string id);

        /// <summary>
        /// Check the over all status of an asynchronous request.
        /// </summary>
        System.Threading.Tasks.Task<MssqlDbSnapshotDetail> MssqlDbSnapshotByIdGet2Async(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a job to create MSSQL log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingByIdPostAsync(string id, MssqlLogShippingCreateConfig config);
        /// <summary>
        /// Start a job to create MSSQL log shipping configuration.
        /// </summary>
        AsyncRequestStatus MssqlDbLogShippingByIdPost(string id, MssqlLogShippingCreateConfig config);

        /// <summary>
        /// Start a job to create MSSQL log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingByIdPostAsync(string id, MssqlLogShippingCreateConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list log shipping configurations.
        /// </summary>
        System.Threading.Tasks.Task<MssqlLogShippingSummaryListResponse> MssqlDbLogShippingGetAsync(string primary_database_id, string primary_database_name, string secondary_database_name, string location, Status3? status, int? limit, int? offset, Sort_by11? sort_by, Sort_order5? sort_order);
        /// <summary>
        /// Get a list log shipping configurations.
        /// </summary>
        MssqlLogShippingSummaryListResponse MssqlDbLogShippingGet(string primary_database_id, string primary_database_name, string secondary_database_name, string location, Status3? status, int? limit, int? offset, Sort_by11? sort_by, Sort_order5? sort_order);

        /// <summary>
        /// Get a list log shipping configurations.
        /// </summary>
        System.Threading.Tasks.Task<MssqlLogShippingSummaryListResponse> MssqlDbLogShippingGetAsync(string primary_database_id, string primary_database_name, string secondary_database_name, string location, Status3? status, int? limit, int? offset, Sort_by11? sort_by, Sort_order5? sort_order, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get the details of the specified log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<MssqlLogShippingDetail> MssqlDbLogShippingByIdGetAsync(string id);
        /// <summary>
        /// Get the details of the specified log shipping configuration.
        /// </summary>
        MssqlLogShippingDetail MssqlDbLogShippingByIdGet(string id);

        /// <summary>
        /// Get the details of the specified log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<MssqlLogShippingDetail> MssqlDbLogShippingByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiates a job to update target state for the specified log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingByIdPatchAsync(string id, MssqlLogShippingTargetStateOptions config);
        /// <summary>
        /// Initiates a job to update target state for the specified log shipping configuration.
        /// </summary>
        AsyncRequestStatus MssqlDbLogShippingByIdPatch(string id, MssqlLogShippingTargetStateOptions config);

        /// <summary>
        /// Initiates a job to update target state for the specified log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingByIdPatchAsync(string id, MssqlLogShippingTargetStateOptions config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiates a job to delete log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingByIdDeleteAsync(string id, bool? delete_secondary_database);
        /// <summary>
        /// Initiates a job to delete log shipping configuration.
        /// </summary>
        AsyncRequestStatus MssqlDbLogShippingByIdDelete(string id, bool? delete_secondary_database);

        /// <summary>
        /// Initiates a job to delete log shipping configuration.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingByIdDeleteAsync(string id, bool? delete_secondary_database, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiates a job to reseed the log shipping target.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingReseedByIdPostAsync(string id, MssqlLogShippingTargetStateOptions config);
        /// <summary>
        /// Initiates a job to reseed the log shipping target.
        /// </summary>
        AsyncRequestStatus MssqlDbLogShippingReseedByIdPost(string id, MssqlLogShippingTargetStateOptions config);

        /// <summary>
        /// Initiates a job to reseed the log shipping target.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlDbLogShippingReseedByIdPostAsync(string id, MssqlLogShippingTargetStateOptions config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of MSSQL instances.
        /// </summary>
        System.Threading.Tasks.Task<MssqlInstanceSummaryListResponse> MssqlInstanceGetAsync(string root_id, string primary_cluster_id);
        /// <summary>
        /// Get a list of MSSQL instances.
        /// </summary>
        MssqlInstanceSummaryListResponse MssqlInstanceGet(string root_id, string primary_cluster_id);

        /// <summary>
        /// Get a list of MSSQL instances.
        /// </summary>
        System.Threading.Tasks.Task<MssqlInstanceSummaryListResponse> MssqlInstanceGetAsync(string root_id, string primary_cluster_id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get details of a specific instance.
        /// </summary>
        System.Threading.Tasks.Task<MssqlInstanceSummary> MssqlInstanceByIdGetAsync(string id);
        /// <summary>
        /// Get details of a specific instance.
        /// </summary>
        MssqlInstanceSummary MssqlInstanceByIdGet(string id);

        /// <summary>
        /// Get details of a specific instance.
        /// </summary>
        System.Threading.Tasks.Task<MssqlInstanceSummary> MssqlInstanceByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update details of a specific instance.
        /// </summary>
        System.Threading.Tasks.Task<MssqlInstanceSummary> MssqlInstanceByIdPatchAsync(string id, MssqlInstanceUpdate instance_update_properties);
        /// <summary>
        /// Update details of a specific instance.
        /// </summary>
        MssqlInstanceSummary MssqlInstanceByIdPatch(string id, MssqlInstanceUpdate instance_update_properties);

        /// <summary>
        /// Update details of a specific instance.
        /// </summary>
        System.Threading.Tasks.Task<MssqlInstanceSummary> MssqlInstanceByIdPatchAsync(string id, MssqlInstanceUpdate instance_update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Check the over all status of an asynchronous request.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlRequestByIdGetAsync(string id);
        /// <summary>
        /// Check the over all status of an asynchronous request.
        /// </summary>
        AsyncRequestStatus MssqlRequestByIdGet(string id);

        /// <summary>
        /// Check the over all status of an asynchronous request.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> MssqlRequestByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get session token using username and password.
        /// </summary>
        // ReSharper disable once TooManyArguments
        // ReSharper disable once FunctionComplexityOverflow
        System.Threading.Tasks.Task<SessionSummary> SessionPostAsync(string organization_id, string realm);
        /// <summary>
        /// Get session token using username and password.
        /// </summary>
        SessionSummary SessionPost(string organization_id, string realm);

        /// <summary>
        /// Get session token using username and password.
        /// </summary>
        System.Threading.Tasks.Task<SessionSummary> SessionPostAsync(string organization_id, string realm, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete the session token.           
        ///                       The session token cannot be reused after it is deleted. To use Rubrik API, obtain a new session token.
        /// </summary>
        System.Threading.Tasks.Task SessionByIdDeleteAsync(string id);
        /// <summary>
        /// Delete the session token.           
        ///                       The session token cannot be reused after it is deleted. To use Rubrik API, obtain a new session token.
        /// </summary>
        void SessionByIdDelete(string id);

        /// <summary>
        /// Delete the session token.           
        ///                       The session token cannot be reused after it is deleted. To use Rubrik API, obtain a new session token.
        /// </summary>
        System.Threading.Tasks.Task SessionByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get list of SLA Domains.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummaryListResponse> SlaDomainGetAsync(string primary_cluster_id, string name, Sort_by12? sort_by, Sort_order6? sort_order);
        /// <summary>
        /// Get list of SLA Domains.
        /// </summary>
        SlaDomainSummaryListResponse SlaDomainGet(string primary_cluster_id, string name, Sort_by12? sort_by, Sort_order6? sort_order);

        /// <summary>
        /// Get list of SLA Domains.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummaryListResponse> SlaDomainGetAsync(string primary_cluster_id, string name, Sort_by12? sort_by, Sort_order6? sort_order, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Create a new SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainPostAsync(SlaDomainDefinition definition);
        /// <summary>
        /// Create a new SLA Domain.
        /// </summary>
        SlaDomainSummary SlaDomainPost(SlaDomainDefinition definition);

        /// <summary>
        /// Create a new SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainPostAsync(SlaDomainDefinition definition, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a specific SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainByIdGetAsync(string id);
        /// <summary>
        /// Get a specific SLA Domain.
        /// </summary>
        SlaDomainSummary SlaDomainByIdGet(string id);

        /// <summary>
        /// Get a specific SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete a specific SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task SlaDomainByIdDeleteAsync(string id);
        /// <summary>
        /// Delete a specific SLA Domain.
        /// </summary>
        void SlaDomainByIdDelete(string id);

        /// <summary>
        /// Delete a specific SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task SlaDomainByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update an SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainByIdPutAsync(string id, SlaDomainDefinition update_info);
        /// <summary>
        /// Update an SLA Domain.
        /// </summary>
        SlaDomainSummary SlaDomainByIdPut(string id, SlaDomainDefinition update_info);

        /// <summary>
        /// Update an SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainByIdPutAsync(string id, SlaDomainDefinition update_info, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Patch an SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainByIdPatchAsync(string id, SlaDomainPatchDefinition patch_info);
        /// <summary>
        /// Patch an SLA Domain.
        /// </summary>
        SlaDomainSummary SlaDomainByIdPatch(string id, SlaDomainPatchDefinition patch_info);

        /// <summary>
        /// Patch an SLA Domain.
        /// </summary>
        System.Threading.Tasks.Task<SlaDomainSummary> SlaDomainByIdPatchAsync(string id, SlaDomainPatchDefinition patch_info, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of hosts in a cluster.
        /// </summary>
        System.Threading.Tasks.Task<VmwareHostSummaryListResponse> VmwareHostGetAsync(string primary_cluster_id);
        /// <summary>
        /// Get a list of hosts in a cluster.
        /// </summary>
        VmwareHostSummaryListResponse VmwareHostGet(string primary_cluster_id);

        /// <summary>
        /// Get a list of hosts in a cluster.
        /// </summary>
        System.Threading.Tasks.Task<VmwareHostSummaryListResponse> VmwareHostGetAsync(string primary_cluster_id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get host information and VMs by host ID.
        /// </summary>
        System.Threading.Tasks.Task<VmwareHostDetail> VmwareHostByIdGetAsync(string id);
        /// <summary>
        /// Get host information and VMs by host ID.
        /// </summary>
        VmwareHostDetail VmwareHostByIdGet(string id);

        /// <summary>
        /// Get host information and VMs by host ID.
        /// </summary>
        System.Threading.Tasks.Task<VmwareHostDetail> VmwareHostByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Assign SLA Domains to an ESXI host.
        /// </summary>
        System.Threading.Tasks.Task<VmwareHostDetail> VmwareHostByIdPatchAsync(string id, VmwareHostUpdate update_properties);
        /// <summary>
        /// Assign SLA Domains to an ESXI host.
        /// </summary>
        VmwareHostDetail VmwareHostByIdPatch(string id, VmwareHostUpdate update_properties);

        /// <summary>
        /// Assign SLA Domains to an ESXI host.
        /// </summary>
        System.Threading.Tasks.Task<VmwareHostDetail> VmwareHostByIdPatchAsync(string id, VmwareHostUpdate update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of vCenters.
        /// </summary>
        System.Threading.Tasks.Task<VcenterSummaryListResponse> VmwareVcenterGetAsync(string primary_cluster_id);
        /// <summary>
        /// Get a list of vCenters.
        /// </summary>
        VcenterSummaryListResponse VmwareVcenterGet(string primary_cluster_id);

        /// <summary>
        /// Get a list of vCenters.
        /// </summary>
        System.Threading.Tasks.Task<VcenterSummaryListResponse> VmwareVcenterGetAsync(string primary_cluster_id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Add a vCenter to a cluster.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterPostAsync(VcenterConfig vcenter_detail);
        /// <summary>
        /// Add a vCenter to a cluster.
        /// </summary>
        AsyncRequestStatus VmwareVcenterPost(VcenterConfig vcenter_detail);

        /// <summary>
        /// Add a vCenter to a cluster.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterPostAsync(VcenterConfig vcenter_detail, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get vCenter by ID.
        /// </summary>
        System.Threading.Tasks.Task<VcenterDetail> VmwareVcenterByIdGetAsync(string id);
        /// <summary>
        /// Get vCenter by ID.
        /// </summary>
        VcenterDetail VmwareVcenterByIdGet(string id);

        /// <summary>
        /// Get vCenter by ID.
        /// </summary>
        System.Threading.Tasks.Task<VcenterDetail> VmwareVcenterByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update vCenter configuration.
        /// </summary>
        System.Threading.Tasks.Task<VcenterSummary> VmwareVcenterByIdPatchAsync(string id, VcenterPatch update_properties);
        /// <summary>
        /// Update vCenter configuration.
        /// </summary>
        VcenterSummary VmwareVcenterByIdPatch(string id, VcenterPatch update_properties);

        /// <summary>
        /// Update vCenter configuration.
        /// </summary>
        System.Threading.Tasks.Task<VcenterSummary> VmwareVcenterByIdPatchAsync(string id, VcenterPatch update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update vCenter configuration.
        /// </summary>
        System.Threading.Tasks.Task<VcenterSummary> VmwareVcenterByIdPutAsync(string id, VcenterConfig update_properties);
        /// <summary>
        /// Update vCenter configuration.
        /// </summary>
        VcenterSummary VmwareVcenterByIdPut(string id, VcenterConfig update_properties);

        /// <summary>
        /// Update vCenter configuration.
        /// </summary>
        System.Threading.Tasks.Task<VcenterSummary> VmwareVcenterByIdPutAsync(string id, VcenterConfig update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete a vCenter.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterByIdDeleteAsync(string id);
        /// <summary>
        /// Delete a vCenter.
        /// </summary>
        AsyncRequestStatus VmwareVcenterByIdDelete(string id);

        /// <summary>
        /// Delete a vCenter.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Refresh vCenter.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterRefreshByIdPostAsync(string id);
        /// <summary>
        /// Refresh vCenter.
        /// </summary>
        AsyncRequestStatus VmwareVcenterRefreshByIdPost(string id);

        /// <summary>
        /// Refresh vCenter.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterRefreshByIdPostAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get asynchronous request status.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterRequestByIdGetAsync(string id);
        /// <summary>
        /// Get asynchronous request status.
        /// </summary>
        AsyncRequestStatus VmwareVcenterRequestByIdGet(string id);

        /// <summary>
        /// Get asynchronous request status.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVcenterRequestByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of virtual machines.
        /// </summary>
        System.Threading.Tasks.Task<VirtualMachineSummaryListResponse> VmwareVmGetAsync(string effective_sla_domain_id, string primary_cluster_id, int? limit, int? offset, bool? is_relic, string name, string moid, Sla_assignment? sla_assignment, Sort_by13? sort_by, Sort_order7? sort_order);
        /// <summary>
        /// Get a list of virtual machines.
        /// </summary>
        VirtualMachineSummaryListResponse VmwareVmGet(string effective_sla_domain_id, string primary_cluster_id, int? limit, int? offset, bool? is_relic, string name, string moid, Sla_assignment? sla_assignment, Sort_by13? sort_by, Sort_order7? sort_order);

        /// <summary>
        /// Get a list of virtual machines.
        /// </summary>
        System.Threading.Tasks.Task<VirtualMachineSummaryListResponse> VmwareVmGetAsync(string effective_sla_domain_id, string primary_cluster_id, int? limit, int? offset, bool? is_relic, string name, string moid, Sla_assignment? sla_assignment, Sort_by13? sort_by, Sort_order7? sort_order, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information for specific virtual machine.     
        ///                        Latest backup time, provisoned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<VirtualMachineDetail> VmwareVmByIdGetAsync(string id);
        /// <summary>
        /// Get information for specific virtual machine.     
        ///                        Latest backup time, provisoned storage, etc.
        /// </summary>
        VirtualMachineDetail VmwareVmByIdGet(string id);

        /// <summary>
        /// Get information for specific virtual machine.     
        ///                        Latest backup time, provisoned storage, etc.
        /// </summary>
        System.Threading.Tasks.Task<VirtualMachineDetail> VmwareVmByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update V Sphere Vm
        /// </summary>
        System.Threading.Tasks.Task<VirtualMachineDetail> VmwareVmByIdPatchAsync(string id, VirtualMachineUpdateWithSecret vm_update_properties);
        /// <summary>
        /// Update V Sphere Vm
        /// </summary>
        VirtualMachineDetail VmwareVmByIdPatch(string id, VirtualMachineUpdateWithSecret vm_update_properties);

        /// <summary>
        /// Update V Sphere Vm
        /// </summary>
        System.Threading.Tasks.Task<VirtualMachineDetail> VmwareVmByIdPatchAsync(string id, VirtualMachineUpdateWithSecret vm_update_properties, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Register Agent for Vm Sphere Vm
        /// </summary>
        System.Threading.Tasks.Task VmwareVmRegisterAgentByIdPostAsync(string id);
        /// <summary>
        /// Register Agent for Vm Sphere Vm
        /// </summary>
        void VmwareVmRegisterAgentByIdPost(string id);

        /// <summary>
        /// Register Agent for Vm Sphere Vm
        /// </summary>
        System.Threading.Tasks.Task VmwareVmRegisterAgentByIdPostAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Search for a file by name in snapshots of a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task<SearchResponseListResponse> VmwareVmSearchByIdGetAsync(string id, string path);
        /// <summary>
        /// Search for a file by name in snapshots of a specific virtual machine.
        /// </summary>
        SearchResponseListResponse VmwareVmSearchByIdGet(string id, string path);

        /// <summary>
        /// Search for a file by name in snapshots of a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task<SearchResponseListResponse> VmwareVmSearchByIdGetAsync(string id, string path, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of snapshots.
        /// </summary>
        System.Threading.Tasks.Task<VmSnapshotSummaryListResponse> VmwareVmSnapshotByIdGetAsync(string id);
        /// <summary>
        /// Get a list of snapshots.
        /// </summary>
        VmSnapshotSummaryListResponse VmwareVmSnapshotByIdGet(string id);

        /// <summary>
        /// Get a list of snapshots.
        /// </summary>
        System.Threading.Tasks.Task<VmSnapshotSummaryListResponse> VmwareVmSnapshotByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate an on-demand snapshot (backup) job to protect a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotByIdPostAsync(string id, BaseOnDemandSnapshotConfig config);
        /// <summary>
        /// Initiate an on-demand snapshot (backup) job to protect a specific virtual machine.
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotByIdPost(string id, BaseOnDemandSnapshotConfig config);

        /// <summary>
        /// Initiate an on-demand snapshot (backup) job to protect a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotByIdPostAsync(string id, BaseOnDemandSnapshotConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete all snapshots of a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task VmwareVmSnapshotByIdDeleteAsync(string id);
        /// <summary>
        /// Delete all snapshots of a specific virtual machine.
        /// </summary>
        void VmwareVmSnapshotByIdDelete(string id);

        /// <summary>
        /// Delete all snapshots of a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task VmwareVmSnapshotByIdDeleteAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Run a script on a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task VmwareVmGuestScriptRunByIdPostAsync(string id, VmGuestScriptRunConfig config);
        /// <summary>
        /// Run a script on a specific virtual machine.
        /// </summary>
        void VmwareVmGuestScriptRunByIdPost(string id, VmGuestScriptRunConfig config);

        /// <summary>
        /// Run a script on a specific virtual machine.
        /// </summary>
        System.Threading.Tasks.Task VmwareVmGuestScriptRunByIdPostAsync(string id, VmGuestScriptRunConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get missed snapshot information between a start date and an end date.
        /// </summary>
        System.Threading.Tasks.Task<MissedSnapshotListResponse> VmwareVmMissedSnapshotByIdGetAsync(string id);
        /// <summary>
        /// Get missed snapshot information between a start date and an end date.
        /// </summary>
        MissedSnapshotListResponse VmwareVmMissedSnapshotByIdGet(string id);

        /// <summary>
        /// Get missed snapshot information between a start date and an end date.
        /// </summary>
        System.Threading.Tasks.Task<MissedSnapshotListResponse> VmwareVmMissedSnapshotByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Check the over all status of an asyncronous request.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmRequestByIdGetAsync(string id);
        /// <summary>
        /// Check the over all status of an asyncronous request.
        /// </summary>
        AsyncRequestStatus VmwareVmRequestByIdGet(string id);

        /// <summary>
        /// Check the over all status of an asyncronous request.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmRequestByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Fetch snapshots details such as a virtual machine ID, creation time and expiration time.
        /// </summary>
        System.Threading.Tasks.Task<VmSnapshotDetail> VmwareVmSnapshotByIdGet2Async(string id);
        /// <summary>
        /// Fetch snapshots details such as a virtual machine ID, creation time and expiration time.
        /// </summary>
        VmSnapshotDetail VmwareVmSnapshotByIdGet2(string id);

        /// <summary>
        /// Fetch snapshots details such as a virtual machine ID, creation time and expiration time.
        /// </summary>
        System.Threading.Tasks.Task<VmSnapshotDetail> VmwareVmSnapshotByIdGet2Async(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Delete a virtual machine snapshot.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task VmwareVmSnapshotByIdDelete2Async(string id, Location3 location);
        /// <summary>
        /// Delete a virtual machine snapshot.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        void VmwareVmSnapshotByIdDelete2(string id, Location3 location);

        /// <summary>
        /// Delete a virtual machine snapshot.  Syncronous deletions are limited to 5,000 stored objects per fileset. Please talk to your Rubrik Support representatives before using on filesets with more than 5,000 stored objects.
        /// </summary>
        System.Threading.Tasks.Task VmwareVmSnapshotByIdDelete2Async(string id, Location3 location, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Browse the content of the current VM snapshot.
        /// </summary>
        System.Threading.Tasks.Task<BrowseResponseListResponse> VmwareVmSnapshotBrowseByIdGetAsync(string id, string path, int? offset, int? limit);
        /// <summary>
        /// Browse the content of the current VM snapshot.
        /// </summary>
        BrowseResponseListResponse VmwareVmSnapshotBrowseByIdGet(string id, string path, int? offset, int? limit);

        /// <summary>
        /// Browse the content of the current VM snapshot.
        /// </summary>
        System.Threading.Tasks.Task<BrowseResponseListResponse> VmwareVmSnapshotBrowseByIdGetAsync(string id, string path, int? offset, int? limit, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a job to download files.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotDownloadByIdPostAsync(string id);
        /// <summary>
        /// Start a job to download files.
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotDownloadByIdPost(string id);

        /// <summary>
        /// Start a job to download files.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotDownloadByIdPostAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a download file job.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotDownloadFileByIdPostAsync(string id, DownloadFileJobConfig config);
        /// <summary>
        /// Start a download file job.
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotDownloadFileByIdPost(string id, DownloadFileJobConfig config);

        /// <summary>
        /// Start a download file job.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotDownloadFileByIdPostAsync(string id, DownloadFileJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a job to export a live VM snapshot as a VMware VM.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotExportByIdPostAsync(string id, ExportSnapshotJobConfig config);
        /// <summary>
        /// Start a job to export a live VM snapshot as a VMware VM.
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotExportByIdPost(string id, ExportSnapshotJobConfig config);

        /// <summary>
        /// Start a job to export a live VM snapshot as a VMware VM.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotExportByIdPostAsync(string id, ExportSnapshotJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate a job to instantly recover a VM to the latest available recovery point. Custom recovery point is not supported.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotInstantRecoverByIdPostAsync(string id, InstantRecoveryJobConfig config);
        /// <summary>
        /// Initiate a job to instantly recover a VM to the latest available recovery point. Custom recovery point is not supported.
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotInstantRecoverByIdPost(string id, InstantRecoveryJobConfig config);

        /// <summary>
        /// Initiate a job to instantly recover a VM to the latest available recovery point. Custom recovery point is not supported.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotInstantRecoverByIdPostAsync(string id, InstantRecoveryJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Start a file restore job.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotRestoreFileByIdPostAsync(string id, RestoreFileJobConfig config);
        /// <summary>
        /// Start a file restore job.
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotRestoreFileByIdPost(string id, RestoreFileJobConfig config);

        /// <summary>
        /// Start a file restore job.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotRestoreFileByIdPostAsync(string id, RestoreFileJobConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Initiate a job to mount a VM to a custom recovery point. Recommended for applications like Oracle. Custom recovery point not supported here.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotMountByIdPostAsync(string id, MountSnapshotJobConfigV1 config);
        /// <summary>
        /// Initiate a job to mount a VM to a custom recovery point. Recommended for applications like Oracle. Custom recovery point not supported here.
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotMountByIdPost(string id, MountSnapshotJobConfigV1 config);

        /// <summary>
        /// Initiate a job to mount a VM to a custom recovery point. Recommended for applications like Oracle. Custom recovery point not supported here.
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotMountByIdPostAsync(string id, MountSnapshotJobConfigV1 config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of mounted snapshots.
        /// </summary>
        System.Threading.Tasks.Task<VmwareVmMountSummaryV1ListResponse> VmwareVmSnapshotMountGetAsync(string vm_id, int? offset, int? limit);
        /// <summary>
        /// Get a list of mounted snapshots.
        /// </summary>
        VmwareVmMountSummaryV1ListResponse VmwareVmSnapshotMountGet(string vm_id, int? offset, int? limit);

        /// <summary>
        /// Get a list of mounted snapshots.
        /// </summary>
        System.Threading.Tasks.Task<VmwareVmMountSummaryV1ListResponse> VmwareVmSnapshotMountGetAsync(string vm_id, int? offset, int? limit, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get information about a mounted snapshot.
        /// </summary>
        System.Threading.Tasks.Task<VmwareVmMountDetailV1> VmwareVmSnapshotMountByIdGetAsync(string id);
        /// <summary>
        /// Get information about a mounted snapshot.
        /// </summary>
        VmwareVmMountDetailV1 VmwareVmSnapshotMountByIdGet(string id);

        /// <summary>
        /// Get information about a mounted snapshot.
        /// </summary>
        System.Threading.Tasks.Task<VmwareVmMountDetailV1> VmwareVmSnapshotMountByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update a mounted snapshot.
        /// </summary>
        System.Threading.Tasks.Task<VmwareVmMountDetailV1> VmwareVmSnapshotMountByIdPatchAsync(string id, UpdateMountConfig config);
        /// <summary>
        /// Update a mounted snapshot.
        /// </summary>
        VmwareVmMountDetailV1 VmwareVmSnapshotMountByIdPatch(string id, UpdateMountConfig config);

        /// <summary>
        /// Update a mounted snapshot.
        /// </summary>
        System.Threading.Tasks.Task<VmwareVmMountDetailV1> VmwareVmSnapshotMountByIdPatchAsync(string id, UpdateMountConfig config, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Unmount a VM
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotMountByIdDeleteAsync(string id, bool? force);
        /// <summary>
        /// Unmount a VM
        /// </summary>
        AsyncRequestStatus VmwareVmSnapshotMountByIdDelete(string id, bool? force);

        /// <summary>
        /// Unmount a VM
        /// </summary>
        System.Threading.Tasks.Task<AsyncRequestStatus> VmwareVmSnapshotMountByIdDeleteAsync(string id, bool? force, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get virtual disk.
        /// </summary>
        System.Threading.Tasks.Task<VirtualDiskDetail> VmwareVmVirtualDiskByIdGetAsync(string id);
        /// <summary>
        /// Get virtual disk.
        /// </summary>
        VirtualDiskDetail VmwareVmVirtualDiskByIdGet(string id);

        /// <summary>
        /// Get virtual disk.
        /// </summary>
        System.Threading.Tasks.Task<VirtualDiskDetail> VmwareVmVirtualDiskByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Update virtual disk information.
        /// </summary>
        System.Threading.Tasks.Task<VirtualDiskDetail> VmwareVmVirtualDiskByIdPatchAsync(string id, VirtualDiskUpdate update_info);
        /// <summary>
        /// Update virtual disk information.
        /// </summary>
        VirtualDiskDetail VmwareVmVirtualDiskByIdPatch(string id, VirtualDiskUpdate update_info);

        /// <summary>
        /// Update virtual disk information.
        /// </summary>
        System.Threading.Tasks.Task<VirtualDiskDetail> VmwareVmVirtualDiskByIdPatchAsync(string id, VirtualDiskUpdate update_info, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a list of Windows clusters.
        /// </summary>
        System.Threading.Tasks.Task<WindowsClusterSummaryListResponse> WindowsClusterGetAsync(string primary_cluster_id, bool? is_agentless);
        /// <summary>
        /// Get a list of Windows clusters.
        /// </summary>
        WindowsClusterSummaryListResponse WindowsClusterGet(string primary_cluster_id, bool? is_agentless);

        /// <summary>
        /// Get a list of Windows clusters.
        /// </summary>
        System.Threading.Tasks.Task<WindowsClusterSummaryListResponse> WindowsClusterGetAsync(string primary_cluster_id, bool? is_agentless, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Get a Windows cluster information by id.
        /// </summary>
        System.Threading.Tasks.Task<WindowsClusterDetail> WindowsClusterByIdGetAsync(string id);
        /// <summary>
        /// Get a Windows cluster information by id.
        /// </summary>
        WindowsClusterDetail WindowsClusterByIdGet(string id);

        /// <summary>
        /// Get a Windows cluster information by id.
        /// </summary>
        System.Threading.Tasks.Task<WindowsClusterDetail> WindowsClusterByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken);
        
        /// <summary>
        /// Rubrik GO API. 
        /// Get an event series.
        /// </summary>
        /// <param name="id">The system identifier for an EventSeries.</param>
        /// <param name="object_ids">List of IDs for Rubrik objects that are causing and affected by the events.</param>
        /// <param name="limit">Maximum number of EventSeries to return in a response.</param>
        /// <param name="after_id">Return EventSeries that are later in the sequence than the given EventSeries ID.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        EventSeriesSummaryListResponse EventSeriesByIdGet(string id, System.Collections.Generic.IEnumerable<string> object_ids = null, int? limit = default(int?), string after_id = null);

        /// <summary>
        /// Get an event series.
        /// </summary>
        /// <param name="id">The system identifier for an EventSeries.</param>
        /// <param name="object_ids">List of IDs for Rubrik objects that are causing and affected by the events.</param>
        /// <param name="limit">Maximum number of EventSeries to return in a response.</param>
        /// <param name="after_id">Return EventSeries that are later in the sequence than the given EventSeries ID.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<EventSeriesSummaryListResponse> EventSeriesByIdGetAsync(string id, System.Collections.Generic.IEnumerable<string> object_ids = null, int? limit = default(int?), string after_id = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Rubrik GO API. 
        /// Get a list of events.
        /// </summary>
        /// <param name="after_id">Return EventSeries that are later in the sequence than the given EventSeries ID.</param>
        /// <param name="event_series_id">The system identifier for an EventSeries.</param>
        /// <param name="status">Event status.</param>
        /// <param name="event_type">Event type.</param>
        /// <param name="object_ids">List of IDs for Rubrik objects that are causing and affected by the events.</param>
        /// <param name="object_name">The system name of an object.</param>
        /// <param name="before_date">Events before a date.</param>
        /// <param name="after_date">Events after a date.</param>
        /// <param name="object_type">Object type.</param>
        /// <param name="show_only_latest">Filter for latest event by event series Id</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        EventSummaryListResponse EventGet(int? limit = default(int?), string after_id = null, string event_series_id = null, string status = null, Event_type2? event_type = default(Event_type2?), System.Collections.Generic.IEnumerable<string> object_ids = null, string object_name = null, System.DateTimeOffset? before_date = default(System.DateTimeOffset?), System.DateTimeOffset? after_date = default(System.DateTimeOffset?), string object_type = null, bool? show_only_latest = default(bool?), bool? filter_only_on_latest = default(bool?));

        /// <summary>
        /// Get a list of events.
        /// </summary>
        /// <param name="after_id">Return EventSeries that are later in the sequence than the given EventSeries ID.</param>
        /// <param name="event_series_id">The system identifier for an EventSeries.</param>
        /// <param name="status">Event status.</param>
        /// <param name="event_type">Event type.</param>
        /// <param name="object_ids">List of IDs for Rubrik objects that are causing and affected by the events.</param>
        /// <param name="object_name">The system name of an object.</param>
        /// <param name="before_date">Events before a date.</param>
        /// <param name="after_date">Events after a date.</param>
        /// <param name="object_type">Object type.</param>
        /// <param name="show_only_latest">Filter for latest event by event series Id</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<EventSummaryListResponse> EventGetAsync(int? limit = default(int?), string after_id = null, string event_series_id = null, string status = null, Event_type2? event_type = default(Event_type2?), System.Collections.Generic.IEnumerable<string> object_ids = null, string object_name = null, System.DateTimeOffset? before_date = default(System.DateTimeOffset?), System.DateTimeOffset? after_date = default(System.DateTimeOffset?), string object_type = null, bool? show_only_latest = default(bool?), bool? filter_only_on_latest = default(bool?), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Rubrik GO API.
        /// Get a list of volume groups.
        /// </summary>
        /// <param name="effective_sla_domain_id">SLA Domain ID.</param>
        /// <param name="primary_cluster_id">The system identifier for a Rubrik cluster. Use 'local' for local cluster.</param>
        /// <param name="limit">Maximum number of volume groups to return in a response.</param>
        /// <param name="offset">Number of volume groups to skip for pagination.</param>
        /// <param name="is_relic">When true, only return relic volume groups.  When false, do not return relic volume groups.</param>
        /// <param name="name">Only return volume groups with the specified name.</param>
        /// <param name="sort_by">Attribute to sort the returned list by.</param>
        /// <param name="sort_order">Sort order, either ascending or descending.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        VolumeGroupSummaryListResponse VolumeGroupGet(string effective_sla_domain_id = null, string primary_cluster_id = null, int? limit = default(int?), int? offset = default(int?), bool? is_relic = default(bool?), string name = null, Sla_assignment14? sla_assignment = default(Sla_assignment14?), Sort_by46? sort_by = default(Sort_by46?), Sort_order27? sort_order = default(Sort_order27?));

        /// <summary>
        /// Get a list of volume groups.
        /// </summary>
        /// <param name="effective_sla_domain_id">SLA Domain ID.</param>
        /// <param name="primary_cluster_id">The system identifier for a Rubrik cluster. Use 'local' for local cluster.</param>
        /// <param name="limit">Maximum number of volume groups to return in a response.</param>
        /// <param name="offset">Number of volume groups to skip for pagination.</param>
        /// <param name="is_relic">When true, only return relic volume groups.  When false, do not return relic volume groups.</param>
        /// <param name="name">Only return volume groups with the specified name.</param>
        /// <param name="sort_by">Attribute to sort the returned list by.</param>
        /// <param name="sort_order">Sort order, either ascending or descending.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<VolumeGroupSummaryListResponse> VolumeGroupGetAsync(string effective_sla_domain_id = null, string primary_cluster_id = null, int? limit = default(int?), int? offset = default(int?), bool? is_relic = default(bool?), string name = null, Sla_assignment14? sla_assignment = default(Sla_assignment14?), Sort_by46? sort_by = default(Sort_by46?), Sort_order27? sort_order = default(Sort_order27?), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Rubrik GO API.
        /// Fetch a volume group snapshot.
        /// </summary>
        /// <param name="id">The system identifier for a VolumeGroup snapshot.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        VolumeGroupSnapshotSummaryListResponse VolumeGroupSnapshotByIdGet2(string id);

        /// <summary>
        /// Fetch a volume group snapshot.
        /// </summary>
        /// <param name="id">The system identifier for a VolumeGroup snapshot.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<VolumeGroupSnapshotSummaryListResponse> VolumeGroupSnapshotByIdGet2Async(string id, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    }
}

#pragma warning restore 1591
