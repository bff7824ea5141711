namespace vRanger.vRangerWCF {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="vRangerWCF.IVAPIHost", CallbackContract=typeof(IVAPIHostCallback))]
    public interface IVAPIHost {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/Mount", ReplyAction="http://tempuri.org/IVAPIHost/MountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/MountVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void Mount(string varFileUuid, string varFilePath, vRanger.vRangerWCF.Repository repo, string repoPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/Unmount", ReplyAction="http://tempuri.org/IVAPIHost/UnmountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UnmountVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void Unmount(string varFileUuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/Subscribe", ReplyAction="http://tempuri.org/IVAPIHost/SubscribeResponse")]
        void Subscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/Unsubscribe", ReplyAction="http://tempuri.org/IVAPIHost/UnsubscribeResponse")]
        void Unsubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddReplicationJob", ReplyAction="http://tempuri.org/IVAPIHost/AddReplicationJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddReplicationJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate AddReplicationJob(string name, string description, vRanger.vRangerWCF.VMEntity jobentity, vRanger.vRangerWCF.ReplicationTypes type, vRanger.vRangerWCF.HostEntity targetHost, string replicateName, string[] adapterMapping, string primaryDatastore, string[] targetDatastores, vRanger.vRangerWCF.Schedule schedule, string[] notificationList, vRanger.vRangerWCF.ReplicationFlags flags, bool runJobNow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/CancelJob", ReplyAction="http://tempuri.org/IVAPIHost/CancelJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/CancelJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        bool CancelJob(System.Guid jobIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/DisableJobs", ReplyAction="http://tempuri.org/IVAPIHost/DisableJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/DisableJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        bool DisableJobs(System.Guid[] jobIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/EnableJobs", ReplyAction="http://tempuri.org/IVAPIHost/EnableJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/EnableJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        bool EnableJobs(System.Guid[] jobIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositories", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoriesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Repository[] GetRepositories(vRanger.vRangerWCF.RepositoryType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddSftpRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddSftpRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddSftpRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddSftpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, bool dedup, int blocksize, bool compress, vRanger.vRangerWCF.ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddCifsRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddCifsRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddCifsRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddCifsRepository(string name, string description, string host, string shareName, string targetDirectory, string domain, string userName, string password, bool overwrite, bool encryption, string encryptionpassword, bool dedup, int blocksize, bool compress, vRanger.vRangerWCF.ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddFtpRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddFtpRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddFtpRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddFtpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, bool dedup, int blocksize, bool compress, vRanger.vRangerWCF.ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddNfsRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddNfsRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddNfsRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddNfsRepository(string name, string description, string host, string exportDirectory, string targetDirectory, bool overwrite, bool encryption, string encryptionPassword, bool deduplication, int blocksize, bool compress, vRanger.vRangerWCF.ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddS3Repository", ReplyAction="http://tempuri.org/IVAPIHost/AddS3RepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddS3RepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddS3Repository(string name, string description, string bucket, string awsAccessId, string accessKey, bool overwrite, bool encryption, string encryptionPassword, bool deduplication, int blocksize, bool compress, vRanger.vRangerWCF.ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositoryById", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoryByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoryByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Repository GetRepositoryById(System.Guid repoId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveRepository", ReplyAction="http://tempuri.org/IVAPIHost/RemoveRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RemoveRepository(System.Guid repoID, bool removeSavePoints);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositoryJobs", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoryJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoryJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate[] GetRepositoryJobs(System.Guid repoId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositorySavePoints", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositorySavePointsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositorySavePointsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.SavePoint[] GetRepositorySavePoints(System.Guid repoId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetSavePointManifest", ReplyAction="http://tempuri.org/IVAPIHost/GetSavePointManifestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetSavePointManifestVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.ManifestFile GetSavePointManifest(System.Guid savepointId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositorySavePointsByTimeSpan", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositorySavePointsByTimeSpanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositorySavePointsByTimeSpanVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.SavePoint[] GetRepositorySavePointsByTimeSpan(System.Guid repoId, System.DateTime startTime, System.DateTime endTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetSavePointFromManifestRepository", ReplyAction="http://tempuri.org/IVAPIHost/GetSavePointFromManifestRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetSavePointFromManifestRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.SavePointDTO GetSavePointFromManifestRepository(string manifest, string username, string password, string encryptionpassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateRepoCredentials", ReplyAction="http://tempuri.org/IVAPIHost/UpdateRepoCredentialsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateRepoCredentialsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void UpdateRepoCredentials(System.Guid repoId, string userName, string userPassword, string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/ManifestHasKey", ReplyAction="http://tempuri.org/IVAPIHost/ManifestHasKeyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/ManifestHasKeyVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        bool ManifestHasKey(vRanger.vRangerWCF.ManifestFileDTO manifestFileDTO);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveSavePoints", ReplyAction="http://tempuri.org/IVAPIHost/RemoveSavePointsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveSavePointsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RemoveSavePoints(vRanger.vRangerWCF.SavePoint[] savePoints);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/CheckSavePoint", ReplyAction="http://tempuri.org/IVAPIHost/CheckSavePointResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/CheckSavePointVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        bool CheckSavePoint(System.Guid repoId, System.Guid uuid, string relPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/DeleteCatalog", ReplyAction="http://tempuri.org/IVAPIHost/DeleteCatalogResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/DeleteCatalogVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        bool DeleteCatalog(System.Guid[] savePointIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetCatalogStatus", ReplyAction="http://tempuri.org/IVAPIHost/GetCatalogStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetCatalogStatusVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        System.Collections.Generic.Dictionary<System.Guid, bool> GetCatalogStatus(System.Guid[] savepointIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/CatalogSearch", ReplyAction="http://tempuri.org/IVAPIHost/CatalogSearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/CatalogSearchVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.CatalogSearch[] CatalogSearch(string searchText, vRanger.vRangerWCF.Repository[] repos, vRanger.vRangerWCF.VMEntity[] VMs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetConfigOptions", ReplyAction="http://tempuri.org/IVAPIHost/GetConfigOptionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetConfigOptionsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.ConfigOptionsBase GetConfigOptions(vRanger.vRangerWCF.ConfigOptionsTypes1 type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetAddressBook", ReplyAction="http://tempuri.org/IVAPIHost/GetAddressBookResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetAddressBookVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.ConfigOptionsAddressBook[] GetAddressBook();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetTaskTimeout", ReplyAction="http://tempuri.org/IVAPIHost/SetTaskTimeoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetTaskTimeoutVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetTaskTimeout(int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetResources", ReplyAction="http://tempuri.org/IVAPIHost/SetResourcesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetResourcesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetResources(int maxtasksvRanger, int maxtasksLUN, int maxtaskHost, int maxtasksRepo, int maxtasksLocal);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetCataloging", ReplyAction="http://tempuri.org/IVAPIHost/SetCatalogingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetCatalogingVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetCataloging(bool catalog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetLinuxFLR", ReplyAction="http://tempuri.org/IVAPIHost/SetLinuxFLRResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetLinuxFLRVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetLinuxFLR(string host, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetSpaceonHost", ReplyAction="http://tempuri.org/IVAPIHost/SetSpaceonHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetSpaceonHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetSpaceonHost(int minSpace);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetMailServer", ReplyAction="http://tempuri.org/IVAPIHost/SetMailServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetMailServerVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetMailServer(string SMTPServer, int port, string fromEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddEmail", ReplyAction="http://tempuri.org/IVAPIHost/AddEmailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddEmailVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddEmail(string name, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetLinuxVirtualApplianceInfo", ReplyAction="http://tempuri.org/IVAPIHost/SetLinuxVirtualApplianceInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetLinuxVirtualApplianceInfoVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetLinuxVirtualApplianceInfo(vRanger.vRangerWCF.LinuxFLRConfig config);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/InjectToolsToVirtualAppliance", ReplyAction="http://tempuri.org/IVAPIHost/InjectToolsToVirtualApplianceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/InjectToolsToVirtualApplianceVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void InjectToolsToVirtualAppliance(vRanger.vRangerWCF.LinuxFLRConfig config);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceSharePath", ReplyAction="http://tempuri.org/IVAPIHost/GetVirtualApplianceSharePathResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceSharePathVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        string GetVirtualApplianceSharePath();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddEsxHost", ReplyAction="http://tempuri.org/IVAPIHost/AddEsxHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddEsxHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddEsxHost(string host, string user, string password, string rootPassword, int sshPort, int sdkPort, bool createUser, bool openPort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddVirtualCenter", ReplyAction="http://tempuri.org/IVAPIHost/AddVirtualCenterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddVirtualCenterVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddVirtualCenter(string host, string user, string password, int sdkPort, bool openPort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveConnection", ReplyAction="http://tempuri.org/IVAPIHost/RemoveConnectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveConnectionVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RemoveConnection(string host);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetConnections", ReplyAction="http://tempuri.org/IVAPIHost/GetConnectionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetConnectionsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Connection[] GetConnections(vRanger.vRangerWCF.ConnectableType connectableType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetConnectionByName", ReplyAction="http://tempuri.org/IVAPIHost/GetConnectionByNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetConnectionByNameVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Connection GetConnectionByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetInventoryEntitiesByType", ReplyAction="http://tempuri.org/IVAPIHost/GetInventoryEntitiesByTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetInventoryEntitiesByTypeVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Entity[] GetInventoryEntitiesByType(vRanger.vRangerWCF.EntityType entityType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetHostById", ReplyAction="http://tempuri.org/IVAPIHost/GetHostByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetHostByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.HostEntity GetHostById(string virtualizationObjectRefId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RefreshInventory", ReplyAction="http://tempuri.org/IVAPIHost/RefreshInventoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RefreshInventoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RefreshInventory();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetVMDisksForVMList", ReplyAction="http://tempuri.org/IVAPIHost/GetVMDisksForVMListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetVMDisksForVMListVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.VMDisks[] GetVMDisksForVMList(vRanger.vRangerWCF.VMEntity[] vmList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetNetworksForHost", ReplyAction="http://tempuri.org/IVAPIHost/GetNetworksForHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetNetworksForHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Network[] GetNetworksForHost(vRanger.vRangerWCF.HostEntity host);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetDatastoresForHost", ReplyAction="http://tempuri.org/IVAPIHost/GetDatastoresForHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetDatastoresForHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Datastore[] GetDatastoresForHost(vRanger.vRangerWCF.HostEntity host);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetCBTonVM", ReplyAction="http://tempuri.org/IVAPIHost/SetCBTonVMResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetCBTonVMVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void SetCBTonVM(vRanger.vRangerWCF.VMEntity vm, bool enableCBT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetBackupGroups", ReplyAction="http://tempuri.org/IVAPIHost/GetBackupGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetBackupGroupsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.BackupGroupEntity[] GetBackupGroups();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupGroup", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupGroupVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddBackupGroup(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupGroupMembers", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupGroupMembersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupGroupMembersVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void AddBackupGroupMembers(System.Guid BackupGroupId, vRanger.vRangerWCF.Entity member);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveBackupGroup", ReplyAction="http://tempuri.org/IVAPIHost/RemoveBackupGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveBackupGroupVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RemoveBackupGroup(System.Guid BackupGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveBackupGroupMembers", ReplyAction="http://tempuri.org/IVAPIHost/RemoveBackupGroupMembersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveBackupGroupMembersVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RemoveBackupGroupMembers(System.Guid BackupGroupId, vRanger.vRangerWCF.Entity member);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RunJobNow", ReplyAction="http://tempuri.org/IVAPIHost/RunJobNowResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RunJobNowVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RunJobNow(System.Guid[] jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/TestReplicationFailover", ReplyAction="http://tempuri.org/IVAPIHost/TestReplicationFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/TestReplicationFailoverVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        System.Guid TestReplicationFailover(System.Guid jobTemplateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/ResumeTestReplicationFailover", ReplyAction="http://tempuri.org/IVAPIHost/ResumeTestReplicationFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/ResumeTestReplicationFailoverVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void ResumeTestReplicationFailover(System.Guid taskId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/ReplicationFailover", ReplyAction="http://tempuri.org/IVAPIHost/ReplicationFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/ReplicationFailoverVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void ReplicationFailover(System.Guid jobTemplateId, bool sync);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobs", ReplyAction="http://tempuri.org/IVAPIHost/GetJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Job[] GetJobs(System.DateTime startTime, System.DateTime endTime, vRanger.vRangerWCF.JobStateType jobState);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobsByTemplateIds", ReplyAction="http://tempuri.org/IVAPIHost/GetJobsByTemplateIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobsByTemplateIdsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.Job[] GetJobsByTemplateIds(System.Guid[] jobTemplateIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveJobTemplate", ReplyAction="http://tempuri.org/IVAPIHost/RemoveJobTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveJobTemplateVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void RemoveJobTemplate(System.Guid templateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplates", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplatesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate[] GetJobTemplates(vRanger.vRangerWCF.JobType jobType, bool thin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplateById", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplateByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplateByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate GetJobTemplateById(string templateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplateByVersionId", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplateByVersionIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplateByVersionIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate GetJobTemplateByVersionId(string templateId, vRanger.vRangerWCF.JobType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplatesByInventoryIds", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplatesByInventoryIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplatesByInventoryIdsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate[] GetJobTemplatesByInventoryIds(string[] virtualizationObjectRefIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetCurrentTemplateVersionId", ReplyAction="http://tempuri.org/IVAPIHost/GetCurrentTemplateVersionIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetCurrentTemplateVersionIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        System.Guid GetCurrentTemplateVersionId(System.Guid templateVersionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SaveJobTemplates", ReplyAction="http://tempuri.org/IVAPIHost/SaveJobTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SaveJobTemplatesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        System.Guid SaveJobTemplates(vRanger.vRangerWCF.JobTemplate[] jobTemplates);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupGroupBackupJob", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupGroupBackupJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupGroupBackupJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate AddBackupGroupBackupJob(string name, string description, vRanger.vRangerWCF.Entity jobEntity, string BackupGroupID, string[] excludedVM, int[] includedDisks, vRanger.vRangerWCF.Repository repository, vRanger.vRangerWCF.Schedule schedule, vRanger.vRangerWCF.BackupFlags flags, int retentionPolicySavePoints, vRanger.vRangerWCF.SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupJob", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate AddBackupJob(string name, string description, vRanger.vRangerWCF.Entity jobEntity, string[] excludedVM, int[] includedDisks, vRanger.vRangerWCF.Repository repository, vRanger.vRangerWCF.Schedule schedule, vRanger.vRangerWCF.BackupFlags flags, int retentionPolicySavePoints, vRanger.vRangerWCF.SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddRestoreJob", ReplyAction="http://tempuri.org/IVAPIHost/AddRestoreJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddRestoreJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate AddRestoreJob(string name, string description, vRanger.vRangerWCF.SavePoint savepoint, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, vRanger.vRangerWCF.Schedule schedule, vRanger.vRangerWCF.RestoreFlags flags, string[] notificationList, bool runJobNow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateRestoreJob", ReplyAction="http://tempuri.org/IVAPIHost/UpdateRestoreJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateRestoreJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void UpdateRestoreJob(vRanger.vRangerWCF.RestoreJobTemplate jobTemplate, vRanger.vRangerWCF.SavePoint sp, string VMName, string targetHost, string primaryDatastore, string[] targetDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateReplicationJob", ReplyAction="http://tempuri.org/IVAPIHost/UpdateReplicationJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateReplicationJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        void UpdateReplicationJob(vRanger.vRangerWCF.ReplicationJobTemplate jobTemplate, vRanger.vRangerWCF.HostEntity targetHost, string[] adapterMapping, string primaryDatastore, string[] targetDatastores);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddRestorefromManifestJob", ReplyAction="http://tempuri.org/IVAPIHost/AddRestorefromManifestJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(vRanger.vRangerWCF.VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddRestorefromManifestJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common")]
        vRanger.vRangerWCF.JobTemplate AddRestorefromManifestJob(string manifest, string username, string password, string encryptionpassword, string name, string description, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, vRanger.vRangerWCF.Schedule schedule, vRanger.vRangerWCF.RestoreFlags flags, string[] notificationList, bool runJobNow);
    }
}
