using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using DbLinq.Data.Linq;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using vCenterService;

namespace vCenter
{
    /// <summary>
    /// VMWare vCenter collector. This collector uses the vCenter SOAP-based web service to collect 
    /// snapshot tasks as backup jobs, policy data, and details about data centers, clusters, hosts,
    /// virtual machines, networks, datastores and IP pools.
    /// </summary>        
    [Plugin("vCenter", "5.5", "VMware", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")] // DO NOT DELETE THIS COMMENT DOMVER5.5 VCR-T611764
    public partial class vCenterPlugin : SelrifenPlugin,
        ITestConnection,
        IPolicyCollector
    {
        #region Policy collection (MineVms)   
        /// <summary>
        /// Clients keyed by the lower-case VM instance UUID
        /// </summary>
        private Dictionary<string, Client> Clients = new Dictionary<string, Client>();

        /// <summary>
        /// List of clients obtained from virtual machines
        /// </summary>
        private Dictionary<string, CmdbClient> CmdbClients = new Dictionary<string, CmdbClient>();

        /// <summary>
        /// We map the key to the VMachine Objects for the sole purpose of grabbing the UUID
        /// </summary>
        /// <see cref="GetBackupJobs"/>
        public Dictionary<string, VMachine> VmKeyToVMMachineIndex = new Dictionary<string, VMachine>();
        #endregion

        #region Class level singletons
        /// <summary>
        /// Maps each data center key to a table from datastore name to datastore key; it is filled
        /// by MineDataStores and read by GetDataStoreKeyByFileName.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> dataStoreMap
            = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Starts at MinValue so CollectBackupLog can tell that no task was read.
        /// </summary>
        private DateTime latestCompletionDate = DateTime.MinValue;
        private VDataCenter[] DataCenters;
        private Guid _captureGuid = Guid.NewGuid();
        private DateTime _captureDate = DateTime.Now;
        private ServiceContent _content;
        private CaptureUtil _captureFile = null;       
        #endregion
    }
}
