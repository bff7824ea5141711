using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace vRanger.vRangerWCF
{


    /// <summary>
    /// Task Status
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "TaskStatus", Namespace = "http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService", IsReference = true)]
    [SerializableAttribute()]
    public class TaskStatus : vRanger.vRangerWCF.Descriptor
    {

        [OptionalFieldAttribute()]
        private decimal ByteReadField;

        [OptionalFieldAttribute()]
        private decimal BytesReadPerSecondField;

        [OptionalFieldAttribute()]
        private decimal BytesWrittenField;

        [OptionalFieldAttribute()]
        private decimal BytesWrittenPerSecondField;

        [OptionalFieldAttribute()]
        private vRanger.vRangerWCF.TaskStatus[] ChildTasksField;

        [OptionalFieldAttribute()]
        private long DurationField;

        [OptionalFieldAttribute()]
        private System.DateTime EndTimeField;

        [OptionalFieldAttribute()]
        private string ErrorField;

        [OptionalFieldAttribute()]
        private string NameField;

        [OptionalFieldAttribute()]
        private decimal PercentCompleteField;

        [OptionalFieldAttribute()]
        private decimal SampleRateField;

        [OptionalFieldAttribute()]
        private System.DateTime StartTimeField;

        [OptionalFieldAttribute()]
        private vRanger.vRangerWCF.TaskStateType StateField;

        [OptionalFieldAttribute()]
        private vRanger.vRangerWCF.TaskStatusType StatusField;

        /// <summary>
        /// Bytes Read
        /// </summary>
        [DataMemberAttribute()]
        public decimal ByteRead
        {
            get
            {
                return this.ByteReadField;
            }
            set
            {
                if ((this.ByteReadField.Equals(value) != true))
                {
                    this.ByteReadField = value;
                    this.RaisePropertyChanged("ByteRead");
                }
            }
        }

        /// <summary>
        /// Bytes Read per Second
        /// </summary>
        [DataMemberAttribute()]
        public decimal BytesReadPerSecond
        {
            get
            {
                return this.BytesReadPerSecondField;
            }
            set
            {
                if ((this.BytesReadPerSecondField.Equals(value) != true))
                {
                    this.BytesReadPerSecondField = value;
                    this.RaisePropertyChanged("BytesReadPerSecond");
                }
            }
        }

        /// <summary>
        /// Bytes Written
        /// </summary>
        [DataMemberAttribute()]
        public decimal BytesWritten
        {
            get
            {
                return this.BytesWrittenField;
            }
            set
            {
                if ((this.BytesWrittenField.Equals(value) != true))
                {
                    this.BytesWrittenField = value;
                    this.RaisePropertyChanged("BytesWritten");
                }
            }
        }

        /// <summary>
        /// Bytes Written per Second
        /// </summary>
        [DataMemberAttribute()]
        public decimal BytesWrittenPerSecond
        {
            get
            {
                return this.BytesWrittenPerSecondField;
            }
            set
            {
                if ((this.BytesWrittenPerSecondField.Equals(value) != true))
                {
                    this.BytesWrittenPerSecondField = value;
                    this.RaisePropertyChanged("BytesWrittenPerSecond");
                }
            }
        }

        /// <summary>
        /// Child Tasks
        /// </summary>
        [DataMemberAttribute()]
        public vRanger.vRangerWCF.TaskStatus[] ChildTasks
        {
            get
            {
                return this.ChildTasksField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ChildTasksField, value) != true))
                {
                    this.ChildTasksField = value;
                    this.RaisePropertyChanged("ChildTasks");
                }
            }
        }

        /// <summary>
        /// Duration
        /// </summary>
        [DataMemberAttribute()]
        public long Duration
        {
            get
            {
                return this.DurationField;
            }
            set
            {
                if ((this.DurationField.Equals(value) != true))
                {
                    this.DurationField = value;
                    this.RaisePropertyChanged("Duration");
                }
            }
        }

        /// <summary>
        /// End Time
        /// </summary>
        [DataMemberAttribute()]
        public System.DateTime EndTime
        {
            get
            {
                return this.EndTimeField;
            }
            set
            {
                if ((this.EndTimeField.Equals(value) != true))
                {
                    this.EndTimeField = value;
                    this.RaisePropertyChanged("EndTime");
                }
            }
        }

        /// <summary>
        /// Error
        /// </summary>
        [DataMemberAttribute()]
        public string Error
        {
            get
            {
                return this.ErrorField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ErrorField, value) != true))
                {
                    this.ErrorField = value;
                    this.RaisePropertyChanged("Error");
                }
            }
        }

        /// <summary>
        /// Name of the Task
        /// </summary>
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.NameField, value) != true))
                {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Percent Complete
        /// </summary>
        [DataMemberAttribute()]
        public decimal PercentComplete
        {
            get
            {
                return this.PercentCompleteField;
            }
            set
            {
                if ((this.PercentCompleteField.Equals(value) != true))
                {
                    this.PercentCompleteField = value;
                    this.RaisePropertyChanged("PercentComplete");
                }
            }
        }

        /// <summary>
        /// Sample Rate
        /// </summary>
        [DataMemberAttribute()]
        public decimal SampleRate
        {
            get
            {
                return this.SampleRateField;
            }
            set
            {
                if ((this.SampleRateField.Equals(value) != true))
                {
                    this.SampleRateField = value;
                    this.RaisePropertyChanged("SampleRate");
                }
            }
        }

        /// <summary>
        /// Start Time
        /// </summary>
        [DataMemberAttribute()]
        public System.DateTime StartTime
        {
            get
            {
                return this.StartTimeField;
            }
            set
            {
                if ((this.StartTimeField.Equals(value) != true))
                {
                    this.StartTimeField = value;
                    this.RaisePropertyChanged("StartTime");
                }
            }
        }

        /// <summary>
        /// State of the Task
        /// </summary>
        [DataMemberAttribute()]
        public vRanger.vRangerWCF.TaskStateType State
        {
            get
            {
                return this.StateField;
            }
            set
            {
                if ((this.StateField.Equals(value) != true))
                {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Status of the Task
        /// </summary>
        [DataMemberAttribute()]
        public vRanger.vRangerWCF.TaskStatusType Status
        {
            get
            {
                return this.StatusField;
            }
            set
            {
                if ((this.StatusField.Equals(value) != true))
                {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
    }
}
