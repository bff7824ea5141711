namespace SelteNor.ServiceReference1
{
    /// <summary>
    /// The SelrifenPartialClient entity represents Selrifen client in Selrifen Z Report Service.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "SelrifenPartialClient", Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public class SelrifenPartialClient : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        [System.NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalField()]
        private int SelrifenPartialClientIdField;
        [System.Runtime.Serialization.OptionalField()]
        private string SelrifenPartialClientNameField;
        [System.Runtime.Serialization.OptionalField()]
        private bool ManuallyMappedField;

        /// <summary>
        /// Handle data contract extensibility for the SelrifenPartialClient entity object to properly handle upgrades.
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
        /// Gets/sets the SelrifenPartialClient's IdField.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SelrifenPartialClientId
        {
            get
            {
                return this.SelrifenPartialClientIdField;
            }
            set
            {
                if ((this.SelrifenPartialClientIdField.Equals(value) != true))
                {
                    this.SelrifenPartialClientIdField = value;
                    this.RaisePropertyChanged("SelrifenPartialClientId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelrifenPartialClientName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelrifenPartialClientName
        {
            get
            {
                return this.SelrifenPartialClientNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SelrifenPartialClientNameField, value) != true))
                {
                    this.SelrifenPartialClientNameField = value;
                    this.RaisePropertyChanged("SelrifenPartialClientName");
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
