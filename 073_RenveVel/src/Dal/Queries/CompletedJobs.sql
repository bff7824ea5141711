-- Completed jobs (RenveVel.Dto.CompletedJob): each job run that ended in the collection window
-- (@TimeFrom <= JobUTCEndTime < @TimeTo, both UTC), with its node, the server that ran it, its plan (name, product
-- and policy XML), its source and target data stores, its node group and the type of its destination device.
SELECT h.JobHistoryId, h.MasterJobId, h.JobId, h.JobType, h.JobStatus, h.JobMethod,
       h.JobUTCStartTime, h.JobUTCEndTime, h.ElapsedTime,
       h.SourceDataStoreUUID, sds.DataStoreName AS SourceDataStoreName,
       h.TargetDataStoreUUID, tds.DataStoreName AS TargetDataStoreName, h.TargetPlanUUID,
       n.FQDNNames, h.BackupDestination,
       s.HostName AS ServerHostName, s.HostType AS ServerHostType, s.OSDesc AS ServerOSDesc,
       n.HostId AS NodeHostId, n.HostType AS NodeHostType, n.HostName AS NodeHostName, n.OSType AS NodeOSType,
       n.OSDesc AS NodeOSDesc, n.ProtectionType AS NodeProtectionType, n.MachineType AS NodeMachineType,
       n.CloudType AS NodeCloudType, n.CloudRegion AS NodeCloudRegion, n.CloudNetwork AS NodeCloudNetwork,
       n.Description AS NodeDescription, n.AppStatus AS NodeAppStatus, n.VmType,
       h.BackupedDataSize, h.RawDataSize, h.ProtectedDataSize, h.SyncReadSize, h.NtfsVolumeSize, h.VirtualDiskProvisionSize,
       h.ThroughputMBPerMin,
       n.HypervVmName, n.HyperVisorName, n.VCenterName, n.ConversionProxyName,
       s.ProtectionType AS ServerProtectionType, s.MachineType AS ServerMachineType, h.ProductType,
       p.PlanName AS PolicyName, p.ProductType AS PolicyProductType, p.PolicyXML,
       h.GroupId, g.GroupName, h.GroupSession, h.Compression, h.Encryption, h.Comment, h.JobHostName,
       h.DeviceType AS deviceType, d.DeviceTypeDescription
FROM job_history h WITH (NOLOCK)
JOIN host n WITH (NOLOCK) ON n.HostId = h.NodeHostId
LEFT JOIN host s WITH (NOLOCK) ON s.HostId = h.ServerHostId
LEFT JOIN plan_policy p WITH (NOLOCK) ON p.PlanUUID = h.PlanUUID
LEFT JOIN data_store sds WITH (NOLOCK) ON sds.DataStoreUUID = h.SourceDataStoreUUID
LEFT JOIN data_store tds WITH (NOLOCK) ON tds.DataStoreUUID = h.TargetDataStoreUUID
LEFT JOIN node_group g WITH (NOLOCK) ON g.GroupId = h.GroupId
LEFT JOIN device_type d WITH (NOLOCK) ON d.DeviceType = h.DeviceType
WHERE h.JobUTCEndTime >= @TimeFrom AND h.JobUTCEndTime < @TimeTo
ORDER BY h.JobUTCEndTime, h.JobHistoryId
