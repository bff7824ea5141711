namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// There are no comments for AuditBackupAccounts in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.EntitySetAttribute("AccountAudits")]
    [Microsoft.OData.Client.OriginalNameAttribute("AuditBackupAccounts")]
    public class AuditBackupAccounts : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new AuditBackupAccounts object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="logDateTime">Initial value of LogDateTime.</param>
        /// <param name="backupAccountId">Initial value of BackupAccountId.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AuditBackupAccounts CreateAuditBackupAccounts(long ID, System.DateTimeOffset logDateTime, long backupAccountId)
        {
            AuditBackupAccounts auditBackupAccounts = new AuditBackupAccounts();
            auditBackupAccounts.Id = ID;
            auditBackupAccounts.LogDateTime = logDateTime;
            auditBackupAccounts.BackupAccountId = backupAccountId;
            return auditBackupAccounts;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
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
        /// <summary>
        /// There are no comments for Property LogDateTime in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _LogDateTime;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("LogDateTime")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="LogDateTime is required.")]
        public virtual System.DateTimeOffset LogDateTime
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
        /// <summary>
        /// There are no comments for Property BackupAccountId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _BackupAccountId;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountId")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="BackupAccountId is required.")]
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
        /// <summary>
        /// There are no comments for Property Action in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Action;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Action")]
        public virtual string Action
        {
            get
            {
                return this._Action;
            }
            set
            {
                this._Action = value;
                this.OnPropertyChanged("Action");
            }
        }
        /// <summary>
        /// There are no comments for Property RPCUser in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RPCUser;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RPCUser")]
        public virtual string RPCUser
        {
            get
            {
                return this._RPCUser;
            }
            set
            {
                this._RPCUser = value;
                this.OnPropertyChanged("RPCUser");
            }
        }
        /// <summary>
        /// There are no comments for Property RPCIP in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RPCIP;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RPCIP")]
        public virtual string RPCIP
        {
            get
            {
                return this._RPCIP;
            }
            set
            {
                this._RPCIP = value;
                this.OnPropertyChanged("RPCIP");
            }
        }
        /// <summary>
        /// There are no comments for Property OldValue in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OldValue;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("OldValue")]
        public virtual string OldValue
        {
            get
            {
                return this._OldValue;
            }
            set
            {
                this._OldValue = value;
                this.OnPropertyChanged("OldValue");
            }
        }
        /// <summary>
        /// There are no comments for Property NewValue in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NewValue;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("NewValue")]
        public virtual string NewValue
        {
            get
            {
                return this._NewValue;
            }
            set
            {
                this._NewValue = value;
                this.OnPropertyChanged("NewValue");
            }
        }
        #endregion
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This method is invoked from the property setters to trigger the PropertyChanged event.
        /// </summary>
        /// <param name="property">
        /// Name of the property whose value is changed.
        /// </param>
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
    /// There are no comments for FeaturesSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("FeaturesSingle")]
    public class FeaturesSingle : Microsoft.OData.Client.DataServiceQuerySingle<Features>
    {
        /// <summary>
        /// Initialize a new FeaturesSingle object.
        /// </summary>
        public FeaturesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) 
        {
        }
        /// <summary>
        /// Initialize a new FeaturesSingle object.
        /// </summary>
        public FeaturesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) 
        {
        }
        /// <summary>
        /// Initialize a new FeaturesSingle object.
        /// </summary>
        public FeaturesSingle(Microsoft.OData.Client.DataServiceQuerySingle<Features> query) : 
                base(query)
        {
        }
    }
    /// <summary>
    /// There are no comments for Features in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("Features")]
    public class Features : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new Features object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="licenceNr">Initial value of LicenceNr.</param>
        /// <param name="isPlugin">Initial value of IsPlugin.</param>
        /// <param name="isFeature">Initial value of IsFeature.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Features CreateFeatures(long ID, long licenceNr, bool isPlugin, bool isFeature)
        {
            Features features = new Features();
            features.Id = ID;
            features.LicenceNr = licenceNr;
            features.IsPlugin = isPlugin;
            features.IsFeature = isFeature;
            return features;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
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
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public virtual string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                this.OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// There are no comments for Property ShortName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShortName;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ShortName")]
        public virtual string ShortName
        {
            get
            {
                return this._ShortName;
            }
            set
            {
                this._ShortName = value;
                this.OnPropertyChanged("ShortName");
            }
        }
        /// <summary>
        /// There are no comments for Property LicenceNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _LicenceNr;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("LicenceNr")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="LicenceNr is required.")]
        public virtual long LicenceNr
        {
            get
            {
                return this._LicenceNr;
            }
            set
            {
                this._LicenceNr = value;
                this.OnPropertyChanged("LicenceNr");
            }
        }
        /// <summary>
        /// There are no comments for Property IsPlugin in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _IsPlugin;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("IsPlugin")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="IsPlugin is required.")]
        public virtual bool IsPlugin
        {
            get
            {
                return this._IsPlugin;
            }
            set
            {
                this._IsPlugin = value;
                this.OnPropertyChanged("IsPlugin");
            }
        }
        /// <summary>
        /// There are no comments for Property IsFeature in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _IsFeature;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("IsFeature")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="IsFeature is required.")]
        public virtual bool IsFeature
        {
            get
            {
                return this._IsFeature;
            }
            set
            {
                this._IsFeature = value;
                this.OnPropertyChanged("IsFeature");
            }
        }
        #endregion
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This method is invoked from the property setters to trigger the PropertyChanged event.
        /// </summary>
        /// <param name="property">
        /// Name of the property whose value is changed.
        /// </param>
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
    /// There are no comments for ServerTypesSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("ServerTypesSingle")]
    public class ServerTypesSingle : Microsoft.OData.Client.DataServiceQuerySingle<ServerTypes>
    {
        /// <summary>
        /// Initialize a new ServerTypesSingle object.
        /// </summary>
        public ServerTypesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) 
        {
        }
        /// <summary>
        /// Initialize a new ServerTypesSingle object.
        /// </summary>
        public ServerTypesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) 
        {
        }
        /// <summary>
        /// Initialize a new ServerTypesSingle object.
        /// </summary>
        public ServerTypesSingle(Microsoft.OData.Client.DataServiceQuerySingle<ServerTypes> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Property BackupServer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BackupServers> _BackupServer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupServer")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BackupServers> BackupServer
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BackupServer == null))
                {
                    this._BackupServer = this.Context.CreateQuery<BackupServers>(this.GetPath("BackupServer"));
                }
                return this._BackupServer;
            }
        }
    }
    /// <summary>
    /// There are no comments for ServerTypes in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.EntitySetAttribute("ServerTypes")]
    [Microsoft.OData.Client.OriginalNameAttribute("ServerTypes")]
    public class ServerTypes : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new ServerTypes object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ServerTypes CreateServerTypes(long ID)
        {
            ServerTypes serverTypes = new ServerTypes();
            serverTypes.Id = ID;
            return serverTypes;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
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
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public virtual string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                this.OnPropertyChanged("Description");
            }
        }
        #endregion
        #region Complex Properties
        /// <summary>
        /// There are no comments for Property BackupServer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<BackupServers> _BackupServer = new Microsoft.OData.Client.DataServiceCollection<BackupServers>(null, Microsoft.OData.Client.TrackingMode.None);
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupServer")]
        public virtual Microsoft.OData.Client.DataServiceCollection<BackupServers> BackupServer
        {
            get
            {
                return this._BackupServer;
            }
            set
            {
                this._BackupServer = value;
                this.OnPropertyChanged("BackupServer");
            }
        }
        #endregion
        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This method is invoked from the property setters to trigger the PropertyChanged event.
        /// </summary>
        /// <param name="property">
        /// Name of the property whose value is changed.
        /// </param>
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
    /// There are no comments for BackupAccountsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountsSingle")]
    public class BackupAccountsSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupAccounts>
    {
        /// <summary>
        /// Initialize a new BackupAccountsSingle object.
        /// </summary>
        public BackupAccountsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) 
        {
        }
        /// <summary>
        /// Initialize a new BackupAccountsSingle object.
        /// </summary>
        public BackupAccountsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) 
        {
        }
        /// <summary>
        /// Initialize a new BackupAccountsSingle object.
        /// </summary>
        public BackupAccountsSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupAccounts> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Property BackupGroup in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BackupGroupsSingle _BackupGroup;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupGroup")]
        public virtual BackupGroupsSingle BackupGroup
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BackupGroup == null))
                {
                    this._BackupGroup = new BackupGroupsSingle(this.Context, this.GetPath("BackupGroup"));
                }
                return this._BackupGroup;
            }
        }
        /// <summary>
        /// There are no comments for Property BackupServer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BackupServersSingle _BackupServer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupServer")]
        public virtual BackupServersSingle BackupServer
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BackupServer == null))
                {
                    this._BackupServer = new BackupServersSingle(this.Context, this.GetPath("BackupServer"));
                }
                return this._BackupServer;
            }
        }
        /// <summary>
        /// There are no comments for Property ExtraFields in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BackupAccountFields> _ExtraFields;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ExtraFields")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BackupAccountFields> ExtraFields
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ExtraFields == null))
                {
                    this._ExtraFields = this.Context.CreateQuery<BackupAccountFields>(this.GetPath("ExtraFields"));
                }
                return this._ExtraFields;
            }
        }
        /// <summary>
        /// There are no comments for Property Plugins in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BackupAccountPlugins> _Plugins;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Plugins")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BackupAccountPlugins> Plugins
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Plugins == null))
                {
                    this._Plugins = this.Context.CreateQuery<BackupAccountPlugins>(this.GetPath("Plugins"));
                }
                return this._Plugins;
            }
        }
        /// <summary>
        /// There are no comments for Property BackupAccountOS in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BackupAccountOSSingle _BackupAccountOS;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountOS")]
        public virtual BackupAccountOSSingle BackupAccountOS
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BackupAccountOS == null))
                {
                    this._BackupAccountOS = new BackupAccountOSSingle(this.Context, this.GetPath("BackupAccountOS"));
                }
                return this._BackupAccountOS;
            }
        }
    }
}
