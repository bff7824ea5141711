namespace AzureREST.Api.ResponseModels
{
    /// <summary>
    /// One virtual machine row of a Resource Graph query (GetGraphVMResourcesRsp.data). id is the VM's
    /// resource id, which protected items name as their virtualMachineId.
    /// </summary>
    public class GraphVirtualMachineDataDto
    {
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string location { get; set; }
        public string resourceGroup { get; set; }
        public string subscriptionId { get; set; }
        public VmPlan plan { get; set; }
        public VmTags tags { get; set; }
        public VmProperties properties { get; set; }
    }
}
