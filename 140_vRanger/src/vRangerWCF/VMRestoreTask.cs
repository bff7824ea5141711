using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace vRanger.vRangerWCF
{


    /// <summary>
    /// Restore Task
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "VMRestoreTask", Namespace = "http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService.Restore", IsReference = true)]
    [SerializableAttribute()]
    public class VMRestoreTask : vRanger.vRangerWCF.Task
    {

        [OptionalFieldAttribute()]
        private System.Guid InventorySourceConnectionIdField;

        [OptionalFieldAttribute()]
        private string InventorySourceNameField;

        [OptionalFieldAttribute()]
        private System.Guid RepositoryIdField;

        [OptionalFieldAttribute()]
        private System.Guid SavePointIdField;

        /// <summary>
        /// Inventory source connection id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid InventorySourceConnectionId
        {
            get
            {
                return this.InventorySourceConnectionIdField;
            }
            set
            {
                if ((this.InventorySourceConnectionIdField.Equals(value) != true))
                {
                    this.InventorySourceConnectionIdField = value;
                    this.RaisePropertyChanged("InventorySourceConnectionId");
                }
            }
        }

        /// <summary>
        /// Inventory Source Name
        /// </summary>
        [DataMemberAttribute()]
        public string InventorySourceName
        {
            get
            {
                return this.InventorySourceNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.InventorySourceNameField, value) != true))
                {
                    this.InventorySourceNameField = value;
                    this.RaisePropertyChanged("InventorySourceName");
                }
            }
        }

        /// <summary>
        /// Repository Id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid RepositoryId
        {
            get
            {
                return this.RepositoryIdField;
            }
            set
            {
                if ((this.RepositoryIdField.Equals(value) != true))
                {
                    this.RepositoryIdField = value;
                    this.RaisePropertyChanged("RepositoryId");
                }
            }
        }

        /// <summary>
        /// Savepoint Id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid SavePointId
        {
            get
            {
                return this.SavePointIdField;
            }
            set
            {
                if ((this.SavePointIdField.Equals(value) != true))
                {
                    this.SavePointIdField = value;
                    this.RaisePropertyChanged("SavePointId");
                }
            }
        }
    }
}
