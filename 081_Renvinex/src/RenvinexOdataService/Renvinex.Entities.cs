// The entity types (and their Single query types) of the Renvinex OData model that the rest of the generated
// client names but that were not among its slices. Written from their uses: the key of each is the one the
// ByKey overloads of ExtensionMethods build; Analysis carries the properties its callers read.
namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// There are no comments for Analysis in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.EntitySetAttribute("Analysis")]
    [Microsoft.OData.Client.OriginalNameAttribute("Analysis")]
    public partial class Analysis : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property BackupAccountId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BackupAccountId is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long BackupAccountId
        {
            get
            {
                return this._BackupAccountId;
            }
            set
            {
                this._BackupAccountId = value;
                this.OnPropertyChanged("BackupAccountId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _BackupAccountId;
        /// <summary>
        /// There are no comments for Property BackupDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupDate")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BackupDate is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.DateTimeOffset BackupDate
        {
            get
            {
                return this._BackupDate;
            }
            set
            {
                this._BackupDate = value;
                this.OnPropertyChanged("BackupDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _BackupDate;
        /// <summary>
        /// There are no comments for Property LogDateTime in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LogDateTime")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LogDateTime
        {
            get
            {
                return this._LogDateTime;
            }
            set
            {
                this._LogDateTime = value;
                this.OnPropertyChanged("LogDateTime");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LogDateTime;
        /// <summary>
        /// There are no comments for Property Success in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Success")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Success is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual bool Success
        {
            get
            {
                return this._Success;
            }
            set
            {
                this._Success = value;
                this.OnPropertyChanged("Success");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Success;
        /// <summary>
        /// There are no comments for Property Message in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Message")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Message
        {
            get
            {
                return this._Message;
            }
            set
            {
                this._Message = value;
                this.OnPropertyChanged("Message");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Message;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for StorageServerView in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("StorageServerView")]
    public partial class StorageServerView : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for BackupServers in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BackupServers")]
    public partial class BackupServers : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for TracePerformance in the schema.
    /// </summary>
    /// <KeyProperties>
    /// id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("id")]
    [Microsoft.OData.Client.OriginalNameAttribute("TracePerformance")]
    public partial class TracePerformance : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                this.OnPropertyChanged("id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for StorageServerTrace in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("StorageServerTrace")]
    public partial class StorageServerTrace : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for BackupAccountMirrors in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountMirrors")]
    public partial class BackupAccountMirrors : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for StorageServerMirrors in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("StorageServerMirrors")]
    public partial class StorageServerMirrors : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for BackupAccountFields in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountFields")]
    public partial class BackupAccountFields : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for BackupAccountPlugins in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountPlugins")]
    public partial class BackupAccountPlugins : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for AnalysisInfos in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("AnalysisInfos")]
    public partial class AnalysisInfos : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for AnalysisFeatures in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("AnalysisFeatures")]
    public partial class AnalysisFeatures : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for AuditBackupGroups in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("AuditBackupGroups")]
    public partial class AuditBackupGroups : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for BackupAccounts in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccounts")]
    public partial class BackupAccounts : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for UAMRoleRights in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("UAMRoleRights")]
    public partial class UAMRoleRights : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for UAMRights in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("UAMRights")]
    public partial class UAMRights : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for UAMRightCategories in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("UAMRightCategories")]
    public partial class UAMRightCategories : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for UAMUserRightsDenied in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("UAMUserRightsDenied")]
    public partial class UAMUserRightsDenied : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for UAMUserCompanies in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("UAMUserCompanies")]
    public partial class UAMUserCompanies : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for UAMUserProducts in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("UAMUserProducts")]
    public partial class UAMUserProducts : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for Products in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("Products")]
    public partial class Products : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for CompanyProduct in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("CompanyProduct")]
    public partial class CompanyProduct : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for BackupGroupViewSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupGroupViewSingle")]
    public partial class BackupGroupViewSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupGroupView>
    {
        /// <summary>
        /// Initialize a new BackupGroupViewSingle object.
        /// </summary>
        public BackupGroupViewSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new BackupGroupViewSingle object.
        /// </summary>
        public BackupGroupViewSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new BackupGroupViewSingle object.
        /// </summary>
        public BackupGroupViewSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupGroupView> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for StorageServerViewSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("StorageServerViewSingle")]
    public partial class StorageServerViewSingle : Microsoft.OData.Client.DataServiceQuerySingle<StorageServerView>
    {
        /// <summary>
        /// Initialize a new StorageServerViewSingle object.
        /// </summary>
        public StorageServerViewSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new StorageServerViewSingle object.
        /// </summary>
        public StorageServerViewSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new StorageServerViewSingle object.
        /// </summary>
        public StorageServerViewSingle(Microsoft.OData.Client.DataServiceQuerySingle<StorageServerView> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for BackupServersSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupServersSingle")]
    public partial class BackupServersSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupServers>
    {
        /// <summary>
        /// Initialize a new BackupServersSingle object.
        /// </summary>
        public BackupServersSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new BackupServersSingle object.
        /// </summary>
        public BackupServersSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new BackupServersSingle object.
        /// </summary>
        public BackupServersSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupServers> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for TracePerformanceSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("TracePerformanceSingle")]
    public partial class TracePerformanceSingle : Microsoft.OData.Client.DataServiceQuerySingle<TracePerformance>
    {
        /// <summary>
        /// Initialize a new TracePerformanceSingle object.
        /// </summary>
        public TracePerformanceSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new TracePerformanceSingle object.
        /// </summary>
        public TracePerformanceSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new TracePerformanceSingle object.
        /// </summary>
        public TracePerformanceSingle(Microsoft.OData.Client.DataServiceQuerySingle<TracePerformance> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for StorageServerTraceSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("StorageServerTraceSingle")]
    public partial class StorageServerTraceSingle : Microsoft.OData.Client.DataServiceQuerySingle<StorageServerTrace>
    {
        /// <summary>
        /// Initialize a new StorageServerTraceSingle object.
        /// </summary>
        public StorageServerTraceSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new StorageServerTraceSingle object.
        /// </summary>
        public StorageServerTraceSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new StorageServerTraceSingle object.
        /// </summary>
        public StorageServerTraceSingle(Microsoft.OData.Client.DataServiceQuerySingle<StorageServerTrace> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for BackupsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupsSingle")]
    public partial class BackupsSingle : Microsoft.OData.Client.DataServiceQuerySingle<Backups>
    {
        /// <summary>
        /// Initialize a new BackupsSingle object.
        /// </summary>
        public BackupsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new BackupsSingle object.
        /// </summary>
        public BackupsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new BackupsSingle object.
        /// </summary>
        public BackupsSingle(Microsoft.OData.Client.DataServiceQuerySingle<Backups> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for StorageServerMirrorsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("StorageServerMirrorsSingle")]
    public partial class StorageServerMirrorsSingle : Microsoft.OData.Client.DataServiceQuerySingle<StorageServerMirrors>
    {
        /// <summary>
        /// Initialize a new StorageServerMirrorsSingle object.
        /// </summary>
        public StorageServerMirrorsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new StorageServerMirrorsSingle object.
        /// </summary>
        public StorageServerMirrorsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new StorageServerMirrorsSingle object.
        /// </summary>
        public StorageServerMirrorsSingle(Microsoft.OData.Client.DataServiceQuerySingle<StorageServerMirrors> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for BackupAccountFieldsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountFieldsSingle")]
    public partial class BackupAccountFieldsSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountFields>
    {
        /// <summary>
        /// Initialize a new BackupAccountFieldsSingle object.
        /// </summary>
        public BackupAccountFieldsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new BackupAccountFieldsSingle object.
        /// </summary>
        public BackupAccountFieldsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new BackupAccountFieldsSingle object.
        /// </summary>
        public BackupAccountFieldsSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountFields> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for BackupAccountPluginsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountPluginsSingle")]
    public partial class BackupAccountPluginsSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountPlugins>
    {
        /// <summary>
        /// Initialize a new BackupAccountPluginsSingle object.
        /// </summary>
        public BackupAccountPluginsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new BackupAccountPluginsSingle object.
        /// </summary>
        public BackupAccountPluginsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new BackupAccountPluginsSingle object.
        /// </summary>
        public BackupAccountPluginsSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountPlugins> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for AnalysisSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AnalysisSingle")]
    public partial class AnalysisSingle : Microsoft.OData.Client.DataServiceQuerySingle<Analysis>
    {
        /// <summary>
        /// Initialize a new AnalysisSingle object.
        /// </summary>
        public AnalysisSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new AnalysisSingle object.
        /// </summary>
        public AnalysisSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new AnalysisSingle object.
        /// </summary>
        public AnalysisSingle(Microsoft.OData.Client.DataServiceQuerySingle<Analysis> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for AnalysisInfosSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AnalysisInfosSingle")]
    public partial class AnalysisInfosSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnalysisInfos>
    {
        /// <summary>
        /// Initialize a new AnalysisInfosSingle object.
        /// </summary>
        public AnalysisInfosSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new AnalysisInfosSingle object.
        /// </summary>
        public AnalysisInfosSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new AnalysisInfosSingle object.
        /// </summary>
        public AnalysisInfosSingle(Microsoft.OData.Client.DataServiceQuerySingle<AnalysisInfos> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for AnalysisFeaturesSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AnalysisFeaturesSingle")]
    public partial class AnalysisFeaturesSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnalysisFeatures>
    {
        /// <summary>
        /// Initialize a new AnalysisFeaturesSingle object.
        /// </summary>
        public AnalysisFeaturesSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new AnalysisFeaturesSingle object.
        /// </summary>
        public AnalysisFeaturesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new AnalysisFeaturesSingle object.
        /// </summary>
        public AnalysisFeaturesSingle(Microsoft.OData.Client.DataServiceQuerySingle<AnalysisFeatures> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for AuditBackupGroupsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AuditBackupGroupsSingle")]
    public partial class AuditBackupGroupsSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuditBackupGroups>
    {
        /// <summary>
        /// Initialize a new AuditBackupGroupsSingle object.
        /// </summary>
        public AuditBackupGroupsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new AuditBackupGroupsSingle object.
        /// </summary>
        public AuditBackupGroupsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new AuditBackupGroupsSingle object.
        /// </summary>
        public AuditBackupGroupsSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuditBackupGroups> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for AuditBackupAccountsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AuditBackupAccountsSingle")]
    public partial class AuditBackupAccountsSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuditBackupAccounts>
    {
        /// <summary>
        /// Initialize a new AuditBackupAccountsSingle object.
        /// </summary>
        public AuditBackupAccountsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new AuditBackupAccountsSingle object.
        /// </summary>
        public AuditBackupAccountsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new AuditBackupAccountsSingle object.
        /// </summary>
        public AuditBackupAccountsSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuditBackupAccounts> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for BackupGroupsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupGroupsSingle")]
    public partial class BackupGroupsSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupGroups>
    {
        /// <summary>
        /// Initialize a new BackupGroupsSingle object.
        /// </summary>
        public BackupGroupsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new BackupGroupsSingle object.
        /// </summary>
        public BackupGroupsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new BackupGroupsSingle object.
        /// </summary>
        public BackupGroupsSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupGroups> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for UAMRoleRightsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("UAMRoleRightsSingle")]
    public partial class UAMRoleRightsSingle : Microsoft.OData.Client.DataServiceQuerySingle<UAMRoleRights>
    {
        /// <summary>
        /// Initialize a new UAMRoleRightsSingle object.
        /// </summary>
        public UAMRoleRightsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new UAMRoleRightsSingle object.
        /// </summary>
        public UAMRoleRightsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new UAMRoleRightsSingle object.
        /// </summary>
        public UAMRoleRightsSingle(Microsoft.OData.Client.DataServiceQuerySingle<UAMRoleRights> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for UAMRightsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("UAMRightsSingle")]
    public partial class UAMRightsSingle : Microsoft.OData.Client.DataServiceQuerySingle<UAMRights>
    {
        /// <summary>
        /// Initialize a new UAMRightsSingle object.
        /// </summary>
        public UAMRightsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new UAMRightsSingle object.
        /// </summary>
        public UAMRightsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new UAMRightsSingle object.
        /// </summary>
        public UAMRightsSingle(Microsoft.OData.Client.DataServiceQuerySingle<UAMRights> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for UAMRightCategoriesSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("UAMRightCategoriesSingle")]
    public partial class UAMRightCategoriesSingle : Microsoft.OData.Client.DataServiceQuerySingle<UAMRightCategories>
    {
        /// <summary>
        /// Initialize a new UAMRightCategoriesSingle object.
        /// </summary>
        public UAMRightCategoriesSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new UAMRightCategoriesSingle object.
        /// </summary>
        public UAMRightCategoriesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new UAMRightCategoriesSingle object.
        /// </summary>
        public UAMRightCategoriesSingle(Microsoft.OData.Client.DataServiceQuerySingle<UAMRightCategories> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for UAMUserRightsDeniedSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("UAMUserRightsDeniedSingle")]
    public partial class UAMUserRightsDeniedSingle : Microsoft.OData.Client.DataServiceQuerySingle<UAMUserRightsDenied>
    {
        /// <summary>
        /// Initialize a new UAMUserRightsDeniedSingle object.
        /// </summary>
        public UAMUserRightsDeniedSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new UAMUserRightsDeniedSingle object.
        /// </summary>
        public UAMUserRightsDeniedSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new UAMUserRightsDeniedSingle object.
        /// </summary>
        public UAMUserRightsDeniedSingle(Microsoft.OData.Client.DataServiceQuerySingle<UAMUserRightsDenied> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for UAMUserCompaniesSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("UAMUserCompaniesSingle")]
    public partial class UAMUserCompaniesSingle : Microsoft.OData.Client.DataServiceQuerySingle<UAMUserCompanies>
    {
        /// <summary>
        /// Initialize a new UAMUserCompaniesSingle object.
        /// </summary>
        public UAMUserCompaniesSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new UAMUserCompaniesSingle object.
        /// </summary>
        public UAMUserCompaniesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new UAMUserCompaniesSingle object.
        /// </summary>
        public UAMUserCompaniesSingle(Microsoft.OData.Client.DataServiceQuerySingle<UAMUserCompanies> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for UAMUserProductsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("UAMUserProductsSingle")]
    public partial class UAMUserProductsSingle : Microsoft.OData.Client.DataServiceQuerySingle<UAMUserProducts>
    {
        /// <summary>
        /// Initialize a new UAMUserProductsSingle object.
        /// </summary>
        public UAMUserProductsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new UAMUserProductsSingle object.
        /// </summary>
        public UAMUserProductsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new UAMUserProductsSingle object.
        /// </summary>
        public UAMUserProductsSingle(Microsoft.OData.Client.DataServiceQuerySingle<UAMUserProducts> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for ProductsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("ProductsSingle")]
    public partial class ProductsSingle : Microsoft.OData.Client.DataServiceQuerySingle<Products>
    {
        /// <summary>
        /// Initialize a new ProductsSingle object.
        /// </summary>
        public ProductsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new ProductsSingle object.
        /// </summary>
        public ProductsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new ProductsSingle object.
        /// </summary>
        public ProductsSingle(Microsoft.OData.Client.DataServiceQuerySingle<Products> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for CompanyProductSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("CompanyProductSingle")]
    public partial class CompanyProductSingle : Microsoft.OData.Client.DataServiceQuerySingle<CompanyProduct>
    {
        /// <summary>
        /// Initialize a new CompanyProductSingle object.
        /// </summary>
        public CompanyProductSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new CompanyProductSingle object.
        /// </summary>
        public CompanyProductSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new CompanyProductSingle object.
        /// </summary>
        public CompanyProductSingle(Microsoft.OData.Client.DataServiceQuerySingle<CompanyProduct> query)
            : base(query) { }
    }

    /// <summary>
    /// There are no comments for BackupAccountOSSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountOSSingle")]
    public partial class BackupAccountOSSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountOS>
    {
        /// <summary>
        /// Initialize a new BackupAccountOSSingle object.
        /// </summary>
        public BackupAccountOSSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }

        /// <summary>
        /// Initialize a new BackupAccountOSSingle object.
        /// </summary>
        public BackupAccountOSSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }

        /// <summary>
        /// Initialize a new BackupAccountOSSingle object.
        /// </summary>
        public BackupAccountOSSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountOS> query)
            : base(query) { }
    }

}
