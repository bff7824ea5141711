namespace Selrifen.Rubrik.Api
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    /// Minimum version: 5.0. Summary object for VMware VM mount.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmwareVmMountSummaryV1 
    {
        /// <summary>
        /// Format: ^VirtualMachine:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}_[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Cluster mount identifier that is to be requested to list a mount.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// Value of snapshot date of the the mount. Default date-time format is 'ISO 8601' in 'UTC'. Example 'YYYY-MM-DDTHH:mm:ss.SSSZ'.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotDate", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset SnapshotDate { get; set; }

        /// <summary>
        /// Format: ^VirtualMachine:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}(A-)?_[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Cluster VM identifier of the  virtual machine that is mounted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vmId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmId { get; set; }

        /// <summary>
        /// Format: ^VirtualMachine:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}(A-)?_[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Identifier returned by vSphere for the mounted VM and will not be found on the Rubrik cluster.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mountedVmId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MountedVmId { get; set; }

        /// <summary>
        /// Format: ^HostRef:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Cluster ID of the host that the VM was mounted to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }

        /// <summary>
        /// Value to represent if the mount is ready for IO operations. Optional. When a user sets this property to true, the VM is mounted and the mounted VM boolean status is true. When a user does not set is property to true, the VM mounted and mounted VM boolean status is pending. The tasks are: Rubrik mounts datastore, vCenter registers VM, vCenter powers on VM, VMware tools running, and Rubrik mount is successful and VM is online. When a user sets this property to false, the VM is mounted and the mounted VM boolean status is false. Default is false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isReady", Required = Newtonsoft.Json.Required.Always)]
        public bool IsReady { get; set; }

        /// <summary>
        /// Format: ^MountVmwareVirtualMachine:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Identifier of the POST /vmware/vm_enhanced/snapshot/{vm_uuid}/mount request.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mountRequestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MountRequestId { get; set; }

        /// <summary>
        /// Format: ^UnmountVmwareVirtualMachine:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Identifier of the DELETE /vmware/vm_enhanced/snapshot/{snapshot_uuid}/mount/{mounted_vm_uuid}.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unmountRequestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UnmountRequestId { get; set; }

        /// <summary>
        /// NOTE: This is deprecated. Use the instantMount field instead. Name of the datastore.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("datastoreName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DatastoreName { get; set; }

        /// <summary>
        /// NOTE: This is deprecated. Use the instantMount field instead. Value to represent if the mount has created the datastore. This field is deprecated from the 'VmwareVmMountSummaryV1' object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("datastoreReady", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DatastoreReady { get; set; }

        /// <summary>
        /// NOTE: This field was deprecated in CDM 8.0. Use the datastoreMount field instead. Value to represent if the mount was datastore only.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("createDatastoreOnlyMount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CreateDatastoreOnlyMount { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static VmwareVmMountSummaryV1 FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VmwareVmMountSummaryV1>(data);
        }
    }
}

#pragma warning restore
