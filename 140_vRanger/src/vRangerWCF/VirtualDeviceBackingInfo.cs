namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDeviceBackingInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VirtualDeviceBackingInfo : DynamicData {
    }
}
