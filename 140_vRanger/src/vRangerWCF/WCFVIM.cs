namespace vRanger.vRangerWCF
{
    using System.Runtime.Serialization;
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineNetworkShaperInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    [System.SerializableAttribute()]
    public class VirtualMachineNetworkShaperInfo1 : DynamicData1 {
        
        private long averageBpsFieldField;
        
        private bool averageBpsFieldSpecifiedField;
        
        private long burstSizeFieldField;
        
        private bool burstSizeFieldSpecifiedField;
        
        private bool enabledFieldField;
        
        private bool enabledFieldSpecifiedField;
        
        private long peakBpsFieldField;
        
        private bool peakBpsFieldSpecifiedField;
        
        public VirtualMachineNetworkShaperInfo1() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long averageBpsField {
            get {
                return this.averageBpsFieldField;
            }
            set {
                if ((this.averageBpsFieldField.Equals(value) != true)) {
                    this.averageBpsFieldField = value;
                    this.RaisePropertyChanged("averageBpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool averageBpsFieldSpecified {
            get {
                return this.averageBpsFieldSpecifiedField;
            }
            set {
                if ((this.averageBpsFieldSpecifiedField.Equals(value) != true)) {
                    this.averageBpsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("averageBpsFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long burstSizeField {
            get {
                return this.burstSizeFieldField;
            }
            set {
                if ((this.burstSizeFieldField.Equals(value) != true)) {
                    this.burstSizeFieldField = value;
                    this.RaisePropertyChanged("burstSizeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool burstSizeFieldSpecified {
            get {
                return this.burstSizeFieldSpecifiedField;
            }
            set {
                if ((this.burstSizeFieldSpecifiedField.Equals(value) != true)) {
                    this.burstSizeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("burstSizeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enabledField {
            get {
                return this.enabledFieldField;
            }
            set {
                if ((this.enabledFieldField.Equals(value) != true)) {
                    this.enabledFieldField = value;
                    this.RaisePropertyChanged("enabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enabledFieldSpecified {
            get {
                return this.enabledFieldSpecifiedField;
            }
            set {
                if ((this.enabledFieldSpecifiedField.Equals(value) != true)) {
                    this.enabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long peakBpsField {
            get {
                return this.peakBpsFieldField;
            }
            set {
                if ((this.peakBpsFieldField.Equals(value) != true)) {
                    this.peakBpsFieldField = value;
                    this.RaisePropertyChanged("peakBpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool peakBpsFieldSpecified {
            get {
                return this.peakBpsFieldSpecifiedField;
            }
            set {
                if ((this.peakBpsFieldSpecifiedField.Equals(value) != true)) {
                    this.peakBpsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("peakBpsFieldSpecified");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ToolsConfigInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    [System.SerializableAttribute()]
    public class ToolsConfigInfo1 : DynamicData1 {
        
        private bool afterPowerOnFieldField;
        
        private bool afterPowerOnFieldSpecifiedField;
        
        private bool afterResumeFieldField;
        
        private bool afterResumeFieldSpecifiedField;
        
        private bool beforeGuestRebootFieldField;
        
        private bool beforeGuestRebootFieldSpecifiedField;
        
        private bool beforeGuestShutdownFieldField;
        
        private bool beforeGuestShutdownFieldSpecifiedField;
        
        private bool beforeGuestStandbyFieldField;
        
        private bool beforeGuestStandbyFieldSpecifiedField;
        
        private int toolsVersionFieldField;
        
        private bool toolsVersionFieldSpecifiedField;
        
        public ToolsConfigInfo1() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterPowerOnField {
            get {
                return this.afterPowerOnFieldField;
            }
            set {
                if ((this.afterPowerOnFieldField.Equals(value) != true)) {
                    this.afterPowerOnFieldField = value;
                    this.RaisePropertyChanged("afterPowerOnField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterPowerOnFieldSpecified {
            get {
                return this.afterPowerOnFieldSpecifiedField;
            }
            set {
                if ((this.afterPowerOnFieldSpecifiedField.Equals(value) != true)) {
                    this.afterPowerOnFieldSpecifiedField = value;
                    this.RaisePropertyChanged("afterPowerOnFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterResumeField {
            get {
                return this.afterResumeFieldField;
            }
            set {
                if ((this.afterResumeFieldField.Equals(value) != true)) {
                    this.afterResumeFieldField = value;
                    this.RaisePropertyChanged("afterResumeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterResumeFieldSpecified {
            get {
                return this.afterResumeFieldSpecifiedField;
            }
            set {
                if ((this.afterResumeFieldSpecifiedField.Equals(value) != true)) {
                    this.afterResumeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("afterResumeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestRebootField {
            get {
                return this.beforeGuestRebootFieldField;
            }
            set {
                if ((this.beforeGuestRebootFieldField.Equals(value) != true)) {
                    this.beforeGuestRebootFieldField = value;
                    this.RaisePropertyChanged("beforeGuestRebootField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestRebootFieldSpecified {
            get {
                return this.beforeGuestRebootFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestRebootFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestRebootFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestRebootFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestShutdownField {
            get {
                return this.beforeGuestShutdownFieldField;
            }
            set {
                if ((this.beforeGuestShutdownFieldField.Equals(value) != true)) {
                    this.beforeGuestShutdownFieldField = value;
                    this.RaisePropertyChanged("beforeGuestShutdownField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestShutdownFieldSpecified {
            get {
                return this.beforeGuestShutdownFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestShutdownFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestShutdownFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestShutdownFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestStandbyField {
            get {
                return this.beforeGuestStandbyFieldField;
            }
            set {
                if ((this.beforeGuestStandbyFieldField.Equals(value) != true)) {
                    this.beforeGuestStandbyFieldField = value;
                    this.RaisePropertyChanged("beforeGuestStandbyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestStandbyFieldSpecified {
            get {
                return this.beforeGuestStandbyFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestStandbyFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestStandbyFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestStandbyFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int toolsVersionField {
            get {
                return this.toolsVersionFieldField;
            }
            set {
                if ((this.toolsVersionFieldField.Equals(value) != true)) {
                    this.toolsVersionFieldField = value;
                    this.RaisePropertyChanged("toolsVersionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool toolsVersionFieldSpecified {
            get {
                return this.toolsVersionFieldSpecifiedField;
            }
            set {
                if ((this.toolsVersionFieldSpecifiedField.Equals(value) != true)) {
                    this.toolsVersionFieldSpecifiedField = value;
                    this.RaisePropertyChanged("toolsVersionFieldSpecified");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class VAPIHostClient : System.ServiceModel.DuplexClientBase<IVAPIHost>, IVAPIHost {
        
        public VAPIHostClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public VAPIHostClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public VAPIHostClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public VAPIHostClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public VAPIHostClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public void Mount(string varFileUuid, string varFilePath, Repository repo, string repoPassword) {
            base.Channel.Mount(varFileUuid, varFilePath, repo, repoPassword);
        }
        
        public void Unmount(string varFileUuid) {
            base.Channel.Unmount(varFileUuid);
        }
        
        public void Subscribe() {
            base.Channel.Subscribe();
        }
        
        public void Unsubscribe() {
            base.Channel.Unsubscribe();
        }
        
        public JobTemplate AddReplicationJob(string name, string description, VMEntity jobentity, ReplicationTypes type, HostEntity targetHost, string replicateName, string[] adapterMapping, string primaryDatastore, string[] targetDatastores, Schedule schedule, string[] notificationList, ReplicationFlags flags, bool runJobNow) {
            return base.Channel.AddReplicationJob(name, description, jobentity, type, targetHost, replicateName, adapterMapping, primaryDatastore, targetDatastores, schedule, notificationList, flags, runJobNow);
        }
        
        public bool CancelJob(System.Guid jobIds) {
            return base.Channel.CancelJob(jobIds);
        }
        
        public bool DisableJobs(System.Guid[] jobIds) {
            return base.Channel.DisableJobs(jobIds);
        }
        
        public bool EnableJobs(System.Guid[] jobIds) {
            return base.Channel.EnableJobs(jobIds);
        }
        
        public Repository[] GetRepositories(RepositoryType type) {
            return base.Channel.GetRepositories(type);
        }
        
        public void AddSftpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, bool dedup, int blocksize, bool compress, ImportOptions importoption) {
            base.Channel.AddSftpRepository(name, description, host, port, targetDirectory, userName, password, timeout, overwrite, encryption, encryptionpassword, dedup, blocksize, compress, importoption);
        }
        
        public void AddCifsRepository(string name, string description, string host, string shareName, string targetDirectory, string domain, string userName, string password, bool overwrite, bool encryption, string encryptionpassword, bool dedup, int blocksize, bool compress, ImportOptions importoption) {
            base.Channel.AddCifsRepository(name, description, host, shareName, targetDirectory, domain, userName, password, overwrite, encryption, encryptionpassword, dedup, blocksize, compress, importoption);
        }
        
        public void AddFtpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, bool dedup, int blocksize, bool compress, ImportOptions importoption) {
            base.Channel.AddFtpRepository(name, description, host, port, targetDirectory, userName, password, timeout, overwrite, encryption, encryptionpassword, dedup, blocksize, compress, importoption);
        }
        
        public void AddNfsRepository(string name, string description, string host, string exportDirectory, string targetDirectory, bool overwrite, bool encryption, string encryptionPassword, bool deduplication, int blocksize, bool compress, ImportOptions importoption) {
            base.Channel.AddNfsRepository(name, description, host, exportDirectory, targetDirectory, overwrite, encryption, encryptionPassword, deduplication, blocksize, compress, importoption);
        }
        
        public void AddS3Repository(string name, string description, string bucket, string awsAccessId, string accessKey, bool overwrite, bool encryption, string encryptionPassword, bool deduplication, int blocksize, bool compress, ImportOptions importoption) {
            base.Channel.AddS3Repository(name, description, bucket, awsAccessId, accessKey, overwrite, encryption, encryptionPassword, deduplication, blocksize, compress, importoption);
        }
        
        public Repository GetRepositoryById(System.Guid repoId) {
            return base.Channel.GetRepositoryById(repoId);
        }
        
        public void RemoveRepository(System.Guid repoID, bool removeSavePoints) {
            base.Channel.RemoveRepository(repoID, removeSavePoints);
        }
        
        public JobTemplate[] GetRepositoryJobs(System.Guid repoId) {
            return base.Channel.GetRepositoryJobs(repoId);
        }
        
        public SavePoint[] GetRepositorySavePoints(System.Guid repoId) {
            return base.Channel.GetRepositorySavePoints(repoId);
        }
        
        public ManifestFile GetSavePointManifest(System.Guid savepointId) {
            return base.Channel.GetSavePointManifest(savepointId);
        }
        
        public SavePoint[] GetRepositorySavePointsByTimeSpan(System.Guid repoId, System.DateTime startTime, System.DateTime endTime) {
            return base.Channel.GetRepositorySavePointsByTimeSpan(repoId, startTime, endTime);
        }
        
        public SavePointDTO GetSavePointFromManifestRepository(string manifest, string username, string password, string encryptionpassword) {
            return base.Channel.GetSavePointFromManifestRepository(manifest, username, password, encryptionpassword);
        }
        
        public void UpdateRepoCredentials(System.Guid repoId, string userName, string userPassword, string key) {
            base.Channel.UpdateRepoCredentials(repoId, userName, userPassword, key);
        }
        
        public bool ManifestHasKey(ManifestFileDTO manifestFileDTO) {
            return base.Channel.ManifestHasKey(manifestFileDTO);
        }
        
        public void RemoveSavePoints(SavePoint[] savePoints) {
            base.Channel.RemoveSavePoints(savePoints);
        }
        
        public bool CheckSavePoint(System.Guid repoId, System.Guid uuid, string relPath) {
            return base.Channel.CheckSavePoint(repoId, uuid, relPath);
        }
        
        public bool DeleteCatalog(System.Guid[] savePointIds) {
            return base.Channel.DeleteCatalog(savePointIds);
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, bool> GetCatalogStatus(System.Guid[] savepointIds) {
            return base.Channel.GetCatalogStatus(savepointIds);
        }
        
        public CatalogSearch[] CatalogSearch(string searchText, Repository[] repos, VMEntity[] VMs) {
            return base.Channel.CatalogSearch(searchText, repos, VMs);
        }
        
        public ConfigOptionsBase GetConfigOptions(ConfigOptionsTypes1 type) {
            return base.Channel.GetConfigOptions(type);
        }
        
        public ConfigOptionsAddressBook[] GetAddressBook() {
            return base.Channel.GetAddressBook();
        }
        
        public void SetTaskTimeout(int timeout) {
            base.Channel.SetTaskTimeout(timeout);
        }
        
        public void SetResources(int maxtasksvRanger, int maxtasksLUN, int maxtaskHost, int maxtasksRepo, int maxtasksLocal) {
            base.Channel.SetResources(maxtasksvRanger, maxtasksLUN, maxtaskHost, maxtasksRepo, maxtasksLocal);
        }
        
        public void SetCataloging(bool catalog) {
            base.Channel.SetCataloging(catalog);
        }
        
        public void SetLinuxFLR(string host, string password) {
            base.Channel.SetLinuxFLR(host, password);
        }
        
        public void SetSpaceonHost(int minSpace) {
            base.Channel.SetSpaceonHost(minSpace);
        }
        
        public void SetMailServer(string SMTPServer, int port, string fromEmail) {
            base.Channel.SetMailServer(SMTPServer, port, fromEmail);
        }
        
        public void AddEmail(string name, string email) {
            base.Channel.AddEmail(name, email);
        }
        
        public void SetLinuxVirtualApplianceInfo(LinuxFLRConfig config) {
            base.Channel.SetLinuxVirtualApplianceInfo(config);
        }
        
        public void InjectToolsToVirtualAppliance(LinuxFLRConfig config) {
            base.Channel.InjectToolsToVirtualAppliance(config);
        }
        
        public string GetVirtualApplianceSharePath() {
            return base.Channel.GetVirtualApplianceSharePath();
        }
        
        public void AddEsxHost(string host, string user, string password, string rootPassword, int sshPort, int sdkPort, bool createUser, bool openPort) {
            base.Channel.AddEsxHost(host, user, password, rootPassword, sshPort, sdkPort, createUser, openPort);
        }
        
        public void AddVirtualCenter(string host, string user, string password, int sdkPort, bool openPort) {
            base.Channel.AddVirtualCenter(host, user, password, sdkPort, openPort);
        }
        
        public void RemoveConnection(string host) {
            base.Channel.RemoveConnection(host);
        }
        
        public Connection[] GetConnections(ConnectableType connectableType) {
            return base.Channel.GetConnections(connectableType);
        }
        
        public Connection GetConnectionByName(string name) {
            return base.Channel.GetConnectionByName(name);
        }
        
        public Entity[] GetInventoryEntitiesByType(EntityType entityType) {
            return base.Channel.GetInventoryEntitiesByType(entityType);
        }
        
        public HostEntity GetHostById(string virtualizationObjectRefId) {
            return base.Channel.GetHostById(virtualizationObjectRefId);
        }
        
        public void RefreshInventory() {
            base.Channel.RefreshInventory();
        }
        
        public VMDisks[] GetVMDisksForVMList(VMEntity[] vmList) {
            return base.Channel.GetVMDisksForVMList(vmList);
        }
                
        public Network[] GetNetworksForHost(HostEntity host) {
            return base.Channel.GetNetworksForHost(host);
        }
        
        public Datastore[] GetDatastoresForHost(HostEntity host) {
            return base.Channel.GetDatastoresForHost(host);
        }
        
        public void SetCBTonVM(VMEntity vm, bool enableCBT) {
            base.Channel.SetCBTonVM(vm, enableCBT);
        }
        
        public BackupGroupEntity[] GetBackupGroups() {
            return base.Channel.GetBackupGroups();
        }
        
        public void AddBackupGroup(string name) {
            base.Channel.AddBackupGroup(name);
        }
        
        public void AddBackupGroupMembers(System.Guid BackupGroupId, Entity member) {
            base.Channel.AddBackupGroupMembers(BackupGroupId, member);
        }
        
        public void RemoveBackupGroup(System.Guid BackupGroupId) {
            base.Channel.RemoveBackupGroup(BackupGroupId);
        }
        
        public void RemoveBackupGroupMembers(System.Guid BackupGroupId, Entity member) {
            base.Channel.RemoveBackupGroupMembers(BackupGroupId, member);
        }
        
        public void RunJobNow(System.Guid[] jobId) {
            base.Channel.RunJobNow(jobId);
        }
        
        public System.Guid TestReplicationFailover(System.Guid jobTemplateId) {
            return base.Channel.TestReplicationFailover(jobTemplateId);
        }
        
        public void ResumeTestReplicationFailover(System.Guid taskId) {
            base.Channel.ResumeTestReplicationFailover(taskId);
        }
        
        public void ReplicationFailover(System.Guid jobTemplateId, bool sync) {
            base.Channel.ReplicationFailover(jobTemplateId, sync);
        }
        
        public Job[] GetJobs(System.DateTime startTime, System.DateTime endTime, JobStateType jobState) {
            return base.Channel.GetJobs(startTime, endTime, jobState);
        }
        
        public Job[] GetJobsByTemplateIds(System.Guid[] jobTemplateIDs) {
            return base.Channel.GetJobsByTemplateIds(jobTemplateIDs);
        }
        
        public void RemoveJobTemplate(System.Guid templateId) {
            base.Channel.RemoveJobTemplate(templateId);
        }
        
        public JobTemplate[] GetJobTemplates(JobType jobType, bool thin) {
            return base.Channel.GetJobTemplates(jobType, thin);
        }
        
        public JobTemplate GetJobTemplateById(string templateId) {
            return base.Channel.GetJobTemplateById(templateId);
        }
        
        public JobTemplate GetJobTemplateByVersionId(string templateId, JobType type) {
            return base.Channel.GetJobTemplateByVersionId(templateId, type);
        }
        
        public JobTemplate[] GetJobTemplatesByInventoryIds(string[] virtualizationObjectRefIDs) {
            return base.Channel.GetJobTemplatesByInventoryIds(virtualizationObjectRefIDs);
        }
        
        public System.Guid GetCurrentTemplateVersionId(System.Guid templateVersionId) {
            return base.Channel.GetCurrentTemplateVersionId(templateVersionId);
        }
        
        public System.Guid SaveJobTemplates(JobTemplate[] jobTemplates) {
            return base.Channel.SaveJobTemplates(jobTemplates);
        }
        
        public JobTemplate AddBackupGroupBackupJob(string name, string description, Entity jobEntity, string BackupGroupID, string[] excludedVM, int[] includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow) {
            return base.Channel.AddBackupGroupBackupJob(name, description, jobEntity, BackupGroupID, excludedVM, includedDisks, repository, schedule, flags, retentionPolicySavePoints, spaceSavingTechnologyType, spaceSavingCountThreshold, spaceSavingPercentSizeThreshold, notificationList, runJobNow);
        }
        
        public JobTemplate AddBackupJob(string name, string description, Entity jobEntity, string[] excludedVM, int[] includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow) {
            return base.Channel.AddBackupJob(name, description, jobEntity, excludedVM, includedDisks, repository, schedule, flags, retentionPolicySavePoints, spaceSavingTechnologyType, spaceSavingCountThreshold, spaceSavingPercentSizeThreshold, notificationList, runJobNow);
        }
        
        public JobTemplate AddRestoreJob(string name, string description, SavePoint savepoint, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, Schedule schedule, RestoreFlags flags, string[] notificationList, bool runJobNow) {
            return base.Channel.AddRestoreJob(name, description, savepoint, VMName, targetHost, primaryDatastore, diskDatastores, skipDisks, adapterMapping, skipAdapters, schedule, flags, notificationList, runJobNow);
        }
        
        public void UpdateRestoreJob(RestoreJobTemplate jobTemplate, SavePoint sp, string VMName, string targetHost, string primaryDatastore, string[] targetDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters) {
            base.Channel.UpdateRestoreJob(jobTemplate, sp, VMName, targetHost, primaryDatastore, targetDatastores, skipDisks, adapterMapping, skipAdapters);
        }
        
        public void UpdateReplicationJob(ReplicationJobTemplate jobTemplate, HostEntity targetHost, string[] adapterMapping, string primaryDatastore, string[] targetDatastores) {
            base.Channel.UpdateReplicationJob(jobTemplate, targetHost, adapterMapping, primaryDatastore, targetDatastores);
        }
        
        public JobTemplate AddRestorefromManifestJob(string manifest, string username, string password, string encryptionpassword, string name, string description, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, Schedule schedule, RestoreFlags flags, string[] notificationList, bool runJobNow) {
            return base.Channel.AddRestorefromManifestJob(manifest, username, password, encryptionpassword, name, description, VMName, targetHost, primaryDatastore, diskDatastores, skipDisks, adapterMapping, skipAdapters, schedule, flags, notificationList, runJobNow);
        }
    }
}
