namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// There are no comments for Renvinex.RenvinexOdataService.Backups in the schema.
    /// </summary>
    /// <KeyProperties>
    /// AccountId
    /// BackupTime
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("AccountId", "BackupTime")]
    [Microsoft.OData.Client.EntitySetAttribute("Backups")]
    [Microsoft.OData.Client.OriginalNameAttribute("Backups")]
    public partial class Backups : Microsoft.OData.Client.BaseEntityType, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// There are no comments for Property BackupTraceId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _BackupTraceId;

        /// <summary>
        /// There are no comments for Property ServerId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _ServerId;

        /// <summary>
        /// There are no comments for Property LogDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _LogDateTime;

        /// <summary>
        /// There are no comments for Property GroupId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _GroupId;

        /// <summary>
        /// There are no comments for Property AccountId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _AccountId;

        /// <summary>
        /// There are no comments for Property ClientAddress in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientAddress;

        /// <summary>
        /// There are no comments for Property ClientVersion in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientVersion;

        /// <summary>
        /// There are no comments for Property ClientProductType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientProductType;

        /// <summary>
        /// There are no comments for Property ClientTitle in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientTitle;

        /// <summary>
        /// There are no comments for Property ClientVmInfoProvider in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientVmInfoProvider;

        /// <summary>
        /// There are no comments for Property ClientVmInfoOS in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientVmInfoOS;

        /// <summary>
        /// There are no comments for Property ClientVmInfoVersion in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientVmInfoVersion;

        /// <summary>
        /// There are no comments for Property BackupPrepareTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _BackupPrepareTime;

        /// <summary>
        /// There are no comments for Property SelectedSize in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SelectedSize;

        /// <summary>
        /// There are no comments for Property SelectedCount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SelectedCount;

        /// <summary>
        /// There are no comments for Property NewFileCountLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _NewFileCountLB;

        /// <summary>
        /// There are no comments for Property PatchFileCountLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchFileCountLB;

        /// <summary>
        /// There are no comments for Property PatchBaseSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchBaseSizeLB;

        /// <summary>
        /// There are no comments for Property PatchSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchSizeLB;

        /// <summary>
        /// There are no comments for Property PatchCompSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchCompSizeLB;

        /// <summary>
        /// There are no comments for Property PatchNewSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchNewSizeLB;

        /// <summary>
        /// There are no comments for Property NewFileSizeCompLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _NewFileSizeCompLB;

        /// <summary>
        /// There are no comments for Property NewFileSizeUncLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _NewFileSizeUncLB;

        /// <summary>
        /// There are no comments for Property TotReceivedSizeCompLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _TotReceivedSizeCompLB;

        /// <summary>
        /// There are no comments for Property BackupAttemptsLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _BackupAttemptsLB;

        /// <summary>
        /// There are no comments for Property BackupCount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _BackupCount;

        /// <summary>
        /// There are no comments for Property AccountLimit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _AccountLimit;

        /// <summary>
        /// There are no comments for Property BytesRecvPerSec in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _BytesRecvPerSec;

        /// <summary>
        /// There are no comments for Property ProtectedCountLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedCountLB;

        /// <summary>
        /// There are no comments for Property BackupTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _BackupTime;

        /// <summary>
        /// There are no comments for Property IndexFileBaseComp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _IndexFileBaseComp;

        /// <summary>
        /// There are no comments for Property IndexFilePatchComp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _IndexFilePatchComp;

        /// <summary>
        /// There are no comments for Property IndexFileComp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _IndexFileComp;

        /// <summary>
        /// There are no comments for Property HardLimit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _HardLimit;

        /// <summary>
        /// There are no comments for Property ProtectedSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedSizeLB;

        /// <summary>
        /// There are no comments for Property TransferSizeSaved in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _TransferSizeSaved;

        /// <summary>
        /// There are no comments for Property TransferCountSaved in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _TransferCountSaved;

        /// <summary>
        /// There are no comments for Property BackupType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BackupType;

        /// <summary>
        /// There are no comments for Property ProtectedSizeAll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ProtectedSizeAll;

        /// <summary>
        /// There are no comments for Property OnDiskCountAll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskCountAll;

        /// <summary>
        /// There are no comments for Property OnDiskSize in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _OnDiskSize;

        /// <summary>
        /// There are no comments for Property IndexSize in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _IndexSize;

        /// <summary>
        /// There are no comments for Property Analysis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<Analysis> _Analysis = new Microsoft.OData.Client.DataServiceCollection<Analysis>(null, Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// Create a new Backups object.
        /// </summary>
        /// <param name="backupTraceId">Initial value of BackupTraceId.</param>
        /// <param name="serverId">Initial value of ServerId.</param>
        /// <param name="logDateTime">Initial value of LogDateTime.</param>
        /// <param name="groupId">Initial value of GroupId.</param>
        /// <param name="accountId">Initial value of AccountId.</param>
        /// <param name="backupTime">Initial value of BackupTime.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Backups CreateBackups(long backupTraceId, long serverId, System.DateTimeOffset logDateTime, long groupId, long accountId, System.DateTimeOffset backupTime)
        {
            // Only the key and the required values are set here; every nullable figure and string
            // stays null, and Analysis stays an empty untracked collection.
            return new Backups
            {
                BackupTraceId = backupTraceId,
                ServerId = serverId,
                LogDateTime = logDateTime,
                GroupId = groupId,
                AccountId = accountId,
                BackupTime = backupTime
            };
        }
        /// <summary>
        /// There are no comments for Property BackupTraceId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupTraceId")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage="BackupTraceId is required.")]
        public virtual long BackupTraceId
        {
            get
            {
                return this._BackupTraceId;
            }
            set
            {
                // Required on a non-nullable long never fails validation, because the value can't
                // be null; an unset value reads as 0 and still passes.
                this._BackupTraceId = value;
                // The setter notifies on every assignment, also when the new value equals the old
                // one, so listeners may see repeated notices for the same value.
                this.OnPropertyChanged("BackupTraceId");
            }
        }

        /// <summary>
        /// There are no comments for Property ServerId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ServerId")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage="ServerId is required.")]
        public virtual long ServerId
        {
            get
            {
                return this._ServerId;
            }
            set
            {
                // Required can't catch a missing ServerId here either; the default 0 counts as
                // present.
                this._ServerId = value;
                this.OnPropertyChanged("ServerId");
            }
        }

        /// <summary>
        /// There are no comments for Property LogDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("LogDateTime")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage="LogDateTime is required.")]
        public virtual System.DateTimeOffset LogDateTime
        {
            get
            {
                return this._LogDateTime;
            }
            set
            {
                // An unset LogDateTime is the default DateTimeOffset value, which satisfies
                // Required, not null.
                this._LogDateTime = value;
                this.OnPropertyChanged("LogDateTime");
            }
        }

        /// <summary>
        /// There are no comments for Property GroupId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("GroupId")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage="GroupId is required.")]
        public virtual long GroupId
        {
            get
            {
                return this._GroupId;
            }
            set
            {
                this._GroupId = value;
                this.OnPropertyChanged("GroupId");
            }
        }

        /// <summary>
        /// There are no comments for Property AccountId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccountId")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage="AccountId is required.")]
        public virtual long AccountId
        {
            get
            {
                return this._AccountId;
            }
            set
            {
                // AccountId is half of the entity key with BackupTime; changing it on a tracked
                // entity changes which server record this object stands for.
                this._AccountId = value;
                this.OnPropertyChanged("AccountId");
            }
        }

        /// <summary>
        /// There are no comments for Property ClientAddress in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientAddress")]
        public virtual string ClientAddress
        {
            get
            {
                return this._ClientAddress;
            }
            set
            {
                // Strings are stored as given; null and empty are both accepted and raise the
                // notice like any other value.
                this._ClientAddress = value;
                this.OnPropertyChanged("ClientAddress");
            }
        }

        /// <summary>
        /// There are no comments for Property ClientVersion in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property ClientProductType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientProductType")]
        public virtual string ClientProductType
        {
            get
            {
                return this._ClientProductType;
            }
            set
            {
                this._ClientProductType = value;
                this.OnPropertyChanged("ClientProductType");
            }
        }

        /// <summary>
        /// There are no comments for Property ClientTitle in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientTitle")]
        public virtual string ClientTitle
        {
            get
            {
                return this._ClientTitle;
            }
            set
            {
                this._ClientTitle = value;
                this.OnPropertyChanged("ClientTitle");
            }
        }

        /// <summary>
        /// There are no comments for Property ClientVmInfoProvider in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientVmInfoProvider")]
        public virtual string ClientVmInfoProvider
        {
            get
            {
                return this._ClientVmInfoProvider;
            }
            set
            {
                this._ClientVmInfoProvider = value;
                this.OnPropertyChanged("ClientVmInfoProvider");
            }
        }

        /// <summary>
        /// There are no comments for Property ClientVmInfoOS in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientVmInfoOS")]
        public virtual string ClientVmInfoOS
        {
            get
            {
                return this._ClientVmInfoOS;
            }
            set
            {
                this._ClientVmInfoOS = value;
                this.OnPropertyChanged("ClientVmInfoOS");
            }
        }

        /// <summary>
        /// There are no comments for Property ClientVmInfoVersion in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientVmInfoVersion")]
        public virtual string ClientVmInfoVersion
        {
            get
            {
                return this._ClientVmInfoVersion;
            }
            set
            {
                this._ClientVmInfoVersion = value;
                this.OnPropertyChanged("ClientVmInfoVersion");
            }
        }

        /// <summary>
        /// There are no comments for Property BackupPrepareTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupPrepareTime")]
        public virtual System.Nullable<long> BackupPrepareTime
        {
            get
            {
                return this._BackupPrepareTime;
            }
            set
            {
                // The nullable figures keep null as a distinct "not supplied" state; reading
                // .Value on them without a HasValue check throws when nothing was sent.
                this._BackupPrepareTime = value;
                this.OnPropertyChanged("BackupPrepareTime");
            }
        }

        /// <summary>
        /// There are no comments for Property SelectedSize in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property SelectedCount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property NewFileCountLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("NewFileCountLB")]
        public virtual System.Nullable<long> NewFileCountLB
        {
            get
            {
                return this._NewFileCountLB;
            }
            set
            {
                this._NewFileCountLB = value;
                this.OnPropertyChanged("NewFileCountLB");
            }
        }

        /// <summary>
        /// There are no comments for Property PatchFileCountLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchFileCountLB")]
        public virtual System.Nullable<long> PatchFileCountLB
        {
            get
            {
                return this._PatchFileCountLB;
            }
            set
            {
                this._PatchFileCountLB = value;
                this.OnPropertyChanged("PatchFileCountLB");
            }
        }

        /// <summary>
        /// There are no comments for Property PatchBaseSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchBaseSizeLB")]
        public virtual System.Nullable<long> PatchBaseSizeLB
        {
            get
            {
                return this._PatchBaseSizeLB;
            }
            set
            {
                this._PatchBaseSizeLB = value;
                this.OnPropertyChanged("PatchBaseSizeLB");
            }
        }

        /// <summary>
        /// There are no comments for Property PatchSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchSizeLB")]
        public virtual System.Nullable<long> PatchSizeLB
        {
            get
            {
                return this._PatchSizeLB;
            }
            set
            {
                this._PatchSizeLB = value;
                this.OnPropertyChanged("PatchSizeLB");
            }
        }

        /// <summary>
        /// There are no comments for Property PatchCompSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchCompSizeLB")]
        public virtual System.Nullable<long> PatchCompSizeLB
        {
            get
            {
                return this._PatchCompSizeLB;
            }
            set
            {
                this._PatchCompSizeLB = value;
                this.OnPropertyChanged("PatchCompSizeLB");
            }
        }

        /// <summary>
        /// There are no comments for Property PatchNewSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchNewSizeLB")]
        public virtual System.Nullable<long> PatchNewSizeLB
        {
            get
            {
                return this._PatchNewSizeLB;
            }
            set
            {
                this._PatchNewSizeLB = value;
                this.OnPropertyChanged("PatchNewSizeLB");
            }
        }

        /// <summary>
        /// There are no comments for Property NewFileSizeCompLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("NewFileSizeCompLB")]
        public virtual System.Nullable<long> NewFileSizeCompLB
        {
            get
            {
                return this._NewFileSizeCompLB;
            }
            set
            {
                this._NewFileSizeCompLB = value;
                this.OnPropertyChanged("NewFileSizeCompLB");
            }
        }

        /// <summary>
        /// There are no comments for Property NewFileSizeUncLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("NewFileSizeUncLB")]
        public virtual System.Nullable<long> NewFileSizeUncLB
        {
            get
            {
                return this._NewFileSizeUncLB;
            }
            set
            {
                this._NewFileSizeUncLB = value;
                this.OnPropertyChanged("NewFileSizeUncLB");
            }
        }

        /// <summary>
        /// There are no comments for Property TotReceivedSizeCompLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("TotReceivedSizeCompLB")]
        public virtual System.Nullable<long> TotReceivedSizeCompLB
        {
            get
            {
                return this._TotReceivedSizeCompLB;
            }
            set
            {
                this._TotReceivedSizeCompLB = value;
                this.OnPropertyChanged("TotReceivedSizeCompLB");
            }
        }

        /// <summary>
        /// There are no comments for Property BackupAttemptsLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupAttemptsLB")]
        public virtual System.Nullable<long> BackupAttemptsLB
        {
            get
            {
                return this._BackupAttemptsLB;
            }
            set
            {
                this._BackupAttemptsLB = value;
                this.OnPropertyChanged("BackupAttemptsLB");
            }
        }

        /// <summary>
        /// There are no comments for Property BackupCount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupCount")]
        public virtual System.Nullable<long> BackupCount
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

        /// <summary>
        /// There are no comments for Property AccountLimit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccountLimit")]
        public virtual System.Nullable<long> AccountLimit
        {
            get
            {
                return this._AccountLimit;
            }
            set
            {
                this._AccountLimit = value;
                this.OnPropertyChanged("AccountLimit");
            }
        }

        /// <summary>
        /// There are no comments for Property BytesRecvPerSec in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BytesRecvPerSec")]
        public virtual System.Nullable<long> BytesRecvPerSec
        {
            get
            {
                return this._BytesRecvPerSec;
            }
            set
            {
                this._BytesRecvPerSec = value;
                this.OnPropertyChanged("BytesRecvPerSec");
            }
        }

        /// <summary>
        /// There are no comments for Property ProtectedCountLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property BackupTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupTime")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage="BackupTime is required.")]
        public virtual System.DateTimeOffset BackupTime
        {
            get
            {
                return this._BackupTime;
            }
            set
            {
                // BackupTime is the second key part; two runs of one account are told apart only
                // by this timestamp, so equal times would give the same key.
                this._BackupTime = value;
                this.OnPropertyChanged("BackupTime");
            }
        }

        /// <summary>
        /// There are no comments for Property IndexFileBaseComp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("IndexFileBaseComp")]
        public virtual System.Nullable<long> IndexFileBaseComp
        {
            get
            {
                return this._IndexFileBaseComp;
            }
            set
            {
                this._IndexFileBaseComp = value;
                this.OnPropertyChanged("IndexFileBaseComp");
            }
        }

        /// <summary>
        /// There are no comments for Property IndexFilePatchComp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("IndexFilePatchComp")]
        public virtual System.Nullable<long> IndexFilePatchComp
        {
            get
            {
                return this._IndexFilePatchComp;
            }
            set
            {
                this._IndexFilePatchComp = value;
                this.OnPropertyChanged("IndexFilePatchComp");
            }
        }

        /// <summary>
        /// There are no comments for Property IndexFileComp in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("IndexFileComp")]
        public virtual System.Nullable<long> IndexFileComp
        {
            get
            {
                return this._IndexFileComp;
            }
            set
            {
                this._IndexFileComp = value;
                this.OnPropertyChanged("IndexFileComp");
            }
        }

        /// <summary>
        /// There are no comments for Property HardLimit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("HardLimit")]
        public virtual System.Nullable<long> HardLimit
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

        /// <summary>
        /// There are no comments for Property ProtectedSizeLB in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property TransferSizeSaved in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("TransferSizeSaved")]
        public virtual System.Nullable<long> TransferSizeSaved
        {
            get
            {
                return this._TransferSizeSaved;
            }
            set
            {
                this._TransferSizeSaved = value;
                this.OnPropertyChanged("TransferSizeSaved");
            }
        }

        /// <summary>
        /// There are no comments for Property TransferCountSaved in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("TransferCountSaved")]
        public virtual System.Nullable<long> TransferCountSaved
        {
            get
            {
                return this._TransferCountSaved;
            }
            set
            {
                this._TransferCountSaved = value;
                this.OnPropertyChanged("TransferCountSaved");
            }
        }

        /// <summary>
        /// There are no comments for Property BackupType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupType")]
        public virtual System.Nullable<int> BackupType
        {
            get
            {
                return this._BackupType;
            }
            set
            {
                // BackupType is a nullable int, unlike the long figures; null means no type was
                // supplied.
                this._BackupType = value;
                this.OnPropertyChanged("BackupType");
            }
        }

        /// <summary>
        /// There are no comments for Property ProtectedSizeAll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ProtectedSizeAll")]
        public virtual System.Nullable<long> ProtectedSizeAll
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

        /// <summary>
        /// There are no comments for Property OnDiskCountAll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property OnDiskSize in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property IndexSize in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property Analysis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Analysis")]
        public virtual Microsoft.OData.Client.DataServiceCollection<Analysis> Analysis
        {
            get
            {
                return this._Analysis;
            }
            set
            {
                // Assigning replaces the whole collection reference, so entries added to the
                // former collection are no longer reachable through this property; assigning null
                // makes the getter return null.
                this._Analysis = value;
                // The notice reports the collection swap only; adding or removing items inside the
                // collection does not pass through this setter.
                this.OnPropertyChanged("Analysis");
            }
        }

        /// <summary>
        /// This event is raised when the value of the property is changed
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The value of the property is changed
        /// </summary>
        /// <param name="property">property name</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            // With no subscriber attached the change is stored silently; only the field keeps the
            // new value.
            if ((this.PropertyChanged != null))
            {
                // The sender is always this entity, and the argument carries the literal property
                // name passed by the setter, so that string must match the property's name exactly
                // for bound listeners to react.
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// There are no comments for Renvinex.RenvinexOdataService.RestoresSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("RestoresSingle")]
    public partial class RestoresSingle : Microsoft.OData.Client.DataServiceQuerySingle<Restores>
    {
        /// <summary>
        /// Constructors for Renvinex.RenvinexOdataService.RestoresSingle
        /// </summary>

        /// <summary>
        /// There are no comments for Renvinex.RenvinexOdataService.RestoresSingle in the schema.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/>.</param>
        /// <param name="path">Path to the query.</param>
        public RestoresSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) {}

        /// <summary>
        /// There are no comments for Renvinex.RenvinexOdataService.RestoresSingle in the schema.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/>.</param>
        /// <param name="path">Path to the query.</param>
        /// <param name="isComposable">
        /// If set to <see langword="true" />, the request will be composable.
        /// </param>
        public RestoresSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {}

        /// <summary>
        /// There are no comments for Renvinex.RenvinexOdataService.RestoresSingle in the schema.
        /// </summary>
        /// <param name="query">The <see cref="DataServiceQuerySingle"/>.</param>
        public RestoresSingle(Microsoft.OData.Client.DataServiceQuerySingle<Restores> query)
             : base(query) {}

        /// <summary>
        /// There are no comments for Property Analysis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Analysis")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Analysis> Analysis
        {
            get
            {
                // Composability is checked before the cache, so on a query built as non-composable
                // every read of this property throws, even if an Analysis query was somehow cached
                // earlier.
                if (!this.IsComposable)
                {
                    // Callers must build this wrapper with a composable path to navigate further;
                    // there is no fallback that runs the navigation another way.
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                // The Analysis query is built on first access only; later reads return the same
                // query object, so its path is fixed by this instance's path at that moment.
                if ((this._Analysis == null))
                {
                    // GetPath appends the "Analysis" segment to this single-restore path, so the
                    // query covers only the related entries of this one restore.
                    this._Analysis = this.Context.CreateQuery<Analysis>(this.GetPath("Analysis"));
                }
                // Each read returns the shared cached instance, so options composed from it by one
                // caller are made on queries derived from the same base.
                return this._Analysis;
            }
        }

        /// <summary>
        /// There are no comments for Property Analysis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Analysis> _Analysis;
    }
}
