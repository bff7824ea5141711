using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace vRanger.vRangerWCF
{


    /// <summary>
    /// Backup Task
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "VMBackupTask", Namespace = "http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService.Backup", IsReference = true)]
    [SerializableAttribute()]
    public class VMBackupTask : vRanger.vRangerWCF.Task
    {

        [OptionalFieldAttribute()]
        private System.Guid DestinationRepositoryIdField;

        [OptionalFieldAttribute()]
        private string DestinationRepositoryNameField;

        [OptionalFieldAttribute()]
        private System.Guid SavePointIdField;

        [OptionalFieldAttribute()]
        private System.Guid SourceConnectionIdField;

        [OptionalFieldAttribute()]
        private string SourceConnectionNameField;

        /// <summary>
        /// Destination Repository Id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid DestinationRepositoryId
        {
            get
            {
                return this.DestinationRepositoryIdField;
            }
            set
            {
                if ((this.DestinationRepositoryIdField.Equals(value) != true))
                {
                    this.DestinationRepositoryIdField = value;
                    this.RaisePropertyChanged("DestinationRepositoryId");
                }
            }
        }

        /// <summary>
        /// Destination Repository Name
        /// </summary>
        [DataMemberAttribute()]
        public string DestinationRepositoryName
        {
            get
            {
                return this.DestinationRepositoryNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DestinationRepositoryNameField, value) != true))
                {
                    this.DestinationRepositoryNameField = value;
                    this.RaisePropertyChanged("DestinationRepositoryName");
                }
            }
        }

        /// <summary>
        /// Save Point Id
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

        /// <summary>
        /// Source Connection Id
        /// </summary>
        [DataMemberAttribute()]
        public System.Guid SourceConnectionId
        {
            get
            {
                return this.SourceConnectionIdField;
            }
            set
            {
                if ((this.SourceConnectionIdField.Equals(value) != true))
                {
                    this.SourceConnectionIdField = value;
                    this.RaisePropertyChanged("SourceConnectionId");
                }
            }
        }

        /// <summary>
        /// Source Connection Name
        /// </summary>
        [DataMemberAttribute()]
        public string SourceConnectionName
        {
            get
            {
                return this.SourceConnectionNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SourceConnectionNameField, value) != true))
                {
                    this.SourceConnectionNameField = value;
                    this.RaisePropertyChanged("SourceConnectionName");
                }
            }
        }
    }
}
