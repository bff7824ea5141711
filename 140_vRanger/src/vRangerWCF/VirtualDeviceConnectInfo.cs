namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDeviceConnectInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VirtualDeviceConnectInfo : DynamicData {
        
        private bool allowGuestControlFieldField;
        
        private bool connectedFieldField;
        
        private bool startConnectedFieldField;
        
        private string statusFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool allowGuestControlField {
            get {
                return this.allowGuestControlFieldField;
            }
            set {
                if ((this.allowGuestControlFieldField.Equals(value) != true)) {
                    this.allowGuestControlFieldField = value;
                    this.RaisePropertyChanged("allowGuestControlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool connectedField {
            get {
                return this.connectedFieldField;
            }
            set {
                if ((this.connectedFieldField.Equals(value) != true)) {
                    this.connectedFieldField = value;
                    this.RaisePropertyChanged("connectedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool startConnectedField {
            get {
                return this.startConnectedFieldField;
            }
            set {
                if ((this.startConnectedFieldField.Equals(value) != true)) {
                    this.startConnectedFieldField = value;
                    this.RaisePropertyChanged("startConnectedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string statusField {
            get {
                return this.statusFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.statusFieldField, value) != true)) {
                    this.statusFieldField = value;
                    this.RaisePropertyChanged("statusField");
                }
            }
        }
    }
}
