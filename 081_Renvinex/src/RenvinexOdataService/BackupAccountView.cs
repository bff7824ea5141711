namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// There are no comments for Renvinex.RenvinexOdataService.BackupAccountView in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.EntitySetAttribute("Accounts")]
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountView")]
    public class BackupAccountView : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BackupAccountView object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="backupGroupId">Initial value of BackupGroupId.</param>
        /// <param name="typeId">Initial value of TypeId.</param>
        /// <param name="active">Initial value of Active.</param>
        /// <param name="backupEnabled">Initial value of BackupEnabled.</param>
        /// <param name="groupDisabled">Initial value of GroupDisabled.</param>
        /// <param name="limit">Initial value of Limit.</param>
        /// <param name="forceAdvert">Initial value of ForceAdvert.</param>
        /// <param name="autoUpdate">Initial value of AutoUpdate.</param>
        /// <param name="groupForceAdvert">Initial value of GroupForceAdvert.</param>
        /// <param name="demoGroup">Initial value of DemoGroup.</param>
        /// <param name="registered">Initial value of Registered.</param>
        /// <param name="createdOn">Initial value of CreatedOn.</param>
        /// <param name="storageServerPort">Initial value of StorageServerPort.</param>
        /// <param name="sisDisabled">Initial value of SisDisabled.</param>
        /// <param name="sisBehaviour">Initial value of SisBehaviour.</param>
        /// <param name="generation">Initial value of Generation.</param>
        /// <param name="protectedSizeAll">Initial value of ProtectedSizeAll.</param>
        /// <param name="restoreFromMirrorEnabled">Initial value of RestoreFromMirrorEnabled.</param>
        /// <param name="mirroringEnabled">Initial value of MirroringEnabled.</param>
        /// <param name="hSMEnabled">Initial value of HSMEnabled.</param>
        /// <param name="rollupMonthly">Initial value of RollupMonthly.</param>
        /// <param name="rollupCount">Initial value of RollupCount.</param>
        /// <param name="rollupCountOnMirror">Initial value of RollupCountOnMirror.</param>
        /// <param name="bakReferEnabled">Initial value of BakReferEnabled.</param>
        /// <param name="overSpill">Initial value of OverSpill.</param>
        public static BackupAccountView CreateBackupAccountView(long ID, long backupGroupId, long typeId, bool active, bool backupEnabled, bool groupDisabled, long limit, bool forceAdvert, long autoUpdate, bool groupForceAdvert, bool demoGroup, bool registered, global::System.DateTimeOffset createdOn, long storageServerPort, bool sisDisabled, long sisBehaviour, long generation, long protectedSizeAll, bool restoreFromMirrorEnabled, bool mirroringEnabled, bool hSMEnabled, bool rollupMonthly, long rollupCount, long rollupCountOnMirror, bool bakReferEnabled, long overSpill)
        {
            BackupAccountView backupAccountView = new BackupAccountView();
            backupAccountView.Id = ID;
            backupAccountView.BackupGroupId = backupGroupId;
            backupAccountView.TypeId = typeId;
            backupAccountView.Active = active;
            backupAccountView.BackupEnabled = backupEnabled;
            backupAccountView.GroupDisabled = groupDisabled;
            backupAccountView.Limit = limit;
            backupAccountView.ForceAdvert = forceAdvert;
            backupAccountView.AutoUpdate = autoUpdate;
            backupAccountView.GroupForceAdvert = groupForceAdvert;
            backupAccountView.DemoGroup = demoGroup;
            backupAccountView.Registered = registered;
            backupAccountView.CreatedOn = createdOn;
            backupAccountView.StorageServerPort = storageServerPort;
            backupAccountView.SisDisabled = sisDisabled;
            backupAccountView.SisBehaviour = sisBehaviour;
            backupAccountView.Generation = generation;
            backupAccountView.ProtectedSizeAll = protectedSizeAll;
            backupAccountView.RestoreFromMirrorEnabled = restoreFromMirrorEnabled;
            backupAccountView.MirroringEnabled = mirroringEnabled;
            backupAccountView.HSMEnabled = hSMEnabled;
            backupAccountView.RollupMonthly = rollupMonthly;
            backupAccountView.RollupCount = rollupCount;
            backupAccountView.RollupCountOnMirror = rollupCountOnMirror;
            backupAccountView.BakReferEnabled = bakReferEnabled;
            backupAccountView.OverSpill = overSpill;
            return backupAccountView;
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property BackupGroupId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupGroupId")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="BackupGroupId is required.")]
        public virtual long BackupGroupId
        {
            get
            {
                return this._BackupGroupId;
            }
            set
            {
                this._BackupGroupId = value;
                this.OnPropertyChanged("BackupGroupId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _BackupGroupId;
        /// <summary>
        /// There are no comments for Property AccountName in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("AccountName")]
        public virtual string AccountName
        {
            get
            {
                return this._AccountName;
            }
            set
            {
                this._AccountName = value;
                this.OnPropertyChanged("AccountName");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AccountName;
        /// <summary>
        /// There are no comments for Property BackupGroup in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupGroup")]
        public virtual string BackupGroup
        {
            get
            {
                return this._BackupGroup;
            }
            set
            {
                this._BackupGroup = value;
                this.OnPropertyChanged("BackupGroup");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BackupGroup;
        /// <summary>
        /// There are no comments for Property TypeId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("TypeId")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TypeId is required.")]
        public virtual long TypeId
        {
            get
            {
                return this._TypeId;
            }
            set
            {
                this._TypeId = value;
                this.OnPropertyChanged("TypeId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _TypeId;
        /// <summary>
        /// There are no comments for Property Guid in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Guid")]
        public virtual string Guid
        {
            get
            {
                return this._Guid;
            }
            set
            {
                this._Guid = value;
                this.OnPropertyChanged("Guid");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Guid;
        /// <summary>
        /// There are no comments for Property Active in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Active")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Active is required.")]
        public virtual bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                this._Active = value;
                this.OnPropertyChanged("Active");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Active;
        /// <summary>
        /// There are no comments for Property BackupEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="BackupEnabled is required.")]
        public virtual bool BackupEnabled
        {
            get
            {
                return this._BackupEnabled;
            }
            set
            {
                this._BackupEnabled = value;
                this.OnPropertyChanged("BackupEnabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _BackupEnabled;
        /// <summary>
        /// There are no comments for Property GroupDisabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("GroupDisabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="GroupDisabled is required.")]
        public virtual bool GroupDisabled
        {
            get
            {
                return this._GroupDisabled;
            }
            set
            {
                this._GroupDisabled = value;
                this.OnPropertyChanged("GroupDisabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _GroupDisabled;
        /// <summary>
        /// There are no comments for Property LastLoginTime in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastLoginTime")]
        public virtual System.Nullable<global::System.DateTimeOffset> LastLoginTime
        {
            get
            {
                return this._LastLoginTime;
            }
            set
            {
                this._LastLoginTime = value;
                this.OnPropertyChanged("LastLoginTime");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastLoginTime;
        /// <summary>
        /// There are no comments for Property Limit in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Limit")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Limit is required.")]
        public virtual long Limit
        {
            get
            {
                return this._Limit;
            }
            set
            {
                this._Limit = value;
                this.OnPropertyChanged("Limit");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Limit;
        /// <summary>
        /// There are no comments for Property OverLimit in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OverLimit")]
        public virtual System.Nullable<long> OverLimit
        {
            get
            {
                return this._OverLimit;
            }
            set
            {
                this._OverLimit = value;
                this.OnPropertyChanged("OverLimit");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OverLimit;
        /// <summary>
        /// There are no comments for Property ForceAdvert in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ForceAdvert")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ForceAdvert is required.")]
        public virtual bool ForceAdvert
        {
            get
            {
                return this._ForceAdvert;
            }
            set
            {
                this._ForceAdvert = value;
                this.OnPropertyChanged("ForceAdvert");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _ForceAdvert;
        /// <summary>
        /// There are no comments for Property AutoUpdate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("AutoUpdate")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="AutoUpdate is required.")]
        public virtual long AutoUpdate
        {
            get
            {
                return this._AutoUpdate;
            }
            set
            {
                this._AutoUpdate = value;
                this.OnPropertyChanged("AutoUpdate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _AutoUpdate;
        /// <summary>
        /// There are no comments for Property GroupForceAdvert in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("GroupForceAdvert")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="GroupForceAdvert is required.")]
        public virtual bool GroupForceAdvert
        {
            get
            {
                return this._GroupForceAdvert;
            }
            set
            {
                this._GroupForceAdvert = value;
                this.OnPropertyChanged("GroupForceAdvert");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _GroupForceAdvert;
        /// <summary>
        /// There are no comments for Property HardLimit in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("HardLimit")]
        public virtual System.Nullable<decimal> HardLimit
        {
            get
            {
                return this._HardLimit;
            }
            set
            {
                this._HardLimit = value;
                this.OnPropertyChanged("HardLimit");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _HardLimit;
        /// <summary>
        /// There are no comments for Property AdvertURL in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("AdvertURL")]
        public virtual string AdvertURL
        {
            get
            {
                return this._AdvertURL;
            }
            set
            {
                this._AdvertURL = value;
                this.OnPropertyChanged("AdvertURL");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdvertURL;
        /// <summary>
        /// There are no comments for Property DemoGroup in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("DemoGroup")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="DemoGroup is required.")]
        public virtual bool DemoGroup
        {
            get
            {
                return this._DemoGroup;
            }
            set
            {
                this._DemoGroup = value;
                this.OnPropertyChanged("DemoGroup");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _DemoGroup;
        /// <summary>
        /// There are no comments for Property Registered in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Registered")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Registered is required.")]
        public virtual bool Registered
        {
            get
            {
                return this._Registered;
            }
            set
            {
                this._Registered = value;
                this.OnPropertyChanged("Registered");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Registered;
        /// <summary>
        /// There are no comments for Property CreatedOn in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("CreatedOn")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="CreatedOn is required.")]
        public virtual global::System.DateTimeOffset CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                this._CreatedOn = value;
                this.OnPropertyChanged("CreatedOn");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.DateTimeOffset _CreatedOn;
        /// <summary>
        /// There are no comments for Property DisableGroupOn in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("DisableGroupOn")]
        public virtual System.Nullable<global::System.DateTimeOffset> DisableGroupOn
        {
            get
            {
                return this._DisableGroupOn;
            }
            set
            {
                this._DisableGroupOn = value;
                this.OnPropertyChanged("DisableGroupOn");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _DisableGroupOn;
        /// <summary>
        /// There are no comments for Property DisableAccountAfter in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("DisableAccountAfter")]
        public virtual System.Nullable<int> DisableAccountAfter
        {
            get
            {
                return this._DisableAccountAfter;
            }
            set
            {
                this._DisableAccountAfter = value;
                this.OnPropertyChanged("DisableAccountAfter");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DisableAccountAfter;
        /// <summary>
        /// There are no comments for Property DeleteAccountAfter in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("DeleteAccountAfter")]
        public virtual System.Nullable<int> DeleteAccountAfter
        {
            get
            {
                return this._DeleteAccountAfter;
            }
            set
            {
                this._DeleteAccountAfter = value;
                this.OnPropertyChanged("DeleteAccountAfter");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DeleteAccountAfter;
        /// <summary>
        /// There are no comments for Property StorageServer in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("StorageServer")]
        public virtual string StorageServer
        {
            get
            {
                return this._StorageServer;
            }
            set
            {
                this._StorageServer = value;
                this.OnPropertyChanged("StorageServer");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StorageServer;
        /// <summary>
        /// There are no comments for Property DisableAccountOn in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("DisableAccountOn")]
        public virtual System.Nullable<global::System.DateTimeOffset> DisableAccountOn
        {
            get
            {
                return this._DisableAccountOn;
            }
            set
            {
                this._DisableAccountOn = value;
                this.OnPropertyChanged("DisableAccountOn");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _DisableAccountOn;
        /// <summary>
        /// There are no comments for Property DeleteAccountOn in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("DeleteAccountOn")]
        public virtual System.Nullable<global::System.DateTimeOffset> DeleteAccountOn
        {
            get
            {
                return this._DeleteAccountOn;
            }
            set
            {
                this._DeleteAccountOn = value;
                this.OnPropertyChanged("DeleteAccountOn");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _DeleteAccountOn;
        /// <summary>
        /// There are no comments for Property StorageServerPort in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("StorageServerPort")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="StorageServerPort is required.")]
        public virtual long StorageServerPort
        {
            get
            {
                return this._StorageServerPort;
            }
            set
            {
                this._StorageServerPort = value;
                this.OnPropertyChanged("StorageServerPort");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _StorageServerPort;
        /// <summary>
        /// There are no comments for Property MirrorServer in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("MirrorServer")]
        public virtual string MirrorServer
        {
            get
            {
                return this._MirrorServer;
            }
            set
            {
                this._MirrorServer = value;
                this.OnPropertyChanged("MirrorServer");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _MirrorServer;
        /// <summary>
        /// There are no comments for Property MirrorServerPort in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("MirrorServerPort")]
        public virtual System.Nullable<int> MirrorServerPort
        {
            get
            {
                return this._MirrorServerPort;
            }
            set
            {
                this._MirrorServerPort = value;
                this.OnPropertyChanged("MirrorServerPort");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MirrorServerPort;
        /// <summary>
        /// There are no comments for Property StorageServerGuid in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("StorageServerGuid")]
        public virtual string StorageServerGuid
        {
            get
            {
                return this._StorageServerGuid;
            }
            set
            {
                this._StorageServerGuid = value;
                this.OnPropertyChanged("StorageServerGuid");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StorageServerGuid;
        /// <summary>
        /// There are no comments for Property StorageServerOnline in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("StorageServerOnline")]
        public virtual System.Nullable<bool> StorageServerOnline
        {
            get
            {
                return this._StorageServerOnline;
            }
            set
            {
                this._StorageServerOnline = value;
                this.OnPropertyChanged("StorageServerOnline");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _StorageServerOnline;
        /// <summary>
        /// There are no comments for Property CatchupServerIp in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("CatchupServerIp")]
        public virtual string CatchupServerIp
        {
            get
            {
                return this._CatchupServerIp;
            }
            set
            {
                this._CatchupServerIp = value;
                this.OnPropertyChanged("CatchupServerIp");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CatchupServerIp;
        /// <summary>
        /// There are no comments for Property CustomMessage in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("CustomMessage")]
        public virtual string CustomMessage
        {
            get
            {
                return this._CustomMessage;
            }
            set
            {
                this._CustomMessage = value;
                this.OnPropertyChanged("CustomMessage");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CustomMessage;
        /// <summary>
        /// There are no comments for Property ClientLastIP in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ClientLastIP")]
        public virtual string ClientLastIP
        {
            get
            {
                return this._ClientLastIP;
            }
            set
            {
                this._ClientLastIP = value;
                this.OnPropertyChanged("ClientLastIP");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientLastIP;
        /// <summary>
        /// There are no comments for Property BackupCount in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupCount")]
        public virtual System.Nullable<int> BackupCount
        {
            get
            {
                return this._BackupCount;
            }
            set
            {
                this._BackupCount = value;
                this.OnPropertyChanged("BackupCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BackupCount;
        /// <summary>
        /// There are no comments for Property IndexSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("IndexSize")]
        public virtual System.Nullable<long> IndexSize
        {
            get
            {
                return this._IndexSize;
            }
            set
            {
                this._IndexSize = value;
                this.OnPropertyChanged("IndexSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _IndexSize;
        /// <summary>
        /// There are no comments for Property SisDisabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SisDisabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="SisDisabled is required.")]
        public virtual bool SisDisabled
        {
            get
            {
                return this._SisDisabled;
            }
            set
            {
                this._SisDisabled = value;
                this.OnPropertyChanged("SisDisabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _SisDisabled;
        /// <summary>
        /// There are no comments for Property SisBehaviour in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SisBehaviour")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="SisBehaviour is required.")]
        public virtual long SisBehaviour
        {
            get
            {
                return this._SisBehaviour;
            }
            set
            {
                this._SisBehaviour = value;
                this.OnPropertyChanged("SisBehaviour");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _SisBehaviour;
        /// <summary>
        /// There are no comments for Property BackupOperator in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupOperator")]
        public virtual System.Nullable<bool> BackupOperator
        {
            get
            {
                return this._BackupOperator;
            }
            set
            {
                this._BackupOperator = value;
                this.OnPropertyChanged("BackupOperator");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BackupOperator;
        /// <summary>
        /// There are no comments for Property ClientVersion in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ClientVersion")]
        public virtual string ClientVersion
        {
            get
            {
                return this._ClientVersion;
            }
            set
            {
                this._ClientVersion = value;
                this.OnPropertyChanged("ClientVersion");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientVersion;
        /// <summary>
        /// There are no comments for Property Generation in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Generation")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Generation is required.")]
        public virtual long Generation
        {
            get
            {
                return this._Generation;
            }
            set
            {
                this._Generation = value;
                this.OnPropertyChanged("Generation");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Generation;
        /// <summary>
        /// There are no comments for Property OnDiskCount in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OnDiskCount")]
        public virtual System.Nullable<long> OnDiskCount
        {
            get
            {
                return this._OnDiskCount;
            }
            set
            {
                this._OnDiskCount = value;
                this.OnPropertyChanged("OnDiskCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskCount;
        /// <summary>
        /// There are no comments for Property OnDiskCountAll in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OnDiskCountAll")]
        public virtual System.Nullable<long> OnDiskCountAll
        {
            get
            {
                return this._OnDiskCountAll;
            }
            set
            {
                this._OnDiskCountAll = value;
                this.OnPropertyChanged("OnDiskCountAll");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskCountAll;
        /// <summary>
        /// There are no comments for Property OnDiskCountDup in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OnDiskCountDup")]
        public virtual System.Nullable<long> OnDiskCountDup
        {
            get
            {
                return this._OnDiskCountDup;
            }
            set
            {
                this._OnDiskCountDup = value;
                this.OnPropertyChanged("OnDiskCountDup");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskCountDup;
        /// <summary>
        /// There are no comments for Property OnDiskSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OnDiskSize")]
        public virtual System.Nullable<long> OnDiskSize
        {
            get
            {
                return this._OnDiskSize;
            }
            set
            {
                this._OnDiskSize = value;
                this.OnPropertyChanged("OnDiskSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskSize;
        /// <summary>
        /// There are no comments for Property OnDiskSizeDup in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OnDiskSizeDup")]
        public virtual System.Nullable<long> OnDiskSizeDup
        {
            get
            {
                return this._OnDiskSizeDup;
            }
            set
            {
                this._OnDiskSizeDup = value;
                this.OnPropertyChanged("OnDiskSizeDup");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskSizeDup;
        /// <summary>
        /// There are no comments for Property ProtectedCountLB in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ProtectedCountLB")]
        public virtual System.Nullable<long> ProtectedCountLB
        {
            get
            {
                return this._ProtectedCountLB;
            }
            set
            {
                this._ProtectedCountLB = value;
                this.OnPropertyChanged("ProtectedCountLB");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedCountLB;
        /// <summary>
        /// There are no comments for Property ProtectedFolderCountLB in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ProtectedFolderCountLB")]
        public virtual System.Nullable<long> ProtectedFolderCountLB
        {
            get
            {
                return this._ProtectedFolderCountLB;
            }
            set
            {
                this._ProtectedFolderCountLB = value;
                this.OnPropertyChanged("ProtectedFolderCountLB");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedFolderCountLB;
        /// <summary>
        /// There are no comments for Property ProtectedSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ProtectedSize")]
        public virtual System.Nullable<long> ProtectedSize
        {
            get
            {
                return this._ProtectedSize;
            }
            set
            {
                this._ProtectedSize = value;
                this.OnPropertyChanged("ProtectedSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedSize;
        /// <summary>
        /// There are no comments for Property ProtectedSizeDup in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ProtectedSizeDup")]
        public virtual System.Nullable<long> ProtectedSizeDup
        {
            get
            {
                return this._ProtectedSizeDup;
            }
            set
            {
                this._ProtectedSizeDup = value;
                this.OnPropertyChanged("ProtectedSizeDup");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedSizeDup;
        /// <summary>
        /// There are no comments for Property ProtectedSizeLB in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ProtectedSizeLB")]
        public virtual System.Nullable<long> ProtectedSizeLB
        {
            get
            {
                return this._ProtectedSizeLB;
            }
            set
            {
                this._ProtectedSizeLB = value;
                this.OnPropertyChanged("ProtectedSizeLB");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedSizeLB;
        /// <summary>
        /// There are no comments for Property OnDiskPartialSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OnDiskPartialSize")]
        public virtual System.Nullable<long> OnDiskPartialSize
        {
            get
            {
                return this._OnDiskPartialSize;
            }
            set
            {
                this._OnDiskPartialSize = value;
                this.OnPropertyChanged("OnDiskPartialSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskPartialSize;
        /// <summary>
        /// There are no comments for Property OnDiskPartialCount in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OnDiskPartialCount")]
        public virtual System.Nullable<long> OnDiskPartialCount
        {
            get
            {
                return this._OnDiskPartialCount;
            }
            set
            {
                this._OnDiskPartialCount = value;
                this.OnPropertyChanged("OnDiskPartialCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskPartialCount;
        /// <summary>
        /// There are no comments for Property ProtectedSizeAll in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ProtectedSizeAll")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ProtectedSizeAll is required.")]
        public virtual long ProtectedSizeAll
        {
            get
            {
                return this._ProtectedSizeAll;
            }
            set
            {
                this._ProtectedSizeAll = value;
                this.OnPropertyChanged("ProtectedSizeAll");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _ProtectedSizeAll;
        /// <summary>
        /// There are no comments for Property SelectedCount in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SelectedCount")]
        public virtual System.Nullable<long> SelectedCount
        {
            get
            {
                return this._SelectedCount;
            }
            set
            {
                this._SelectedCount = value;
                this.OnPropertyChanged("SelectedCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SelectedCount;
        /// <summary>
        /// There are no comments for Property SelectedSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SelectedSize")]
        public virtual System.Nullable<long> SelectedSize
        {
            get
            {
                return this._SelectedSize;
            }
            set
            {
                this._SelectedSize = value;
                this.OnPropertyChanged("SelectedSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SelectedSize;
        /// <summary>
        /// There are no comments for Property SavingLocalSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SavingLocalSize")]
        public virtual System.Nullable<long> SavingLocalSize
        {
            get
            {
                return this._SavingLocalSize;
            }
            set
            {
                this._SavingLocalSize = value;
                this.OnPropertyChanged("SavingLocalSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SavingLocalSize;
        /// <summary>
        /// There are no comments for Property SavingLocalPerc in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SavingLocalPerc")]
        public virtual System.Nullable<decimal> SavingLocalPerc
        {
            get
            {
                return this._SavingLocalPerc;
            }
            set
            {
                this._SavingLocalPerc = value;
                this.OnPropertyChanged("SavingLocalPerc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _SavingLocalPerc;
        /// <summary>
        /// There are no comments for Property SavingSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SavingSize")]
        public virtual System.Nullable<long> SavingSize
        {
            get
            {
                return this._SavingSize;
            }
            set
            {
                this._SavingSize = value;
                this.OnPropertyChanged("SavingSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SavingSize;
        /// <summary>
        /// There are no comments for Property SavingPerc in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SavingPerc")]
        public virtual System.Nullable<decimal> SavingPerc
        {
            get
            {
                return this._SavingPerc;
            }
            set
            {
                this._SavingPerc = value;
                this.OnPropertyChanged("SavingPerc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _SavingPerc;
        /// <summary>
        /// There are no comments for Property InfoString in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("InfoString")]
        public virtual string InfoString
        {
            get
            {
                return this._InfoString;
            }
            set
            {
                this._InfoString = value;
                this.OnPropertyChanged("InfoString");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InfoString;
        /// <summary>
        /// There are no comments for Property LastBackupDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastBackupDate")]
        public virtual System.Nullable<global::System.DateTimeOffset> LastBackupDate
        {
            get
            {
                return this._LastBackupDate;
            }
            set
            {
                this._LastBackupDate = value;
                this.OnPropertyChanged("LastBackupDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastBackupDate;
        /// <summary>
        /// There are no comments for Property LastScanDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastScanDate")]
        public virtual System.Nullable<global::System.DateTimeOffset> LastScanDate
        {
            get
            {
                return this._LastScanDate;
            }
            set
            {
                this._LastScanDate = value;
                this.OnPropertyChanged("LastScanDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastScanDate;
        /// <summary>
        /// There are no comments for Property LastProcessedScanDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastProcessedScanDate")]
        public virtual System.Nullable<global::System.DateTimeOffset> LastProcessedScanDate
        {
            get
            {
                return this._LastProcessedScanDate;
            }
            set
            {
                this._LastProcessedScanDate = value;
                this.OnPropertyChanged("LastProcessedScanDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastProcessedScanDate;
        /// <summary>
        /// There are no comments for Property LastMirrorDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastMirrorDate")]
        public virtual System.Nullable<global::System.DateTimeOffset> LastMirrorDate
        {
            get
            {
                return this._LastMirrorDate;
            }
            set
            {
                this._LastMirrorDate = value;
                this.OnPropertyChanged("LastMirrorDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastMirrorDate;
        /// <summary>
        /// There are no comments for Property RestoreFromMirrorEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("RestoreFromMirrorEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="RestoreFromMirrorEnabled is required.")]
        public virtual bool RestoreFromMirrorEnabled
        {
            get
            {
                return this._RestoreFromMirrorEnabled;
            }
            set
            {
                this._RestoreFromMirrorEnabled = value;
                this.OnPropertyChanged("RestoreFromMirrorEnabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _RestoreFromMirrorEnabled;
        /// <summary>
        /// There are no comments for Property MirroringEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("MirroringEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="MirroringEnabled is required.")]
        public virtual bool MirroringEnabled
        {
            get
            {
                return this._MirroringEnabled;
            }
            set
            {
                this._MirroringEnabled = value;
                this.OnPropertyChanged("MirroringEnabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _MirroringEnabled;
        /// <summary>
        /// There are no comments for Property MirrorPriority in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("MirrorPriority")]
        public virtual System.Nullable<int> MirrorPriority
        {
            get
            {
                return this._MirrorPriority;
            }
            set
            {
                this._MirrorPriority = value;
                this.OnPropertyChanged("MirrorPriority");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MirrorPriority;
        /// <summary>
        /// There are no comments for Property HSMEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("HSMEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="HSMEnabled is required.")]
        public virtual bool HSMEnabled
        {
            get
            {
                return this._HSMEnabled;
            }
            set
            {
                this._HSMEnabled = value;
                this.OnPropertyChanged("HSMEnabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _HSMEnabled;
        /// <summary>
        /// There are no comments for Property RollupWindowMin in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("RollupWindowMin")]
        public virtual System.Nullable<int> RollupWindowMin
        {
            get
            {
                return this._RollupWindowMin;
            }
            set
            {
                this._RollupWindowMin = value;
                this.OnPropertyChanged("RollupWindowMin");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RollupWindowMin;
        /// <summary>
        /// There are no comments for Property RollupWindowMax in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("RollupWindowMax")]
        public virtual System.Nullable<int> RollupWindowMax
        {
            get
            {
                return this._RollupWindowMax;
            }
            set
            {
                this._RollupWindowMax = value;
                this.OnPropertyChanged("RollupWindowMax");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RollupWindowMax;
        /// <summary>
        /// There are no comments for Property RollupMonthly in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("RollupMonthly")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="RollupMonthly is required.")]
        public virtual bool RollupMonthly
        {
            get
            {
                return this._RollupMonthly;
            }
            set
            {
                this._RollupMonthly = value;
                this.OnPropertyChanged("RollupMonthly");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _RollupMonthly;
        /// <summary>
        /// There are no comments for Property RollupCount in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("RollupCount")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="RollupCount is required.")]
        public virtual long RollupCount
        {
            get
            {
                return this._RollupCount;
            }
            set
            {
                this._RollupCount = value;
                this.OnPropertyChanged("RollupCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _RollupCount;
        /// <summary>
        /// There are no comments for Property RollupCountOnMirror in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("RollupCountOnMirror")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="RollupCountOnMirror is required.")]
        public virtual long RollupCountOnMirror
        {
            get
            {
                return this._RollupCountOnMirror;
            }
            set
            {
                this._RollupCountOnMirror = value;
                this.OnPropertyChanged("RollupCountOnMirror");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _RollupCountOnMirror;
        /// <summary>
        /// There are no comments for Property SmallFileThreshold in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("SmallFileThreshold")]
        public virtual System.Nullable<int> SmallFileThreshold
        {
            get
            {
                return this._SmallFileThreshold;
            }
            set
            {
                this._SmallFileThreshold = value;
                this.OnPropertyChanged("SmallFileThreshold");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _SmallFileThreshold;
        /// <summary>
        /// There are no comments for Property BakReferEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BakReferEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="BakReferEnabled is required.")]
        public virtual bool BakReferEnabled
        {
            get
            {
                return this._BakReferEnabled;
            }
            set
            {
                this._BakReferEnabled = value;
                this.OnPropertyChanged("BakReferEnabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _BakReferEnabled;
        /// <summary>
        /// There are no comments for Property OverSpill in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("OverSpill")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="OverSpill is required.")]
        public virtual long OverSpill
        {
            get
            {
                return this._OverSpill;
            }
            set
            {
                this._OverSpill = value;
                this.OnPropertyChanged("OverSpill");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _OverSpill;
        /// <summary>
        /// There are no comments for Property NotifyType in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("NotifyType")]
        public virtual System.Nullable<int> NotifyType
        {
            get
            {
                return this._NotifyType;
            }
            set
            {
                this._NotifyType = value;
                this.OnPropertyChanged("NotifyType");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _NotifyType;
        /// <summary>
        /// There are no comments for Property NotificationEmails in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("NotificationEmails")]
        public virtual string NotificationEmails
        {
            get
            {
                return this._NotificationEmails;
            }
            set
            {
                this._NotificationEmails = value;
                this.OnPropertyChanged("NotificationEmails");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NotificationEmails;
        /// <summary>
        /// There are no comments for Property NotificationEmailsSender in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("NotificationEmailsSender")]
        public virtual string NotificationEmailsSender
        {
            get
            {
                return this._NotificationEmailsSender;
            }
            set
            {
                this._NotificationEmailsSender = value;
                this.OnPropertyChanged("NotificationEmailsSender");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NotificationEmailsSender;
        /// <summary>
        /// There are no comments for Property GroupMessage in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("GroupMessage")]
        public virtual string GroupMessage
        {
            get
            {
                return this._GroupMessage;
            }
            set
            {
                this._GroupMessage = value;
                this.OnPropertyChanged("GroupMessage");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GroupMessage;
        /// <summary>
        /// There are no comments for Property ProfileXML in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ProfileXML")]
        public virtual string ProfileXML
        {
            get
            {
                return this._ProfileXML;
            }
            set
            {
                this._ProfileXML = value;
                this.OnPropertyChanged("ProfileXML");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ProfileXML;
        /// <summary>
        /// There are no comments for Property NotifyMessage1 in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("NotifyMessage1")]
        public virtual string NotifyMessage1
        {
            get
            {
                return this._NotifyMessage1;
            }
            set
            {
                this._NotifyMessage1 = value;
                this.OnPropertyChanged("NotifyMessage1");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NotifyMessage1;
        /// <summary>
        /// There are no comments for Property NotifyMessage2 in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("NotifyMessage2")]
        public virtual string NotifyMessage2
        {
            get
            {
                return this._NotifyMessage2;
            }
            set
            {
                this._NotifyMessage2 = value;
                this.OnPropertyChanged("NotifyMessage2");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NotifyMessage2;
        /// <summary>
        /// There are no comments for Property NotifyMessage3 in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("NotifyMessage3")]
        public virtual string NotifyMessage3
        {
            get
            {
                return this._NotifyMessage3;
            }
            set
            {
                this._NotifyMessage3 = value;
                this.OnPropertyChanged("NotifyMessage3");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NotifyMessage3;
        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Notes")]
        public virtual string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                this._Notes = value;
                this.OnPropertyChanged("Notes");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Notes;
        /// <summary>
        /// There are no comments for Property ClientMaxVersion in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ClientMaxVersion")]
        public virtual string ClientMaxVersion
        {
            get
            {
                return this._ClientMaxVersion;
            }
            set
            {
                this._ClientMaxVersion = value;
                this.OnPropertyChanged("ClientMaxVersion");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientMaxVersion;
        /// <summary>
        /// There are no comments for Property LastBackupStatus in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastBackupStatus")]
        public virtual System.Nullable<int> LastBackupStatus
        {
            get
            {
                return this._LastBackupStatus;
            }
            set
            {
                this._LastBackupStatus = value;
                this.OnPropertyChanged("LastBackupStatus");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LastBackupStatus;
        /// <summary>
        /// There are no comments for Property LastBackupMessage in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastBackupMessage")]
        public virtual string LastBackupMessage
        {
            get
            {
                return this._LastBackupMessage;
            }
            set
            {
                this._LastBackupMessage = value;
                this.OnPropertyChanged("LastBackupMessage");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LastBackupMessage;
        /// <summary>
        /// There are no comments for Property ArchiveCount in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ArchiveCount")]
        public virtual System.Nullable<long> ArchiveCount
        {
            get
            {
                return this._ArchiveCount;
            }
            set
            {
                this._ArchiveCount = value;
                this.OnPropertyChanged("ArchiveCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ArchiveCount;
        /// <summary>
        /// There are no comments for Property LastArchiveDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastArchiveDate")]
        public virtual System.Nullable<global::System.DateTimeOffset> LastArchiveDate
        {
            get
            {
                return this._LastArchiveDate;
            }
            set
            {
                this._LastArchiveDate = value;
                this.OnPropertyChanged("LastArchiveDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastArchiveDate;
        /// <summary>
        /// There are no comments for Property LastArchiveStatus in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("LastArchiveStatus")]
        public virtual System.Nullable<int> LastArchiveStatus
        {
            get
            {
                return this._LastArchiveStatus;
            }
            set
            {
                this._LastArchiveStatus = value;
                this.OnPropertyChanged("LastArchiveStatus");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LastArchiveStatus;
        /// <summary>
        /// There are no comments for Property Restores in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Restores")]
        public virtual Microsoft.OData.Client.DataServiceCollection<Restores> Restores
        {
            get
            {
                return this._Restores;
            }
            set
            {
                this._Restores = value;
                this.OnPropertyChanged("Restores");
            }
        }
        /// <summary>
        /// There are no comments for Property Backups in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Backups")]
        public virtual Microsoft.OData.Client.DataServiceCollection<Backups> Backups
        {
            get
            {
                return this._Backups;
            }
            set
            {
                this._Backups = value;
                this.OnPropertyChanged("Backups");
            }
        }
        /// <summary>
        /// There are no comments for Property ExtraFields in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("ExtraFields")]
        public virtual Microsoft.OData.Client.DataServiceCollection<BackupAccountFields> ExtraFields
        {
            get
            {
                return this._ExtraFields;
            }
            set
            {
                this._ExtraFields = value;
                this.OnPropertyChanged("ExtraFields");
            }
        }
        /// <summary>
        /// There are no comments for Property Plugins in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("Plugins")]
        public virtual Microsoft.OData.Client.DataServiceCollection<BackupAccountPlugins> Plugins
        {
            get
            {
                return this._Plugins;
            }
            set
            {
                this._Plugins = value;
                this.OnPropertyChanged("Plugins");
            }
        }
        /// <summary>
        /// There are no comments for Property BackupAnalyses in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupAnalyses")]
        public virtual Microsoft.OData.Client.DataServiceCollection<Analysis> BackupAnalyses
        {
            get
            {
                return this._BackupAnalyses;
            }
            set
            {
                this._BackupAnalyses = value;
                this.OnPropertyChanged("BackupAnalyses");
            }
        }
        /// <summary>
        /// There are no comments for Property AccountAudits in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("AccountAudits")]
        public virtual Microsoft.OData.Client.DataServiceCollection<AuditBackupAccounts> AccountAudits
        {
            get
            {
                return this._AccountAudits;
            }
            set
            {
                this._AccountAudits = value;
                this.OnPropertyChanged("AccountAudits");
            }
        }
        #endregion
        #region ICollection<T> Helper Methods
        #region Restores
        /// <summary>
        /// There are no comments for Restores in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<Restores> _Restores = new Microsoft.OData.Client.DataServiceCollection<Restores>(null, Microsoft.OData.Client.TrackingMode.None);
        #endregion
        #region Backups
        /// <summary>
        /// There are no comments for Backups in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<Backups> _Backups = new Microsoft.OData.Client.DataServiceCollection<Backups>(null, Microsoft.OData.Client.TrackingMode.None);
        #endregion
        #region ExtraFields
        /// <summary>
        /// There are no comments for ExtraFields in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<BackupAccountFields> _ExtraFields = new Microsoft.OData.Client.DataServiceCollection<BackupAccountFields>(null, Microsoft.OData.Client.TrackingMode.None);
        #endregion
        #region Plugins
        /// <summary>
        /// There are no comments for Plugins in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<BackupAccountPlugins> _Plugins = new Microsoft.OData.Client.DataServiceCollection<BackupAccountPlugins>(null, Microsoft.OData.Client.TrackingMode.None);
        #endregion
        #region BackupAnalyses
        /// <summary>
        /// There are no comments for BackupAnalyses in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<Analysis> _BackupAnalyses = new Microsoft.OData.Client.DataServiceCollection<Analysis>(null, Microsoft.OData.Client.TrackingMode.None);
        #endregion
        #region AccountAudits
        /// <summary>
        /// There are no comments for AccountAudits in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<AuditBackupAccounts> _AccountAudits = new Microsoft.OData.Client.DataServiceCollection<AuditBackupAccounts>(null, Microsoft.OData.Client.TrackingMode.None);
        #endregion
        #endregion
        #region PropertyChanged
        /// <summary>
        /// The PropertyChanged event is raised whenever a property value changes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This method is invoked when a property changes and causes the
        /// PropertyChanged event to be raised.
        /// </summary>
        /// <param name="property">The property that changed.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
