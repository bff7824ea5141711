namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VAppIPAssignmentInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VAppIPAssignmentInfo : DynamicData {
        
        private string ipAllocationPolicyFieldField;
        
        private string ipProtocolFieldField;
        
        private string[] supportedAllocationSchemeFieldField;
        
        private string[] supportedIpProtocolFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ipAllocationPolicyField {
            get {
                return this.ipAllocationPolicyFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ipAllocationPolicyFieldField, value) != true)) {
                    this.ipAllocationPolicyFieldField = value;
                    this.RaisePropertyChanged("ipAllocationPolicyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ipProtocolField {
            get {
                return this.ipProtocolFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ipProtocolFieldField, value) != true)) {
                    this.ipProtocolFieldField = value;
                    this.RaisePropertyChanged("ipProtocolField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] supportedAllocationSchemeField {
            get {
                return this.supportedAllocationSchemeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.supportedAllocationSchemeFieldField, value) != true)) {
                    this.supportedAllocationSchemeFieldField = value;
                    this.RaisePropertyChanged("supportedAllocationSchemeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] supportedIpProtocolField {
            get {
                return this.supportedIpProtocolFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.supportedIpProtocolFieldField, value) != true)) {
                    this.supportedIpProtocolFieldField = value;
                    this.RaisePropertyChanged("supportedIpProtocolField");
                }
            }
        }
    }
}
