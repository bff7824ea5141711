using System.Collections.Concurrent;
using System.Collections.Generic;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Mappers
{
    internal interface IRubrikBackupMapper
    {
        /// <summary>
        /// Get filesets templates
        /// </summary>
        /// <returns>Filesets templates</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<FilesetTemplateDetail> GetFilesetTemplates();

        /// <summary>
        /// Gets the slas values
        /// </summary>
        /// <returns>Slas values</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<SlaDomainSummary> GetSlaDomainSummaries();

        /// <summary>
        /// Returns the model ready to persist in database
        /// </summary>
        /// <returns>File Set Event model</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<FilesetEvent> GetFilesetsEvents(ConcurrentDictionary<string, FilesetSummary> filesets, IFilesetEventFactory filesetEventFactory);

        /// <summary>
        /// Gets the Vm Events
        /// </summary>
        /// <returns>Vm Events</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<VmEvent> GetVmEvents(ConcurrentDictionary<string, VirtualMachineSummary> machines, IVmEventFactory vmEventFactory);

        /// <summary>
        /// Gets the ManagedVolumeEvents
        /// </summary>
        /// <returns>ManagedVolumesEvent</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<ManagedVolumeEvent> GetMangedVolumeEvents(ConcurrentDictionary<string, ManagedVolumeSummary> managedVolumes, IManagedVolumeEventFactory managedVolumeEventFactory);

        /// <summary>
        /// Gets the Volume Groups events
        /// </summary>
        /// <returns>List of Volume Group Events</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<VolumeGroupEvent> GetVolumeGroupEvents(ConcurrentDictionary<string, VolumeGroupSummary> databases, IVolumeEventFactory volumeEventFactory);

        /// <summary>
        /// Returns the model ready to persist in database
        /// </summary>
        /// <returns>MsSql Database Event</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<MsSqlDbEvent> GetMsdSqlDbEvents(ConcurrentDictionary<string, MssqlDbSummary> databases, IMssqlEventFactory mssqlEventFactory);

        /// <summary>
        /// Returns a list of VirtualMachineSummary
        /// </summary>
        /// <returns>List of virtual machine summaries</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<VirtualMachineSummary> GetVirtualMachines();

        /// <summary>
        /// Returns a list of VirtualMachineSummary
        /// </summary>
        /// <returns>List of virtual machine summaries</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentDictionary<string, VirtualMachineSummary> GetDicVirtualMachines();

        /// <summary>
        /// Gets the ClientHostsData
        /// </summary>
        /// <returns>ClientHostsData</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<ClientHostData> GetHostsData(ClientHostDataFactory clientHostDataFactory);

        /// <summary>
        /// Gets the host shares
        /// </summary>
        /// <returns>Host shares</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<HostShareDetail> GetShares();

        /// <summary>
        /// Gets the node status
        /// </summary>
        /// <returns>Node status</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ClusterInfo GetClusterInfo();

        /// <summary>
        /// Returns a list og FilesetSummary
        /// </summary>
        /// <returns>List of Fileset Summaries</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<FilesetSummary> GetFilesets();

        /// <summary>
        /// Returns a list og FilesetSummary
        /// </summary>
        /// <returns>List of Fileset Summaries</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentDictionary<string, FilesetSummary> GetDicFilesets();

        /// <summary>
        /// Returns a list og MssqlDbSummary
        /// </summary>
        /// <returns>List of MssqlDbSummary</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<MssqlDbSummary> GetDatabases();

        /// <summary>
        /// Returns a list og MssqlDbSummary
        /// </summary>
        /// <returns>List of MssqlDbSummary</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentDictionary<string, MssqlDbSummary> GetDicDatabases();

        /// <summary>
        /// Returns a list og VolumeGroupSummary
        /// </summary>
        /// <returns>List of VolumeGroupSummary</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<VolumeGroupSummary> GetVolumes();

        /// <summary>
        /// Returns a list of VolumeGroupSummary
        /// </summary>
        /// <returns>List of database</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentDictionary<string, VolumeGroupSummary> GetDicVolumes();

        /// <summary>
        /// Returns a list of ManagedVolume
        /// </summary>
        /// <returns>List of ManagedVolume</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentBag<ManagedVolumeSummary> GetManagedVolumes();

        /// <summary>
        /// Returns a list of ManagedVolume
        /// </summary>
        /// <returns>List of ManagedVolumes</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        ConcurrentDictionary<string, ManagedVolumeSummary> GetDicManagedVolumes();

        /// <summary>
        /// Returns the available stats for SLA Domain policies
        /// </summary>
        /// <returns>Offline Stat Summary</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        OfflineStatSummary GetUsedSlaStorage();

        /// <summary>
        /// Returns the System Storage Summary
        /// </summary>
        /// <returns>The System Storage Summary</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        SystemStorageStats GetSystemStorageStats();

        /// <summary>
        /// Returns the Stat available storage for an SLA Storage Domain
        /// </summary>
        /// <param name="systemStorage">SystemStorageStats</param>
        /// <returns>Stat available storage for an SLA Storage Domain</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        OfflineStatSummary GetAvailableSlaStorage(SystemStorageStats systemStorage);

        /// <summary>
        /// Returns the Stat available storage by SLA Storage Domain ID
        /// </summary>
        /// <param name="domainId">SLA Storage Domain ID</param>
        /// <returns>OfflineStatSummary</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        OfflineStatSummary GetStatsSlaDomainStorageByIdGet(string domainId);

        /// <summary>
        /// Returns the dictionary of SLA Id and Stats
        /// </summary>
        /// <param name="slaDomains">Sla Domain Summaries</param>
        /// <returns>Dictionary of SLA Domain Id and Stats</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        Dictionary<string, OfflineStatSummary> GetStatsSlaDomainIds(ConcurrentBag<SlaDomainSummary> slaDomains);

        /// <summary>
        /// Get the sla storage used and sla storage available
        /// </summary>
        /// <param name="slaDomains">Sla Domains</param>
        /// <param name="slaDomainsById">List of Stats SLA Domain by Id</param>
        /// <returns>Sla Domain Storages model</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Exception"></exception>
        SlaStorages GetSlaDomainStorages(ConcurrentBag<SlaDomainSummary> slaDomains, Dictionary<string, OfflineStatSummary> slaDomainsById, SystemStorageStats systemStorageStats, OfflineStatSummary usedSlaStorage, OfflineStatSummary availableStorage);
    }
}
