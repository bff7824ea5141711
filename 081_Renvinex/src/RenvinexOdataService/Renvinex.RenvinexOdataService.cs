namespace Renvinex.RenvinexOdataService {
    /// <summary>
    /// There are no comments for Restores in the schema.
    /// </summary>
    /// <KeyProperties>
    /// AccountId
    /// LogDateTime
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
                "AccountId",
                "LogDateTime"})]
    [Microsoft.OData.Client.EntitySetAttribute("Restores")]
    [Microsoft.OData.Client.OriginalNameAttribute("Restores")]
    public class Restores : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        #region Factory Method
        /// <summary>
        /// Create a new Restores object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Restores CreateRestores(long restoreTraceId, long serverId, System.DateTimeOffset logDateTime, long groupId, long accountId) {
            return new Restores() {
                RestoreTraceId = restoreTraceId,
                ServerId = serverId,
                LogDateTime = logDateTime,
                GroupId = groupId,
                AccountId = accountId
            };
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for Property RestoreTraceId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RestoreTraceId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="RestoreTraceId is required.")]
        public virtual long RestoreTraceId {
            get {
                return this._RestoreTraceId;
            }
            set {
                this._RestoreTraceId = value;
                this.OnPropertyChanged("RestoreTraceId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _RestoreTraceId;
        
        /// <summary>
        /// There are no comments for Property ServerId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ServerId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ServerId is required.")]
        public virtual long ServerId {
            get {
                return this._ServerId;
            }
            set {
                this._ServerId = value;
                this.OnPropertyChanged("ServerId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _ServerId;
        
        /// <summary>
        /// There are no comments for Property LogDateTime in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("LogDateTime")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="LogDateTime is required.")]
        public virtual System.DateTimeOffset LogDateTime {
            get {
                return this._LogDateTime;
            }
            set {
                this._LogDateTime = value;
                this.OnPropertyChanged("LogDateTime");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _LogDateTime;
        
        /// <summary>
        /// There are no comments for Property GroupId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("GroupId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="GroupId is required.")]
        public virtual long GroupId {
            get {
                return this._GroupId;
            }
            set {
                this._GroupId = value;
                this.OnPropertyChanged("GroupId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _GroupId;
        
        /// <summary>
        /// There are no comments for Property AccountId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccountId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AccountId is required.")]
        public virtual long AccountId {
            get {
                return this._AccountId;
            }
            set {
                this._AccountId = value;
                this.OnPropertyChanged("AccountId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _AccountId;
        
        /// <summary>
        /// There are no comments for Property ClientAddress in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientAddress")]
        public virtual string ClientAddress {
            get {
                return this._ClientAddress;
            }
            set {
                this._ClientAddress = value;
                this.OnPropertyChanged("ClientAddress");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientAddress;
        
        /// <summary>
        /// There are no comments for Property FilesSending in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("FilesSending")]
        public virtual System.Nullable<long> FilesSending {
            get {
                return this._FilesSending;
            }
            set {
                this._FilesSending = value;
                this.OnPropertyChanged("FilesSending");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _FilesSending;
        
        /// <summary>
        /// There are no comments for Property SizeSending in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("SizeSending")]
        public virtual System.Nullable<long> SizeSending {
            get {
                return this._SizeSending;
            }
            set {
                this._SizeSending = value;
                this.OnPropertyChanged("SizeSending");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SizeSending;
        
        /// <summary>
        /// There are no comments for Property RestoreCompleted in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RestoreCompleted")]
        public virtual System.Nullable<bool> RestoreCompleted {
            get {
                return this._RestoreCompleted;
            }
            set {
                this._RestoreCompleted = value;
                this.OnPropertyChanged("RestoreCompleted");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _RestoreCompleted;
        
        /// <summary>
        /// There are no comments for Property BytesSentPerSec in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BytesSentPerSec")]
        public virtual System.Nullable<long> BytesSentPerSec {
            get {
                return this._BytesSentPerSec;
            }
            set {
                this._BytesSentPerSec = value;
                this.OnPropertyChanged("BytesSentPerSec");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _BytesSentPerSec;
        
        /// <summary>
        /// There are no comments for Property RestoreType in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RestoreType")]
        public virtual System.Nullable<int> RestoreType {
            get {
                return this._RestoreType;
            }
            set {
                this._RestoreType = value;
                this.OnPropertyChanged("RestoreType");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RestoreType;
        
        /// <summary>
        /// There are no comments for Property Duration in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Duration")]
        public virtual System.Nullable<long> Duration {
            get {
                return this._Duration;
            }
            set {
                this._Duration = value;
                this.OnPropertyChanged("Duration");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _Duration;
        
        /// <summary>
        /// There are no comments for Property RestoreTypeDetail in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RestoreTypeDetail")]
        public virtual string RestoreTypeDetail {
            get {
                return this._RestoreTypeDetail;
            }
            set {
                this._RestoreTypeDetail = value;
                this.OnPropertyChanged("RestoreTypeDetail");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RestoreTypeDetail;
        
        /// <summary>
        /// There are no comments for Property RestoreDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RestoreDate")]
        public virtual System.Nullable<System.DateTimeOffset> RestoreDate {
            get {
                return this._RestoreDate;
            }
            set {
                this._RestoreDate = value;
                this.OnPropertyChanged("RestoreDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _RestoreDate;
        
        /// <summary>
        /// There are no comments for Property BackupDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupDate")]
        public virtual System.Nullable<System.DateTimeOffset> BackupDate {
            get {
                return this._BackupDate;
            }
            set {
                this._BackupDate = value;
                this.OnPropertyChanged("BackupDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _BackupDate;
        
        /// <summary>
        /// There are no comments for Analysis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Analysis")]
        public virtual Microsoft.OData.Client.DataServiceCollection<Analysis> Analysis {
            get {
                return this._Analysis;
            }
            set {
                this._Analysis = value;
                this.OnPropertyChanged("Analysis");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<Analysis> _Analysis = new Microsoft.OData.Client.DataServiceCollection<Analysis>(null, Microsoft.OData.Client.TrackingMode.None);
        #endregion
        #region PropertyChanged
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="property">Property that has a new value.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for RollupsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("RollupsSingle")]
    public class RollupsSingle : Microsoft.OData.Client.DataServiceQuerySingle<Rollups> {
        /// <summary>
        /// Initialize a new RollupsSingle object.
        /// </summary>
        public RollupsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new RollupsSingle object.
        /// </summary>
        public RollupsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new RollupsSingle object.
        /// </summary>
        public RollupsSingle(Microsoft.OData.Client.DataServiceQuerySingle<Rollups> query) : 
                base(query) {
        }
    }
    /// <summary>
    /// There are no comments for Rollups in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.EntitySetAttribute("Rollups")]
    [Microsoft.OData.Client.OriginalNameAttribute("Rollups")]
    public class Rollups : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        #region Factory Method
        /// <summary>
        /// Create a new Rollups object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Rollups CreateRollups(long ID, long serverId, System.DateTimeOffset logDateTime, long groupId, long accountId, System.DateTimeOffset rollUpDate) {
            return new Rollups() {
                Id = ID,
                ServerId = serverId,
                LogDateTime = logDateTime,
                GroupId = groupId,
                AccountId = accountId,
                RollUpDate = rollUpDate
            };
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        public virtual long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        
        /// <summary>
        /// There are no comments for Property ServerId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ServerId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ServerId is required.")]
        public virtual long ServerId {
            get {
                return this._ServerId;
            }
            set {
                this._ServerId = value;
                this.OnPropertyChanged("ServerId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _ServerId;
        
        /// <summary>
        /// There are no comments for Property LogDateTime in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("LogDateTime")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="LogDateTime is required.")]
        public virtual System.DateTimeOffset LogDateTime {
            get {
                return this._LogDateTime;
            }
            set {
                this._LogDateTime = value;
                this.OnPropertyChanged("LogDateTime");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _LogDateTime;
        
        /// <summary>
        /// There are no comments for Property GroupId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("GroupId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="GroupId is required.")]
        public virtual long GroupId {
            get {
                return this._GroupId;
            }
            set {
                this._GroupId = value;
                this.OnPropertyChanged("GroupId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _GroupId;
        
        /// <summary>
        /// There are no comments for Property AccountId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccountId")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AccountId is required.")]
        public virtual long AccountId {
            get {
                return this._AccountId;
            }
            set {
                this._AccountId = value;
                this.OnPropertyChanged("AccountId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _AccountId;
        
        /// <summary>
        /// There are no comments for Property RollUpDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RollUpDate")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="RollUpDate is required.")]
        public virtual System.DateTimeOffset RollUpDate {
            get {
                return this._RollUpDate;
            }
            set {
                this._RollUpDate = value;
                this.OnPropertyChanged("RollUpDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _RollUpDate;
        
        /// <summary>
        /// There are no comments for Property FileCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("FileCount")]
        public virtual System.Nullable<long> FileCount {
            get {
                return this._FileCount;
            }
            set {
                this._FileCount = value;
                this.OnPropertyChanged("FileCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _FileCount;
        
        /// <summary>
        /// There are no comments for Property FullFilesBaseSizeComp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("FullFilesBaseSizeComp")]
        public virtual System.Nullable<long> FullFilesBaseSizeComp {
            get {
                return this._FullFilesBaseSizeComp;
            }
            set {
                this._FullFilesBaseSizeComp = value;
                this.OnPropertyChanged("FullFilesBaseSizeComp");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _FullFilesBaseSizeComp;
        
        /// <summary>
        /// There are no comments for Property FullFilesBaseSizeUnc in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("FullFilesBaseSizeUnc")]
        public virtual System.Nullable<long> FullFilesBaseSizeUnc {
            get {
                return this._FullFilesBaseSizeUnc;
            }
            set {
                this._FullFilesBaseSizeUnc = value;
                this.OnPropertyChanged("FullFilesBaseSizeUnc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _FullFilesBaseSizeUnc;
        
        /// <summary>
        /// There are no comments for Property PatchesApplied in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchesApplied")]
        public virtual System.Nullable<long> PatchesApplied {
            get {
                return this._PatchesApplied;
            }
            set {
                this._PatchesApplied = value;
                this.OnPropertyChanged("PatchesApplied");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchesApplied;
        
        /// <summary>
        /// There are no comments for Property PatchesBaseSizeUnc in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchesBaseSizeUnc")]
        public virtual System.Nullable<long> PatchesBaseSizeUnc {
            get {
                return this._PatchesBaseSizeUnc;
            }
            set {
                this._PatchesBaseSizeUnc = value;
                this.OnPropertyChanged("PatchesBaseSizeUnc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchesBaseSizeUnc;
        
        /// <summary>
        /// There are no comments for Property PatchesSizeUnc in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchesSizeUnc")]
        public virtual System.Nullable<long> PatchesSizeUnc {
            get {
                return this._PatchesSizeUnc;
            }
            set {
                this._PatchesSizeUnc = value;
                this.OnPropertyChanged("PatchesSizeUnc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchesSizeUnc;
        
        /// <summary>
        /// There are no comments for Property PatchesResultSizeUnc in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchesResultSizeUnc")]
        public virtual System.Nullable<long> PatchesResultSizeUnc {
            get {
                return this._PatchesResultSizeUnc;
            }
            set {
                this._PatchesResultSizeUnc = value;
                this.OnPropertyChanged("PatchesResultSizeUnc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchesResultSizeUnc;
        
        /// <summary>
        /// There are no comments for Property SpeedUnc in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("SpeedUnc")]
        public virtual System.Nullable<long> SpeedUnc {
            get {
                return this._SpeedUnc;
            }
            set {
                this._SpeedUnc = value;
                this.OnPropertyChanged("SpeedUnc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _SpeedUnc;
        
        /// <summary>
        /// There are no comments for Property PatchesBaseSizeComp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchesBaseSizeComp")]
        public virtual System.Nullable<long> PatchesBaseSizeComp {
            get {
                return this._PatchesBaseSizeComp;
            }
            set {
                this._PatchesBaseSizeComp = value;
                this.OnPropertyChanged("PatchesBaseSizeComp");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchesBaseSizeComp;
        
        /// <summary>
        /// There are no comments for Property PatchesSizeComp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchesSizeComp")]
        public virtual System.Nullable<long> PatchesSizeComp {
            get {
                return this._PatchesSizeComp;
            }
            set {
                this._PatchesSizeComp = value;
                this.OnPropertyChanged("PatchesSizeComp");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchesSizeComp;
        
        /// <summary>
        /// There are no comments for Property PatchesResultSizeComp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("PatchesResultSizeComp")]
        public virtual System.Nullable<long> PatchesResultSizeComp {
            get {
                return this._PatchesResultSizeComp;
            }
            set {
                this._PatchesResultSizeComp = value;
                this.OnPropertyChanged("PatchesResultSizeComp");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PatchesResultSizeComp;
        
        /// <summary>
        /// There are no comments for Property UniqueFileCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UniqueFileCount")]
        public virtual System.Nullable<long> UniqueFileCount {
            get {
                return this._UniqueFileCount;
            }
            set {
                this._UniqueFileCount = value;
                this.OnPropertyChanged("UniqueFileCount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _UniqueFileCount;
        
        /// <summary>
        /// There are no comments for Property UniqueFilesSizeComp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UniqueFilesSizeComp")]
        public virtual System.Nullable<long> UniqueFilesSizeComp {
            get {
                return this._UniqueFilesSizeComp;
            }
            set {
                this._UniqueFilesSizeComp = value;
                this.OnPropertyChanged("UniqueFilesSizeComp");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _UniqueFilesSizeComp;
        
        /// <summary>
        /// There are no comments for Property UniqueFilesSizeUnc in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UniqueFilesSizeUnc")]
        public virtual System.Nullable<long> UniqueFilesSizeUnc {
            get {
                return this._UniqueFilesSizeUnc;
            }
            set {
                this._UniqueFilesSizeUnc = value;
                this.OnPropertyChanged("UniqueFilesSizeUnc");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _UniqueFilesSizeUnc;
        
        /// <summary>
        /// There are no comments for Property RollupType in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("RollupType")]
        public virtual System.Nullable<int> RollupType {
            get {
                return this._RollupType;
            }
            set {
                this._RollupType = value;
                this.OnPropertyChanged("RollupType");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RollupType;
        #endregion
        #region PropertyChanged
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="property">Property that has a new value.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for BackupAccountMirrorsSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BackupAccountMirrorsSingle")]
    public class BackupAccountMirrorsSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountMirrors> {
        /// <summary>
        /// Initialize a new BackupAccountMirrorsSingle object.
        /// </summary>
        public BackupAccountMirrorsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new BackupAccountMirrorsSingle object.
        /// </summary>
        public BackupAccountMirrorsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new BackupAccountMirrorsSingle object.
        /// </summary>
        public BackupAccountMirrorsSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupAccountMirrors> query) : 
                base(query) {
        }
    }
}
