namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Description", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class Description : DynamicData {
        
        private string labelFieldField;
        
        private string summaryFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string labelField {
            get {
                return this.labelFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.labelFieldField, value) != true)) {
                    this.labelFieldField = value;
                    this.RaisePropertyChanged("labelField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string summaryField {
            get {
                return this.summaryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.summaryFieldField, value) != true)) {
                    this.summaryFieldField = value;
                    this.RaisePropertyChanged("summaryField");
                }
            }
        }
    }
}
