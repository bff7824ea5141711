using System;

namespace Renvinex.RenvinexOdataService
{
#pragma warning disable 1591
    /// <summary>
    /// There are no comments for Renvinex.RenvinexOdataService.BackupGroupView in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.EntitySet("Groups")]
    [Microsoft.OData.Client.Key("Id")]
    [Microsoft.OData.Client.OriginalName("BackupGroupView")]
    public class BackupGroupView : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new BackupGroupView object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="groupType">Initial value of GroupType.</param>
        /// <param name="maxUsers">Initial value of MaxUsers.</param>
        /// <param name="maxSize">Initial value of MaxSize.</param>
        /// <param name="overSpill">Initial value of OverSpill.</param>
        /// <param name="demo">Initial value of Demo.</param>
        /// <param name="disabled">Initial value of Disabled.</param>
        /// <param name="defaultLimit">Initial value of DefaultLimit.</param>
        /// <param name="forceAdvert">Initial value of ForceAdvert.</param>
        /// <param name="rollupMonthly">Initial value of RollupMonthly.</param>
        /// <param name="rollupCount">Initial value of RollupCount.</param>
        /// <param name="mirroringEnabled">Initial value of MirroringEnabled.</param>
        /// <param name="restoreFromMirrorEnabled">Initial value of RestoreFromMirrorEnabled.</param>
        /// <param name="hSMEnabled">Initial value of HSMEnabled.</param>
        /// <param name="bakReferEnabled">Initial value of BakReferEnabled.</param>
        /// <param name="createdOn">Initial value of CreatedOn.</param>
        /// <param name="deleted">Initial value of Deleted.</param>
        /// <param name="groupGuid">Initial value of GroupGuid.</param>
        /// <param name="retentionEnabled">Initial value of RetentionEnabled.</param>
        /// <param name="dataSovereignty">Initial value of DataSovereignty.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BackupGroupView CreateBackupGroupView(long ID, long groupType, long maxUsers, long maxSize, long overSpill, bool demo, bool disabled, long defaultLimit, bool forceAdvert, bool rollupMonthly, long rollupCount, bool mirroringEnabled, bool restoreFromMirrorEnabled, bool hSMEnabled, bool bakReferEnabled, System.DateTimeOffset createdOn, bool deleted, System.Guid groupGuid, bool retentionEnabled, bool dataSovereignty)
        {
            BackupGroupView backupGroupView = new BackupGroupView();
            backupGroupView.Id = ID;
            backupGroupView.GroupType = groupType;
            backupGroupView.MaxUsers = maxUsers;
            backupGroupView.MaxSize = maxSize;
            backupGroupView.OverSpill = overSpill;
            backupGroupView.Demo = demo;
            backupGroupView.Disabled = disabled;
            backupGroupView.DefaultLimit = defaultLimit;
            backupGroupView.ForceAdvert = forceAdvert;
            backupGroupView.RollupMonthly = rollupMonthly;
            backupGroupView.RollupCount = rollupCount;
            backupGroupView.MirroringEnabled = mirroringEnabled;
            backupGroupView.RestoreFromMirrorEnabled = restoreFromMirrorEnabled;
            backupGroupView.HSMEnabled = hSMEnabled;
            backupGroupView.BakReferEnabled = bakReferEnabled;
            backupGroupView.CreatedOn = createdOn;
            backupGroupView.Deleted = deleted;
            backupGroupView.GroupGuid = groupGuid;
            backupGroupView.RetentionEnabled = retentionEnabled;
            backupGroupView.DataSovereignty = dataSovereignty;
            return backupGroupView;
        }

        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Id")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Name")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
                this.OnPropertyChanged("Name");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        /// <summary>
        /// There are no comments for Property CompanyName in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("CompanyName")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string CompanyName
        {
            get
            {
                return this._CompanyName;
            }
            set
            {
                this._CompanyName = value;
                this.OnPropertyChanged("CompanyName");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CompanyName;

        /// <summary>
        /// There are no comments for Property GroupType in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("GroupType")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="GroupType is required.")]
        public virtual long GroupType
        {
            get
            {
                return this._GroupType;
            }
            set
            {
                this._GroupType = value;
                this.OnPropertyChanged("GroupType");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _GroupType;

        /// <summary>
        /// There are no comments for Property ParentId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("ParentId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> ParentId
        {
            get
            {
                return this._ParentId;
            }
            set
            {
                this._ParentId = value;
                this.OnPropertyChanged("ParentId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ParentId;

        /// <summary>
        /// There are no comments for Property BackupServerId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("BackupServerId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> BackupServerId
        {
            get
            {
                return this._BackupServerId;
            }
            set
            {
                this._BackupServerId = value;
                this.OnPropertyChanged("BackupServerId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _BackupServerId;

        /// <summary>
        /// There are no comments for Property NewBackupServerId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("NewBackupServerId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> NewBackupServerId
        {
            get
            {
                return this._NewBackupServerId;
            }
            set
            {
                this._NewBackupServerId = value;
                this.OnPropertyChanged("NewBackupServerId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _NewBackupServerId;

        /// <summary>
        /// There are no comments for Property GroupKey in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("GroupKey")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string GroupKey
        {
            get
            {
                return this._GroupKey;
            }
            set
            {
                this._GroupKey = value;
                this.OnPropertyChanged("GroupKey");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GroupKey;

        /// <summary>
        /// There are no comments for Property AdminKey in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("AdminKey")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AdminKey
        {
            get
            {
                return this._AdminKey;
            }
            set
            {
                this._AdminKey = value;
                this.OnPropertyChanged("AdminKey");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdminKey;

        /// <summary>
        /// There are no comments for Property MaxUsers in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("MaxUsers")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="MaxUsers is required.")]
        public virtual long MaxUsers
        {
            get
            {
                return this._MaxUsers;
            }
            set
            {
                this._MaxUsers = value;
                this.OnPropertyChanged("MaxUsers");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _MaxUsers;

        /// <summary>
        /// There are no comments for Property MaxSize in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("MaxSize")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="MaxSize is required.")]
        public virtual long MaxSize
        {
            get
            {
                return this._MaxSize;
            }
            set
            {
                this._MaxSize = value;
                this.OnPropertyChanged("MaxSize");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _MaxSize;

        /// <summary>
        /// There are no comments for Property OverSpill in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("OverSpill")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property Demo in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Demo")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Demo is required.")]
        public virtual bool Demo
        {
            get
            {
                return this._Demo;
            }
            set
            {
                this._Demo = value;
                this.OnPropertyChanged("Demo");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Demo;

        /// <summary>
        /// There are no comments for Property Disabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Disabled")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Disabled is required.")]
        public virtual bool Disabled
        {
            get
            {
                return this._Disabled;
            }
            set
            {
                this._Disabled = value;
                this.OnPropertyChanged("Disabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Disabled;

        /// <summary>
        /// There are no comments for Property DisableDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("DisableDate")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> DisableDate
        {
            get
            {
                return this._DisableDate;
            }
            set
            {
                this._DisableDate = value;
                this.OnPropertyChanged("DisableDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _DisableDate;

        /// <summary>
        /// There are no comments for Property LasteStorageServerId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("LasteStorageServerId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> LasteStorageServerId
        {
            get
            {
                return this._LasteStorageServerId;
            }
            set
            {
                this._LasteStorageServerId = value;
                this.OnPropertyChanged("LasteStorageServerId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _LasteStorageServerId;

        /// <summary>
        /// There are no comments for Property DefaultLimit in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("DefaultLimit")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="DefaultLimit is required.")]
        public virtual long DefaultLimit
        {
            get
            {
                return this._DefaultLimit;
            }
            set
            {
                this._DefaultLimit = value;
                this.OnPropertyChanged("DefaultLimit");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _DefaultLimit;

        /// <summary>
        /// There are no comments for Property ForceAdvert in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("ForceAdvert")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property NotifyType in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("NotifyType")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> NotifyType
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
        private Nullable<int> _NotifyType;

        /// <summary>
        /// There are no comments for Property RollupWindowMin in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("RollupWindowMin")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> RollupWindowMin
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
        private Nullable<int> _RollupWindowMin;

        /// <summary>
        /// There are no comments for Property RollupWindowMax in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("RollupWindowMax")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> RollupWindowMax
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
        private Nullable<int> _RollupWindowMax;

        /// <summary>
        /// There are no comments for Property RollupMonthly in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("RollupMonthly")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Microsoft.OData.Client.OriginalName("RollupCount")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Microsoft.OData.Client.OriginalName("RollupCountOnMirror")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> RollupCountOnMirror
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
        private Nullable<int> _RollupCountOnMirror;

        /// <summary>
        /// There are no comments for Property AccountManager in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("AccountManager")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AccountManager
        {
            get
            {
                return this._AccountManager;
            }
            set
            {
                this._AccountManager = value;
                this.OnPropertyChanged("AccountManager");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AccountManager;

        /// <summary>
        /// There are no comments for Property DisableAccountAfter in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("DisableAccountAfter")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> DisableAccountAfter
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
        private Nullable<int> _DisableAccountAfter;

        /// <summary>
        /// There are no comments for Property DeleteAccountAfter in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("DeleteAccountAfter")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> DeleteAccountAfter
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
        private Nullable<int> _DeleteAccountAfter;

        /// <summary>
        /// There are no comments for Property MirroringEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("MirroringEnabled")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Microsoft.OData.Client.OriginalName("MirrorPriority")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> MirrorPriority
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
        private Nullable<int> _MirrorPriority;

        /// <summary>
        /// There are no comments for Property RestoreFromMirrorEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("RestoreFromMirrorEnabled")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property AutoUpdate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("AutoUpdate")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AutoUpdate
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
        private Nullable<int> _AutoUpdate;

        /// <summary>
        /// There are no comments for Property HSMEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("HSMEnabled")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property BakReferEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("BakReferEnabled")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property CreatedOn in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("CreatedOn")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="CreatedOn is required.")]
        public virtual System.DateTimeOffset CreatedOn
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
        private System.DateTimeOffset _CreatedOn;

        /// <summary>
        /// There are no comments for Property ModifiedOn in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("ModifiedOn")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> ModifiedOn
        {
            get
            {
                return this._ModifiedOn;
            }
            set
            {
                this._ModifiedOn = value;
                this.OnPropertyChanged("ModifiedOn");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _ModifiedOn;

        /// <summary>
        /// There are no comments for Property ModifiedBy in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("ModifiedBy")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                this._ModifiedBy = value;
                this.OnPropertyChanged("ModifiedBy");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ModifiedBy;

        /// <summary>
        /// There are no comments for Property Deleted in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Deleted")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Deleted is required.")]
        public virtual bool Deleted
        {
            get
            {
                return this._Deleted;
            }
            set
            {
                this._Deleted = value;
                this.OnPropertyChanged("Deleted");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Deleted;

        /// <summary>
        /// There are no comments for Property Cert in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Cert")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Cert
        {
            get
            {
                return this._Cert;
            }
            set
            {
                this._Cert = value;
                this.OnPropertyChanged("Cert");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Cert;

        /// <summary>
        /// There are no comments for Property SearchCert in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("SearchCert")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SearchCert
        {
            get
            {
                return this._SearchCert;
            }
            set
            {
                this._SearchCert = value;
                this.OnPropertyChanged("SearchCert");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SearchCert;

        /// <summary>
        /// There are no comments for Property NotificationEmails in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("NotificationEmails")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Microsoft.OData.Client.OriginalName("NotificationEmailsSender")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property AdvertURL in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("AdvertURL")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property GroupMessage in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("GroupMessage")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property NotifyMessage1 in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("NotifyMessage1")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Microsoft.OData.Client.OriginalName("NotifyMessage2")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Microsoft.OData.Client.OriginalName("NotifyMessage3")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property ProfiledSettings in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("ProfiledSettings")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ProfiledSettings
        {
            get
            {
                return this._ProfiledSettings;
            }
            set
            {
                this._ProfiledSettings = value;
                this.OnPropertyChanged("ProfiledSettings");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ProfiledSettings;

        /// <summary>
        /// There are no comments for Property SisBehaviour in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("SisBehaviour")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> SisBehaviour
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
        private Nullable<int> _SisBehaviour;

        /// <summary>
        /// There are no comments for Property SmallFileThreshold in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("SmallFileThreshold")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> SmallFileThreshold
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
        private Nullable<int> _SmallFileThreshold;

        /// <summary>
        /// There are no comments for Property StoragePoolId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("StoragePoolId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> StoragePoolId
        {
            get
            {
                return this._StoragePoolId;
            }
            set
            {
                this._StoragePoolId = value;
                this.OnPropertyChanged("StoragePoolId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _StoragePoolId;

        /// <summary>
        /// There are no comments for Property GroupPath in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("GroupPath")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string GroupPath
        {
            get
            {
                return this._GroupPath;
            }
            set
            {
                this._GroupPath = value;
                this.OnPropertyChanged("GroupPath");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GroupPath;

        /// <summary>
        /// There are no comments for Property StorageServerIp in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("StorageServerIp")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StorageServerIp
        {
            get
            {
                return this._StorageServerIp;
            }
            set
            {
                this._StorageServerIp = value;
                this.OnPropertyChanged("StorageServerIp");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StorageServerIp;

        /// <summary>
        /// There are no comments for Property StorageServerPort in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("StorageServerPort")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> StorageServerPort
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
        private Nullable<int> _StorageServerPort;

        /// <summary>
        /// There are no comments for Property StoragePool in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("StoragePool")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StoragePool
        {
            get
            {
                return this._StoragePool;
            }
            set
            {
                this._StoragePool = value;
                this.OnPropertyChanged("StoragePool");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StoragePool;

        /// <summary>
        /// There are no comments for Property Features in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Features")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Features
        {
            get
            {
                return this._Features;
            }
            set
            {
                this._Features = value;
                this.OnPropertyChanged("Features");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Features;

        /// <summary>
        /// There are no comments for Property ExternalRef in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("ExternalRef")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ExternalRef
        {
            get
            {
                return this._ExternalRef;
            }
            set
            {
                this._ExternalRef = value;
                this.OnPropertyChanged("ExternalRef");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ExternalRef;

        /// <summary>
        /// There are no comments for Property GroupGuid in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("GroupGuid")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="GroupGuid is required.")]
        public virtual System.Guid GroupGuid
        {
            get
            {
                return this._GroupGuid;
            }
            set
            {
                this._GroupGuid = value;
                this.OnPropertyChanged("GroupGuid");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _GroupGuid;

        /// <summary>
        /// There are no comments for Property ClientMaxVersion in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("ClientMaxVersion")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property RetentionEnabled in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("RetentionEnabled")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="RetentionEnabled is required.")]
        public virtual bool RetentionEnabled
        {
            get
            {
                return this._RetentionEnabled;
            }
            set
            {
                this._RetentionEnabled = value;
                this.OnPropertyChanged("RetentionEnabled");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _RetentionEnabled;

        /// <summary>
        /// There are no comments for Property RetentionPolicyId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("RetentionPolicyId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> RetentionPolicyId
        {
            get
            {
                return this._RetentionPolicyId;
            }
            set
            {
                this._RetentionPolicyId = value;
                this.OnPropertyChanged("RetentionPolicyId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _RetentionPolicyId;

        /// <summary>
        /// There are no comments for Property GroupLevel in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("GroupLevel")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string GroupLevel
        {
            get
            {
                return this._GroupLevel;
            }
            set
            {
                this._GroupLevel = value;
                this.OnPropertyChanged("GroupLevel");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GroupLevel;

        /// <summary>
        /// There are no comments for Property CompanyGroupId in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("CompanyGroupId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> CompanyGroupId
        {
            get
            {
                return this._CompanyGroupId;
            }
            set
            {
                this._CompanyGroupId = value;
                this.OnPropertyChanged("CompanyGroupId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _CompanyGroupId;

        /// <summary>
        /// There are no comments for Property DataSovereignty in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("DataSovereignty")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="DataSovereignty is required.")]
        public virtual bool DataSovereignty
        {
            get
            {
                return this._DataSovereignty;
            }
            set
            {
                this._DataSovereignty = value;
                this.OnPropertyChanged("DataSovereignty");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _DataSovereignty;

        /// <summary>
        /// There are no comments for Property Accounts in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("Accounts")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceCollection<BackupAccountView> Accounts
        {
            get
            {
                return this._Accounts;
            }
            set
            {
                this._Accounts = value;
                this.OnPropertyChanged("Accounts");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<BackupAccountView> _Accounts = new Microsoft.OData.Client.DataServiceCollection<BackupAccountView>(null, Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// There are no comments for Property GroupAudits in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalName("GroupAudits")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceCollection<AuditBackupGroups> GroupAudits
        {
            get
            {
                return this._GroupAudits;
            }
            set
            {
                this._GroupAudits = value;
                this.OnPropertyChanged("GroupAudits");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<AuditBackupGroups> _GroupAudits = new Microsoft.OData.Client.DataServiceCollection<AuditBackupGroups>(null, Microsoft.OData.Client.TrackingMode.None);
        
        #region INotifyPropertyChanged Members

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
#pragma warning restore 1591
}
