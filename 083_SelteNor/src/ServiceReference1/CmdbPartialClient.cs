namespace SelteNor.ServiceReference1
{
    /// <summary>
    /// The CmdbPartialClient entity represents CMDB Client in Selrifen Z Report Service.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CmdbPartialClient", Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public class CmdbPartialClient : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        [System.NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalField()]
        private int CmdbPartialClientIdField;
        [System.Runtime.Serialization.OptionalField()]
        private string CmdbPartialClientNameField;
        [System.Runtime.Serialization.OptionalField()]
        private string CmdbPartialClientNickNameField;
        [System.Runtime.Serialization.OptionalField()]
        private bool ManuallyMappedField;

        /// <summary>
        /// Handle data contract extensibility for the Client entity object to properly handle upgrades.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// Gets/sets the Client's IdField.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CmdbPartialClientId
        {
            get
            {
                return this.CmdbPartialClientIdField;
            }
            set
            {
                if ((this.CmdbPartialClientIdField.Equals(value) != true))
                {
                    this.CmdbPartialClientIdField = value;
                    this.RaisePropertyChanged("CmdbPartialClientId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the cmdbClientNameField.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CmdbPartialClientName
        {
            get
            {
                return this.CmdbPartialClientNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CmdbPartialClientNameField, value) != true))
                {
                    this.CmdbPartialClientNameField = value;
                    this.RaisePropertyChanged("CmdbPartialClientName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the CmdbPartialClientNickName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CmdbPartialClientNickName
        {
            get
            {
                return this.CmdbPartialClientNickNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CmdbPartialClientNickNameField, value) != true))
                {
                    this.CmdbPartialClientNickNameField = value;
                    this.RaisePropertyChanged("CmdbPartialClientNickName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the ManuallyMapped.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ManuallyMapped
        {
            get
            {
                return this.ManuallyMappedField;
            }
            set
            {
                if ((this.ManuallyMappedField.Equals(value) != true))
                {
                    this.ManuallyMappedField = value;
                    this.RaisePropertyChanged("ManuallyMapped");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
