namespace Renvinex.RenvinexOdataService
{
    #pragma warning disable 1591

        /// <summary>
        /// There are no comments for Renvinex.RenvinexOdataService.BackupGroups in the schema.
        /// </summary>
        /// <KeyProperties>
        /// Id
        /// </KeyProperties>
        [Microsoft.OData.Client.OriginalNameAttribute("BackupGroups")]
        [Microsoft.OData.Client.KeyAttribute("Id")]
        public partial class BackupGroups : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Create a new BackupGroups object.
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
            public static BackupGroups CreateBackupGroups(long ID, long groupType, long maxUsers, long maxSize, long overSpill, bool demo, bool disabled, long defaultLimit, bool forceAdvert, bool rollupMonthly, long rollupCount, bool mirroringEnabled, bool restoreFromMirrorEnabled, bool hSMEnabled, bool bakReferEnabled, global::System.DateTimeOffset createdOn, bool deleted, global::System.Guid groupGuid, bool retentionEnabled, bool dataSovereignty)
            {
                global::Renvinex.RenvinexOdataService.BackupGroups backupGroups = new global::Renvinex.RenvinexOdataService.BackupGroups();
                backupGroups.Id = ID;
                backupGroups.GroupType = groupType;
                backupGroups.MaxUsers = maxUsers;
                backupGroups.MaxSize = maxSize;
                backupGroups.OverSpill = overSpill;
                backupGroups.Demo = demo;
                backupGroups.Disabled = disabled;
                backupGroups.DefaultLimit = defaultLimit;
                backupGroups.ForceAdvert = forceAdvert;
                backupGroups.RollupMonthly = rollupMonthly;
                backupGroups.RollupCount = rollupCount;
                backupGroups.MirroringEnabled = mirroringEnabled;
                backupGroups.RestoreFromMirrorEnabled = restoreFromMirrorEnabled;
                backupGroups.HSMEnabled = hSMEnabled;
                backupGroups.BakReferEnabled = bakReferEnabled;
                backupGroups.CreatedOn = createdOn;
                backupGroups.Deleted = deleted;
                backupGroups.GroupGuid = groupGuid;
                backupGroups.RetentionEnabled = retentionEnabled;
                backupGroups.DataSovereignty = dataSovereignty;
                return backupGroups;
            }
            /// <summary>
            /// There are no comments for Id in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("Id")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
            public virtual long Id
            {
                get
                {
                    return this._Id;
                }
                set
                {
                    this.OnIdChanging(value);
                    this._Id = value;
                    this.OnIdChanged();
                    this.OnPropertyChanged("Id");
                }
            }
            private long _Id;
            partial void OnIdChanging(long value);
            partial void OnIdChanged();
            
            /// <summary>
            /// There are no comments for Name in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("Name")]
            public virtual string Name
            {
                get
                {
                    return this._Name;
                }
                set
                {
                    this.OnNameChanging(value);
                    this._Name = value;
                    this.OnNameChanged();
                    this.OnPropertyChanged("Name");
                }
            }
            private string _Name;
            partial void OnNameChanging(string value);
            partial void OnNameChanged();
            
            /// <summary>
            /// There are no comments for GroupType in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("GroupType")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="GroupType is required.")]
            public virtual long GroupType
            {
                get
                {
                    return this._GroupType;
                }
                set
                {
                    this.OnGroupTypeChanging(value);
                    this._GroupType = value;
                    this.OnGroupTypeChanged();
                    this.OnPropertyChanged("GroupType");
                }
            }
            private long _GroupType;
            partial void OnGroupTypeChanging(long value);
            partial void OnGroupTypeChanged();
            
            /// <summary>
            /// There are no comments for ParentId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ParentId")]
            public virtual global::System.Nullable<int> ParentId
            {
                get
                {
                    return this._ParentId;
                }
                set
                {
                    this.OnParentIdChanging(value);
                    this._ParentId = value;
                    this.OnParentIdChanged();
                    this.OnPropertyChanged("ParentId");
                }
            }
            private global::System.Nullable<int> _ParentId;
            partial void OnParentIdChanging(global::System.Nullable<int> value);
            partial void OnParentIdChanged();
            
            /// <summary>
            /// There are no comments for BackupServerId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("BackupServerId")]
            public virtual global::System.Nullable<int> BackupServerId
            {
                get
                {
                    return this._BackupServerId;
                }
                set
                {
                    this.OnBackupServerIdChanging(value);
                    this._BackupServerId = value;
                    this.OnBackupServerIdChanged();
                    this.OnPropertyChanged("BackupServerId");
                }
            }
            private global::System.Nullable<int> _BackupServerId;
            partial void OnBackupServerIdChanging(global::System.Nullable<int> value);
            partial void OnBackupServerIdChanged();
            
            /// <summary>
            /// There are no comments for NewBackupServerId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("NewBackupServerId")]
            public virtual global::System.Nullable<int> NewBackupServerId
            {
                get
                {
                    return this._NewBackupServerId;
                }
                set
                {
                    this.OnNewBackupServerIdChanging(value);
                    this._NewBackupServerId = value;
                    this.OnNewBackupServerIdChanged();
                    this.OnPropertyChanged("NewBackupServerId");
                }
            }
            private global::System.Nullable<int> _NewBackupServerId;
            partial void OnNewBackupServerIdChanging(global::System.Nullable<int> value);
            partial void OnNewBackupServerIdChanged();
            
            /// <summary>
            /// There are no comments for GroupKey in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("GroupKey")]
            public virtual string GroupKey
            {
                get
                {
                    return this._GroupKey;
                }
                set
                {
                    this.OnGroupKeyChanging(value);
                    this._GroupKey = value;
                    this.OnGroupKeyChanged();
                    this.OnPropertyChanged("GroupKey");
                }
            }
            private string _GroupKey;
            partial void OnGroupKeyChanging(string value);
            partial void OnGroupKeyChanged();
            
            /// <summary>
            /// There are no comments for AdminKey in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("AdminKey")]
            public virtual string AdminKey
            {
                get
                {
                    return this._AdminKey;
                }
                set
                {
                    this.OnAdminKeyChanging(value);
                    this._AdminKey = value;
                    this.OnAdminKeyChanged();
                    this.OnPropertyChanged("AdminKey");
                }
            }
            private string _AdminKey;
            partial void OnAdminKeyChanging(string value);
            partial void OnAdminKeyChanged();
            
            /// <summary>
            /// There are no comments for MaxUsers in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("MaxUsers")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="MaxUsers is required.")]
            public virtual long MaxUsers
            {
                get
                {
                    return this._MaxUsers;
                }
                set
                {
                    this.OnMaxUsersChanging(value);
                    this._MaxUsers = value;
                    this.OnMaxUsersChanged();
                    this.OnPropertyChanged("MaxUsers");
                }
            }
            private long _MaxUsers;
            partial void OnMaxUsersChanging(long value);
            partial void OnMaxUsersChanged();
            
            /// <summary>
            /// There are no comments for MaxSize in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("MaxSize")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="MaxSize is required.")]
            public virtual long MaxSize
            {
                get
                {
                    return this._MaxSize;
                }
                set
                {
                    this.OnMaxSizeChanging(value);
                    this._MaxSize = value;
                    this.OnMaxSizeChanged();
                    this.OnPropertyChanged("MaxSize");
                }
            }
            private long _MaxSize;
            partial void OnMaxSizeChanging(long value);
            partial void OnMaxSizeChanged();
            
            /// <summary>
            /// There are no comments for OverSpill in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("OverSpill")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="OverSpill is required.")]
            public virtual long OverSpill
            {
                get
                {
                    return this._OverSpill;
                }
                set
                {
                    this.OnOverSpillChanging(value);
                    this._OverSpill = value;
                    this.OnOverSpillChanged();
                    this.OnPropertyChanged("OverSpill");
                }
            }
            private long _OverSpill;
            partial void OnOverSpillChanging(long value);
            partial void OnOverSpillChanged();
            
            /// <summary>
            /// There are no comments for Demo in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("Demo")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Demo is required.")]
            public virtual bool Demo
            {
                get
                {
                    return this._Demo;
                }
                set
                {
                    this.OnDemoChanging(value);
                    this._Demo = value;
                    this.OnDemoChanged();
                    this.OnPropertyChanged("Demo");
                }
            }
            private bool _Demo;
            partial void OnDemoChanging(bool value);
            partial void OnDemoChanged();
            
            /// <summary>
            /// There are no comments for Disabled in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("Disabled")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Disabled is required.")]
            public virtual bool Disabled
            {
                get
                {
                    return this._Disabled;
                }
                set
                {
                    this.OnDisabledChanging(value);
                    this._Disabled = value;
                    this.OnDisabledChanged();
                    this.OnPropertyChanged("Disabled");
                }
            }
            private bool _Disabled;
            partial void OnDisabledChanging(bool value);
            partial void OnDisabledChanged();
            
            /// <summary>
            /// There are no comments for DisableDate in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("DisableDate")]
            public virtual global::System.Nullable<global::System.DateTimeOffset> DisableDate
            {
                get
                {
                    return this._DisableDate;
                }
                set
                {
                    this.OnDisableDateChanging(value);
                    this._DisableDate = value;
                    this.OnDisableDateChanged();
                    this.OnPropertyChanged("DisableDate");
                }
            }
            private global::System.Nullable<global::System.DateTimeOffset> _DisableDate;
            partial void OnDisableDateChanging(global::System.Nullable<global::System.DateTimeOffset> value);
            partial void OnDisableDateChanged();
            
            /// <summary>
            /// There are no comments for LasteStorageServerId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("LasteStorageServerId")]
            public virtual global::System.Nullable<int> LasteStorageServerId
            {
                get
                {
                    return this._LasteStorageServerId;
                }
                set
                {
                    this.OnLasteStorageServerIdChanging(value);
                    this._LasteStorageServerId = value;
                    this.OnLasteStorageServerIdChanged();
                    this.OnPropertyChanged("LasteStorageServerId");
                }
            }
            private global::System.Nullable<int> _LasteStorageServerId;
            partial void OnLasteStorageServerIdChanging(global::System.Nullable<int> value);
            partial void OnLasteStorageServerIdChanged();
            
            /// <summary>
            /// There are no comments for DefaultLimit in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("DefaultLimit")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="DefaultLimit is required.")]
            public virtual long DefaultLimit
            {
                get
                {
                    return this._DefaultLimit;
                }
                set
                {
                    this.OnDefaultLimitChanging(value);
                    this._DefaultLimit = value;
                    this.OnDefaultLimitChanged();
                    this.OnPropertyChanged("DefaultLimit");
                }
            }
            private long _DefaultLimit;
            partial void OnDefaultLimitChanging(long value);
            partial void OnDefaultLimitChanged();
            
            /// <summary>
            /// There are no comments for ForceAdvert in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ForceAdvert")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ForceAdvert is required.")]
            public virtual bool ForceAdvert
            {
                get
                {
                    return this._ForceAdvert;
                }
                set
                {
                    this.OnForceAdvertChanging(value);
                    this._ForceAdvert = value;
                    this.OnForceAdvertChanged();
                    this.OnPropertyChanged("ForceAdvert");
                }
            }
            private bool _ForceAdvert;
            partial void OnForceAdvertChanging(bool value);
            partial void OnForceAdvertChanged();
            
            /// <summary>
            /// There are no comments for NotifyType in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("NotifyType")]
            public virtual global::System.Nullable<int> NotifyType
            {
                get
                {
                    return this._NotifyType;
                }
                set
                {
                    this.OnNotifyTypeChanging(value);
                    this._NotifyType = value;
                    this.OnNotifyTypeChanged();
                    this.OnPropertyChanged("NotifyType");
                }
            }
            private global::System.Nullable<int> _NotifyType;
            partial void OnNotifyTypeChanging(global::System.Nullable<int> value);
            partial void OnNotifyTypeChanged();
            
            /// <summary>
            /// There are no comments for RollupWindowMin in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RollupWindowMin")]
            public virtual global::System.Nullable<int> RollupWindowMin
            {
                get
                {
                    return this._RollupWindowMin;
                }
                set
                {
                    this.OnRollupWindowMinChanging(value);
                    this._RollupWindowMin = value;
                    this.OnRollupWindowMinChanged();
                    this.OnPropertyChanged("RollupWindowMin");
                }
            }
            private global::System.Nullable<int> _RollupWindowMin;
            partial void OnRollupWindowMinChanging(global::System.Nullable<int> value);
            partial void OnRollupWindowMinChanged();
            
            /// <summary>
            /// There are no comments for RollupWindowMax in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RollupWindowMax")]
            public virtual global::System.Nullable<int> RollupWindowMax
            {
                get
                {
                    return this._RollupWindowMax;
                }
                set
                {
                    this.OnRollupWindowMaxChanging(value);
                    this._RollupWindowMax = value;
                    this.OnRollupWindowMaxChanged();
                    this.OnPropertyChanged("RollupWindowMax");
                }
            }
            private global::System.Nullable<int> _RollupWindowMax;
            partial void OnRollupWindowMaxChanging(global::System.Nullable<int> value);
            partial void OnRollupWindowMaxChanged();
            
            /// <summary>
            /// There are no comments for RollupMonthly in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RollupMonthly")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="RollupMonthly is required.")]
            public virtual bool RollupMonthly
            {
                get
                {
                    return this._RollupMonthly;
                }
                set
                {
                    this.OnRollupMonthlyChanging(value);
                    this._RollupMonthly = value;
                    this.OnRollupMonthlyChanged();
                    this.OnPropertyChanged("RollupMonthly");
                }
            }
            private bool _RollupMonthly;
            partial void OnRollupMonthlyChanging(bool value);
            partial void OnRollupMonthlyChanged();
            
            /// <summary>
            /// There are no comments for RollupCount in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RollupCount")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="RollupCount is required.")]
            public virtual long RollupCount
            {
                get
                {
                    return this._RollupCount;
                }
                set
                {
                    this.OnRollupCountChanging(value);
                    this._RollupCount = value;
                    this.OnRollupCountChanged();
                    this.OnPropertyChanged("RollupCount");
                }
            }
            private long _RollupCount;
            partial void OnRollupCountChanging(long value);
            partial void OnRollupCountChanged();
            
            /// <summary>
            /// There are no comments for RollupCountOnMirror in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RollupCountOnMirror")]
            public virtual global::System.Nullable<int> RollupCountOnMirror
            {
                get
                {
                    return this._RollupCountOnMirror;
                }
                set
                {
                    this.OnRollupCountOnMirrorChanging(value);
                    this._RollupCountOnMirror = value;
                    this.OnRollupCountOnMirrorChanged();
                    this.OnPropertyChanged("RollupCountOnMirror");
                }
            }
            private global::System.Nullable<int> _RollupCountOnMirror;
            partial void OnRollupCountOnMirrorChanging(global::System.Nullable<int> value);
            partial void OnRollupCountOnMirrorChanged();
            
            /// <summary>
            /// There are no comments for AccountManager in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("AccountManager")]
            public virtual string AccountManager
            {
                get
                {
                    return this._AccountManager;
                }
                set
                {
                    this.OnAccountManagerChanging(value);
                    this._AccountManager = value;
                    this.OnAccountManagerChanged();
                    this.OnPropertyChanged("AccountManager");
                }
            }
            private string _AccountManager;
            partial void OnAccountManagerChanging(string value);
            partial void OnAccountManagerChanged();
            
            /// <summary>
            /// There are no comments for DisableAccountAfter in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("DisableAccountAfter")]
            public virtual global::System.Nullable<int> DisableAccountAfter
            {
                get
                {
                    return this._DisableAccountAfter;
                }
                set
                {
                    this.OnDisableAccountAfterChanging(value);
                    this._DisableAccountAfter = value;
                    this.OnDisableAccountAfterChanged();
                    this.OnPropertyChanged("DisableAccountAfter");
                }
            }
            private global::System.Nullable<int> _DisableAccountAfter;
            partial void OnDisableAccountAfterChanging(global::System.Nullable<int> value);
            partial void OnDisableAccountAfterChanged();
            
            /// <summary>
            /// There are no comments for DeleteAccountAfter in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("DeleteAccountAfter")]
            public virtual global::System.Nullable<int> DeleteAccountAfter
            {
                get
                {
                    return this._DeleteAccountAfter;
                }
                set
                {
                    this.OnDeleteAccountAfterChanging(value);
                    this._DeleteAccountAfter = value;
                    this.OnDeleteAccountAfterChanged();
                    this.OnPropertyChanged("DeleteAccountAfter");
                }
            }
            private global::System.Nullable<int> _DeleteAccountAfter;
            partial void OnDeleteAccountAfterChanging(global::System.Nullable<int> value);
            partial void OnDeleteAccountAfterChanged();
            
            /// <summary>
            /// There are no comments for MirroringEnabled in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("MirroringEnabled")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="MirroringEnabled is required.")]
            public virtual bool MirroringEnabled
            {
                get
                {
                    return this._MirroringEnabled;
                }
                set
                {
                    this.OnMirroringEnabledChanging(value);
                    this._MirroringEnabled = value;
                    this.OnMirroringEnabledChanged();
                    this.OnPropertyChanged("MirroringEnabled");
                }
            }
            private bool _MirroringEnabled;
            partial void OnMirroringEnabledChanging(bool value);
            partial void OnMirroringEnabledChanged();
            
            /// <summary>
            /// There are no comments for MirrorPriority in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("MirrorPriority")]
            public virtual global::System.Nullable<int> MirrorPriority
            {
                get
                {
                    return this._MirrorPriority;
                }
                set
                {
                    this.OnMirrorPriorityChanging(value);
                    this._MirrorPriority = value;
                    this.OnMirrorPriorityChanged();
                    this.OnPropertyChanged("MirrorPriority");
                }
            }
            private global::System.Nullable<int> _MirrorPriority;
            partial void OnMirrorPriorityChanging(global::System.Nullable<int> value);
            partial void OnMirrorPriorityChanged();
            
            /// <summary>
            /// There are no comments for RestoreFromMirrorEnabled in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RestoreFromMirrorEnabled")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="RestoreFromMirrorEnabled is required.")]
            public virtual bool RestoreFromMirrorEnabled
            {
                get
                {
                    return this._RestoreFromMirrorEnabled;
                }
                set
                {
                    this.OnRestoreFromMirrorEnabledChanging(value);
                    this._RestoreFromMirrorEnabled = value;
                    this.OnRestoreFromMirrorEnabledChanged();
                    this.OnPropertyChanged("RestoreFromMirrorEnabled");
                }
            }
            private bool _RestoreFromMirrorEnabled;
            partial void OnRestoreFromMirrorEnabledChanging(bool value);
            partial void OnRestoreFromMirrorEnabledChanged();
            
            /// <summary>
            /// There are no comments for AutoUpdate in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("AutoUpdate")]
            public virtual global::System.Nullable<int> AutoUpdate
            {
                get
                {
                    return this._AutoUpdate;
                }
                set
                {
                    this.OnAutoUpdateChanging(value);
                    this._AutoUpdate = value;
                    this.OnAutoUpdateChanged();
                    this.OnPropertyChanged("AutoUpdate");
                }
            }
            private global::System.Nullable<int> _AutoUpdate;
            partial void OnAutoUpdateChanging(global::System.Nullable<int> value);
            partial void OnAutoUpdateChanged();
            
            /// <summary>
            /// There are no comments for HSMEnabled in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("HSMEnabled")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="HSMEnabled is required.")]
            public virtual bool HSMEnabled
            {
                get
                {
                    return this._HSMEnabled;
                }
                set
                {
                    this.OnHSMEnabledChanging(value);
                    this._HSMEnabled = value;
                    this.OnHSMEnabledChanged();
                    this.OnPropertyChanged("HSMEnabled");
                }
            }
            private bool _HSMEnabled;
            partial void OnHSMEnabledChanging(bool value);
            partial void OnHSMEnabledChanged();
            
            /// <summary>
            /// There are no comments for BakReferEnabled in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("BakReferEnabled")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BakReferEnabled is required.")]
            public virtual bool BakReferEnabled
            {
                get
                {
                    return this._BakReferEnabled;
                }
                set
                {
                    this.OnBakReferEnabledChanging(value);
                    this._BakReferEnabled = value;
                    this.OnBakReferEnabledChanged();
                    this.OnPropertyChanged("BakReferEnabled");
                }
            }
            private bool _BakReferEnabled;
            partial void OnBakReferEnabledChanging(bool value);
            partial void OnBakReferEnabledChanged();
            
            /// <summary>
            /// There are no comments for CreatedOn in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("CreatedOn")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="CreatedOn is required.")]
            public virtual global::System.DateTimeOffset CreatedOn
            {
                get
                {
                    return this._CreatedOn;
                }
                set
                {
                    this.OnCreatedOnChanging(value);
                    this._CreatedOn = value;
                    this.OnCreatedOnChanged();
                    this.OnPropertyChanged("CreatedOn");
                }
            }
            private global::System.DateTimeOffset _CreatedOn;
            partial void OnCreatedOnChanging(global::System.DateTimeOffset value);
            partial void OnCreatedOnChanged();
            
            /// <summary>
            /// There are no comments for ModifiedOn in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ModifiedOn")]
            public virtual global::System.Nullable<global::System.DateTimeOffset> ModifiedOn
            {
                get
                {
                    return this._ModifiedOn;
                }
                set
                {
                    this.OnModifiedOnChanging(value);
                    this._ModifiedOn = value;
                    this.OnModifiedOnChanged();
                    this.OnPropertyChanged("ModifiedOn");
                }
            }
            private global::System.Nullable<global::System.DateTimeOffset> _ModifiedOn;
            partial void OnModifiedOnChanging(global::System.Nullable<global::System.DateTimeOffset> value);
            partial void OnModifiedOnChanged();
            
            /// <summary>
            /// There are no comments for ModifiedBy in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ModifiedBy")]
            public virtual string ModifiedBy
            {
                get
                {
                    return this._ModifiedBy;
                }
                set
                {
                    this.OnModifiedByChanging(value);
                    this._ModifiedBy = value;
                    this.OnModifiedByChanged();
                    this.OnPropertyChanged("ModifiedBy");
                }
            }
            private string _ModifiedBy;
            partial void OnModifiedByChanging(string value);
            partial void OnModifiedByChanged();
            
            /// <summary>
            /// There are no comments for Deleted in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("Deleted")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Deleted is required.")]
            public virtual bool Deleted
            {
                get
                {
                    return this._Deleted;
                }
                set
                {
                    this.OnDeletedChanging(value);
                    this._Deleted = value;
                    this.OnDeletedChanged();
                    this.OnPropertyChanged("Deleted");
                }
            }
            private bool _Deleted;
            partial void OnDeletedChanging(bool value);
            partial void OnDeletedChanged();
            
            /// <summary>
            /// There are no comments for Cert in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("Cert")]
            public virtual string Cert
            {
                get
                {
                    return this._Cert;
                }
                set
                {
                    this.OnCertChanging(value);
                    this._Cert = value;
                    this.OnCertChanged();
                    this.OnPropertyChanged("Cert");
                }
            }
            private string _Cert;
            partial void OnCertChanging(string value);
            partial void OnCertChanged();
            
            /// <summary>
            /// There are no comments for SearchCert in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("SearchCert")]
            public virtual string SearchCert
            {
                get
                {
                    return this._SearchCert;
                }
                set
                {
                    this.OnSearchCertChanging(value);
                    this._SearchCert = value;
                    this.OnSearchCertChanged();
                    this.OnPropertyChanged("SearchCert");
                }
            }
            private string _SearchCert;
            partial void OnSearchCertChanging(string value);
            partial void OnSearchCertChanged();
            
            /// <summary>
            /// There are no comments for NotificationEmails in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("NotificationEmails")]
            public virtual string NotificationEmails
            {
                get
                {
                    return this._NotificationEmails;
                }
                set
                {
                    this.OnNotificationEmailsChanging(value);
                    this._NotificationEmails = value;
                    this.OnNotificationEmailsChanged();
                    this.OnPropertyChanged("NotificationEmails");
                }
            }
            private string _NotificationEmails;
            partial void OnNotificationEmailsChanging(string value);
            partial void OnNotificationEmailsChanged();
            
            /// <summary>
            /// There are no comments for NotificationEmailsSender in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("NotificationEmailsSender")]
            public virtual string NotificationEmailsSender
            {
                get
                {
                    return this._NotificationEmailsSender;
                }
                set
                {
                    this.OnNotificationEmailsSenderChanging(value);
                    this._NotificationEmailsSender = value;
                    this.OnNotificationEmailsSenderChanged();
                    this.OnPropertyChanged("NotificationEmailsSender");
                }
            }
            private string _NotificationEmailsSender;
            partial void OnNotificationEmailsSenderChanging(string value);
            partial void OnNotificationEmailsSenderChanged();
            
            /// <summary>
            /// There are no comments for AdvertURL in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("AdvertURL")]
            public virtual string AdvertURL
            {
                get
                {
                    return this._AdvertURL;
                }
                set
                {
                    this.OnAdvertURLChanging(value);
                    this._AdvertURL = value;
                    this.OnAdvertURLChanged();
                    this.OnPropertyChanged("AdvertURL");
                }
            }
            private string _AdvertURL;
            partial void OnAdvertURLChanging(string value);
            partial void OnAdvertURLChanged();
            
            /// <summary>
            /// There are no comments for GroupMessage in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("GroupMessage")]
            public virtual string GroupMessage
            {
                get
                {
                    return this._GroupMessage;
                }
                set
                {
                    this.OnGroupMessageChanging(value);
                    this._GroupMessage = value;
                    this.OnGroupMessageChanged();
                    this.OnPropertyChanged("GroupMessage");
                }
            }
            private string _GroupMessage;
            partial void OnGroupMessageChanging(string value);
            partial void OnGroupMessageChanged();
            
            /// <summary>
            /// There are no comments for NotifyMessage1 in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("NotifyMessage1")]
            public virtual string NotifyMessage1
            {
                get
                {
                    return this._NotifyMessage1;
                }
                set
                {
                    this.OnNotifyMessage1Changing(value);
                    this._NotifyMessage1 = value;
                    this.OnNotifyMessage1Changed();
                    this.OnPropertyChanged("NotifyMessage1");
                }
            }
            private string _NotifyMessage1;
            partial void OnNotifyMessage1Changing(string value);
            partial void OnNotifyMessage1Changed();
            
            /// <summary>
            /// There are no comments for NotifyMessage2 in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("NotifyMessage2")]
            public virtual string NotifyMessage2
            {
                get
                {
                    return this._NotifyMessage2;
                }
                set
                {
                    this.OnNotifyMessage2Changing(value);
                    this._NotifyMessage2 = value;
                    this.OnNotifyMessage2Changed();
                    this.OnPropertyChanged("NotifyMessage2");
                }
            }
            private string _NotifyMessage2;
            partial void OnNotifyMessage2Changing(string value);
            partial void OnNotifyMessage2Changed();
            
            /// <summary>
            /// There are no comments for NotifyMessage3 in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("NotifyMessage3")]
            public virtual string NotifyMessage3
            {
                get
                {
                    return this._NotifyMessage3;
                }
                set
                {
                    this.OnNotifyMessage3Changing(value);
                    this._NotifyMessage3 = value;
                    this.OnNotifyMessage3Changed();
                    this.OnPropertyChanged("NotifyMessage3");
                }
            }
            private string _NotifyMessage3;
            partial void OnNotifyMessage3Changing(string value);
            partial void OnNotifyMessage3Changed();
            
            /// <summary>
            /// There are no comments for ProfiledSettings in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ProfiledSettings")]
            public virtual string ProfiledSettings
            {
                get
                {
                    return this._ProfiledSettings;
                }
                set
                {
                    this.OnProfiledSettingsChanging(value);
                    this._ProfiledSettings = value;
                    this.OnProfiledSettingsChanged();
                    this.OnPropertyChanged("ProfiledSettings");
                }
            }
            private string _ProfiledSettings;
            partial void OnProfiledSettingsChanging(string value);
            partial void OnProfiledSettingsChanged();
            
            /// <summary>
            /// There are no comments for SisBehaviour in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("SisBehaviour")]
            public virtual global::System.Nullable<int> SisBehaviour
            {
                get
                {
                    return this._SisBehaviour;
                }
                set
                {
                    this.OnSisBehaviourChanging(value);
                    this._SisBehaviour = value;
                    this.OnSisBehaviourChanged();
                    this.OnPropertyChanged("SisBehaviour");
                }
            }
            private global::System.Nullable<int> _SisBehaviour;
            partial void OnSisBehaviourChanging(global::System.Nullable<int> value);
            partial void OnSisBehaviourChanged();
            
            /// <summary>
            /// There are no comments for SmallFileThreshold in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("SmallFileThreshold")]
            public virtual global::System.Nullable<int> SmallFileThreshold
            {
                get
                {
                    return this._SmallFileThreshold;
                }
                set
                {
                    this.OnSmallFileThresholdChanging(value);
                    this._SmallFileThreshold = value;
                    this.OnSmallFileThresholdChanged();
                    this.OnPropertyChanged("SmallFileThreshold");
                }
            }
            private global::System.Nullable<int> _SmallFileThreshold;
            partial void OnSmallFileThresholdChanging(global::System.Nullable<int> value);
            partial void OnSmallFileThresholdChanged();
            
            /// <summary>
            /// There are no comments for StoragePoolId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("StoragePoolId")]
            public virtual global::System.Nullable<int> StoragePoolId
            {
                get
                {
                    return this._StoragePoolId;
                }
                set
                {
                    this.OnStoragePoolIdChanging(value);
                    this._StoragePoolId = value;
                    this.OnStoragePoolIdChanged();
                    this.OnPropertyChanged("StoragePoolId");
                }
            }
            private global::System.Nullable<int> _StoragePoolId;
            partial void OnStoragePoolIdChanging(global::System.Nullable<int> value);
            partial void OnStoragePoolIdChanged();
            
            /// <summary>
            /// There are no comments for ExternalRef in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ExternalRef")]
            public virtual string ExternalRef
            {
                get
                {
                    return this._ExternalRef;
                }
                set
                {
                    this.OnExternalRefChanging(value);
                    this._ExternalRef = value;
                    this.OnExternalRefChanged();
                    this.OnPropertyChanged("ExternalRef");
                }
            }
            private string _ExternalRef;
            partial void OnExternalRefChanging(string value);
            partial void OnExternalRefChanged();
            
            /// <summary>
            /// There are no comments for GroupGuid in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("GroupGuid")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="GroupGuid is required.")]
            public virtual global::System.Guid GroupGuid
            {
                get
                {
                    return this._GroupGuid;
                }
                set
                {
                    this.OnGroupGuidChanging(value);
                    this._GroupGuid = value;
                    this.OnGroupGuidChanged();
                    this.OnPropertyChanged("GroupGuid");
                }
            }
            private global::System.Guid _GroupGuid;
            partial void OnGroupGuidChanging(global::System.Guid value);
            partial void OnGroupGuidChanged();
            
            /// <summary>
            /// There are no comments for ClientMaxVersion in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ClientMaxVersion")]
            public virtual string ClientMaxVersion
            {
                get
                {
                    return this._ClientMaxVersion;
                }
                set
                {
                    this.OnClientMaxVersionChanging(value);
                    this._ClientMaxVersion = value;
                    this.OnClientMaxVersionChanged();
                    this.OnPropertyChanged("ClientMaxVersion");
                }
            }
            private string _ClientMaxVersion;
            partial void OnClientMaxVersionChanging(string value);
            partial void OnClientMaxVersionChanged();
            
            /// <summary>
            /// There are no comments for RetentionEnabled in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RetentionEnabled")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="RetentionEnabled is required.")]
            public virtual bool RetentionEnabled
            {
                get
                {
                    return this._RetentionEnabled;
                }
                set
                {
                    this.OnRetentionEnabledChanging(value);
                    this._RetentionEnabled = value;
                    this.OnRetentionEnabledChanged();
                    this.OnPropertyChanged("RetentionEnabled");
                }
            }
            private bool _RetentionEnabled;
            partial void OnRetentionEnabledChanging(bool value);
            partial void OnRetentionEnabledChanged();
            
            /// <summary>
            /// There are no comments for RetentionPolicyId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RetentionPolicyId")]
            public virtual global::System.Nullable<int> RetentionPolicyId
            {
                get
                {
                    return this._RetentionPolicyId;
                }
                set
                {
                    this.OnRetentionPolicyIdChanging(value);
                    this._RetentionPolicyId = value;
                    this.OnRetentionPolicyIdChanged();
                    this.OnPropertyChanged("RetentionPolicyId");
                }
            }
            private global::System.Nullable<int> _RetentionPolicyId;
            partial void OnRetentionPolicyIdChanging(global::System.Nullable<int> value);
            partial void OnRetentionPolicyIdChanged();
            
            /// <summary>
            /// There are no comments for LevelId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("LevelId")]
            public virtual global::System.Nullable<int> LevelId
            {
                get
                {
                    return this._LevelId;
                }
                set
                {
                    this.OnLevelIdChanging(value);
                    this._LevelId = value;
                    this.OnLevelIdChanged();
                    this.OnPropertyChanged("LevelId");
                }
            }
            private global::System.Nullable<int> _LevelId;
            partial void OnLevelIdChanging(global::System.Nullable<int> value);
            partial void OnLevelIdChanged();
            
            /// <summary>
            /// There are no comments for ProductId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("ProductId")]
            public virtual global::System.Nullable<int> ProductId
            {
                get
                {
                    return this._ProductId;
                }
                set
                {
                    this.OnProductIdChanging(value);
                    this._ProductId = value;
                    this.OnProductIdChanged();
                    this.OnPropertyChanged("ProductId");
                }
            }
            private global::System.Nullable<int> _ProductId;
            partial void OnProductIdChanging(global::System.Nullable<int> value);
            partial void OnProductIdChanged();
            
            /// <summary>
            /// There are no comments for CompanyGroupId in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("CompanyGroupId")]
            public virtual global::System.Nullable<int> CompanyGroupId
            {
                get
                {
                    return this._CompanyGroupId;
                }
                set
                {
                    this.OnCompanyGroupIdChanging(value);
                    this._CompanyGroupId = value;
                    this.OnCompanyGroupIdChanged();
                    this.OnPropertyChanged("CompanyGroupId");
                }
            }
            private global::System.Nullable<int> _CompanyGroupId;
            partial void OnCompanyGroupIdChanging(global::System.Nullable<int> value);
            partial void OnCompanyGroupIdChanged();
            
            /// <summary>
            /// There are no comments for DataSovereignty in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("DataSovereignty")]
            [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="DataSovereignty is required.")]
            public virtual bool DataSovereignty
            {
                get
                {
                    return this._DataSovereignty;
                }
                set
                {
                    this.OnDataSovereigntyChanging(value);
                    this._DataSovereignty = value;
                    this.OnDataSovereigntyChanged();
                    this.OnPropertyChanged("DataSovereignty");
                }
            }
            private bool _DataSovereignty;
            partial void OnDataSovereigntyChanging(bool value);
            partial void OnDataSovereigntyChanged();
            
            /// <summary>
            /// There are no comments for BackupAccount in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("BackupAccount")]
            public virtual global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.BackupAccounts> BackupAccount
            {
                get
                {
                    return this._BackupAccount;
                }
                set
                {
                    this._BackupAccount = value;
                    this.OnPropertyChanged("BackupAccount");
                }
            }
            private global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.BackupAccounts> _BackupAccount = new Microsoft.OData.Client.DataServiceCollection<BackupAccounts>(null, global::Microsoft.OData.Client.TrackingMode.None);
            /// <summary>
            /// There are no comments for BackupGroupPlugin in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("BackupGroupPlugin")]
            public virtual global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.BackupGroupPlugins> BackupGroupPlugin
            {
                get
                {
                    return this._BackupGroupPlugin;
                }
                set
                {
                    this._BackupGroupPlugin = value;
                    this.OnPropertyChanged("BackupGroupPlugin");
                }
            }
            private global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.BackupGroupPlugins> _BackupGroupPlugin = new Microsoft.OData.Client.DataServiceCollection<BackupGroupPlugins>(null, global::Microsoft.OData.Client.TrackingMode.None);
            /// <summary>
            /// There are no comments for BackupGroupStoragePools in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("BackupGroupStoragePools")]
            public virtual global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.BackupGroupStoragePools> BackupGroupStoragePools
            {
                get
                {
                    return this._BackupGroupStoragePools;
                }
                set
                {
                    this._BackupGroupStoragePools = value;
                    this.OnPropertyChanged("BackupGroupStoragePools");
                }
            }
            private global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.BackupGroupStoragePools> _BackupGroupStoragePools = new Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.BackupGroupStoragePools>(null, global::Microsoft.OData.Client.TrackingMode.None);
            /// <summary>
            /// There are no comments for RetentionPolicy in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("RetentionPolicy")]
            public virtual global::Renvinex.RenvinexOdataService.RetentionPolicies RetentionPolicy
            {
                get
                {
                    return this._RetentionPolicy;
                }
                set
                {
                    this._RetentionPolicy = value;
                    this.OnPropertyChanged("RetentionPolicy");
                }
            }
            private global::Renvinex.RenvinexOdataService.RetentionPolicies _RetentionPolicy;
            /// <summary>
            /// There are no comments for AccessUserRoles in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("AccessUserRoles")]
            public virtual global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.AccessUserRoles> AccessUserRoles
            {
                get
                {
                    return this._AccessUserRoles;
                }
                set
                {
                    this._AccessUserRoles = value;
                    this.OnPropertyChanged("AccessUserRoles");
                }
            }
            private global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.AccessUserRoles> _AccessUserRoles = new Microsoft.OData.Client.DataServiceCollection<Renvinex.RenvinexOdataService.AccessUserRoles>(null, global::Microsoft.OData.Client.TrackingMode.None);
            /// <summary>
            /// There are no comments for CompanyProducts in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Microsoft.OData.Client.OriginalNameAttribute("CompanyProducts")]
            public virtual global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.CompanyProduct> CompanyProducts
            {
                get
                {
                    return this._CompanyProducts;
                }
                set
                {
                    this._CompanyProducts = value;
                    this.OnPropertyChanged("CompanyProducts");
                }
            }
            private global::Microsoft.OData.Client.DataServiceCollection<global::Renvinex.RenvinexOdataService.CompanyProduct> _CompanyProducts = new Microsoft.OData.Client.DataServiceCollection<Renvinex.RenvinexOdataService.CompanyProduct>(null, global::Microsoft.OData.Client.TrackingMode.None);
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            protected virtual void OnPropertyChanged(string property)
            {
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(property));
                }
            }
        }

    #pragma warning restore 1591
}
