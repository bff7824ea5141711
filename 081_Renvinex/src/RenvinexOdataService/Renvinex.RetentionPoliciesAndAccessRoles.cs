namespace Renvinex.RenvinexOdataService {
    /// <summary>
    /// There are no comments for RetentionPolicies in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("RetentionPolicies")]
    public class RetentionPolicies : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
        public virtual long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        /// <summary>
        /// There are no comments for Property AllBackupsDayCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AllBackupsDayCount;
        /// <summary>
        /// There are no comments for Property AllBackupsDayCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AllBackupsDayCount")]
        public virtual System.Nullable<int> AllBackupsDayCount {
            get {
                return this._AllBackupsDayCount;
            }
            set {
                this._AllBackupsDayCount = value;
                this.OnPropertyChanged("AllBackupsDayCount");
            }
        }
        /// <summary>
        /// There are no comments for Property DailyBackupCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DailyBackupCount;
        /// <summary>
        /// There are no comments for Property DailyBackupCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("DailyBackupCount")]
        public virtual System.Nullable<int> DailyBackupCount {
            get {
                return this._DailyBackupCount;
            }
            set {
                this._DailyBackupCount = value;
                this.OnPropertyChanged("DailyBackupCount");
            }
        }
        /// <summary>
        /// There are no comments for Property MonthlyBackupCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MonthlyBackupCount;
        /// <summary>
        /// There are no comments for Property MonthlyBackupCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("MonthlyBackupCount")]
        public virtual System.Nullable<int> MonthlyBackupCount {
            get {
                return this._MonthlyBackupCount;
            }
            set {
                this._MonthlyBackupCount = value;
                this.OnPropertyChanged("MonthlyBackupCount");
            }
        }
        /// <summary>
        /// There are no comments for Property MonthlyBackupRank in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MonthlyBackupRank;
        /// <summary>
        /// There are no comments for Property MonthlyBackupRank in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("MonthlyBackupRank")]
        public virtual System.Nullable<int> MonthlyBackupRank {
            get {
                return this._MonthlyBackupRank;
            }
            set {
                this._MonthlyBackupRank = value;
                this.OnPropertyChanged("MonthlyBackupRank");
            }
        }
        /// <summary>
        /// There are no comments for Property MonthlyBackupRankDayOfWeek in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MonthlyBackupRankDayOfWeek;
        /// <summary>
        /// There are no comments for Property MonthlyBackupRankDayOfWeek in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("MonthlyBackupRankDayOfWeek")]
        public virtual System.Nullable<int> MonthlyBackupRankDayOfWeek {
            get {
                return this._MonthlyBackupRankDayOfWeek;
            }
            set {
                this._MonthlyBackupRankDayOfWeek = value;
                this.OnPropertyChanged("MonthlyBackupRankDayOfWeek");
            }
        }
        /// <summary>
        /// There are no comments for Property MonthlyBackupDayOfMonth in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MonthlyBackupDayOfMonth;
        /// <summary>
        /// There are no comments for Property MonthlyBackupDayOfMonth in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("MonthlyBackupDayOfMonth")]
        public virtual System.Nullable<int> MonthlyBackupDayOfMonth {
            get {
                return this._MonthlyBackupDayOfMonth;
            }
            set {
                this._MonthlyBackupDayOfMonth = value;
                this.OnPropertyChanged("MonthlyBackupDayOfMonth");
            }
        }
        /// <summary>
        /// There are no comments for Property MonthlyBackupMode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MonthlyBackupMode;
        /// <summary>
        /// There are no comments for Property MonthlyBackupMode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("MonthlyBackupMode")]
        public virtual System.Nullable<int> MonthlyBackupMode {
            get {
                return this._MonthlyBackupMode;
            }
            set {
                this._MonthlyBackupMode = value;
                this.OnPropertyChanged("MonthlyBackupMode");
            }
        }
        /// <summary>
        /// There are no comments for Property YearlyBackupCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _YearlyBackupCount;
        /// <summary>
        /// There are no comments for Property YearlyBackupCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("YearlyBackupCount")]
        public virtual System.Nullable<int> YearlyBackupCount {
            get {
                return this._YearlyBackupCount;
            }
            set {
                this._YearlyBackupCount = value;
                this.OnPropertyChanged("YearlyBackupCount");
            }
        }
        /// <summary>
        /// There are no comments for Property YearlyBackupMonth in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _YearlyBackupMonth;
        /// <summary>
        /// There are no comments for Property YearlyBackupMonth in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("YearlyBackupMonth")]
        public virtual System.Nullable<int> YearlyBackupMonth {
            get {
                return this._YearlyBackupMonth;
            }
            set {
                this._YearlyBackupMonth = value;
                this.OnPropertyChanged("YearlyBackupMonth");
            }
        }
        /// <summary>
        /// There are no comments for Property TimeZone in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TimeZone;
        /// <summary>
        /// There are no comments for Property TimeZone in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("TimeZone")]
        public virtual string TimeZone {
            get {
                return this._TimeZone;
            }
            set {
                this._TimeZone = value;
                this.OnPropertyChanged("TimeZone");
            }
        }
        /// <summary>
        /// There are no comments for Property AllBackupsDayEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _AllBackupsDayEnabled;
        /// <summary>
        /// There are no comments for Property AllBackupsDayEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AllBackupsDayEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="AllBackupsDayEnabled is required.")]
        public virtual bool AllBackupsDayEnabled {
            get {
                return this._AllBackupsDayEnabled;
            }
            set {
                this._AllBackupsDayEnabled = value;
                this.OnPropertyChanged("AllBackupsDayEnabled");
            }
        }
        /// <summary>
        /// There are no comments for Property DailyBackupEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _DailyBackupEnabled;
        /// <summary>
        /// There are no comments for Property DailyBackupEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("DailyBackupEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="DailyBackupEnabled is required.")]
        public virtual bool DailyBackupEnabled {
            get {
                return this._DailyBackupEnabled;
            }
            set {
                this._DailyBackupEnabled = value;
                this.OnPropertyChanged("DailyBackupEnabled");
            }
        }
        /// <summary>
        /// There are no comments for Property MonthlyBackupEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _MonthlyBackupEnabled;
        /// <summary>
        /// There are no comments for Property MonthlyBackupEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("MonthlyBackupEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="MonthlyBackupEnabled is required.")]
        public virtual bool MonthlyBackupEnabled {
            get {
                return this._MonthlyBackupEnabled;
            }
            set {
                this._MonthlyBackupEnabled = value;
                this.OnPropertyChanged("MonthlyBackupEnabled");
            }
        }
        /// <summary>
        /// There are no comments for Property YearlyBackupEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _YearlyBackupEnabled;
        /// <summary>
        /// There are no comments for Property YearlyBackupEnabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("YearlyBackupEnabled")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="YearlyBackupEnabled is required.")]
        public virtual bool YearlyBackupEnabled {
            get {
                return this._YearlyBackupEnabled;
            }
            set {
                this._YearlyBackupEnabled = value;
                this.OnPropertyChanged("YearlyBackupEnabled");
            }
        }
        #endregion
        #region Factory Method
        /// <summary>
        /// Create a new RetentionPolicies object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="allBackupsDayEnabled">Initial value of AllBackupsDayEnabled.</param>
        /// <param name="dailyBackupEnabled">Initial value of DailyBackupEnabled.</param>
        /// <param name="monthlyBackupEnabled">Initial value of MonthlyBackupEnabled.</param>
        /// <param name="yearlyBackupEnabled">Initial value of YearlyBackupEnabled.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static RetentionPolicies CreateRetentionPolicies(long ID, bool allBackupsDayEnabled, bool dailyBackupEnabled, bool monthlyBackupEnabled, bool yearlyBackupEnabled) {
            RetentionPolicies retentionPolicies = new RetentionPolicies();
            retentionPolicies.Id = ID;
            retentionPolicies.AllBackupsDayEnabled = allBackupsDayEnabled;
            retentionPolicies.DailyBackupEnabled = dailyBackupEnabled;
            retentionPolicies.MonthlyBackupEnabled = monthlyBackupEnabled;
            retentionPolicies.YearlyBackupEnabled = yearlyBackupEnabled;
            return retentionPolicies;
        }
        #endregion
        #region Property Changed
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called after the value of a property changes.
        /// </summary>
        /// <param name="property">The name of the property that changed.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for AccessUserRolesSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AccessUserRolesSingle")]
    public class AccessUserRolesSingle : Microsoft.OData.Client.DataServiceQuerySingle<AccessUserRoles> {
        /// <summary>
        /// Initialize a new AccessUserRolesSingle object.
        /// </summary>
        public AccessUserRolesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new AccessUserRolesSingle object.
        /// </summary>
        public AccessUserRolesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new AccessUserRolesSingle object.
        /// </summary>
        public AccessUserRolesSingle(Microsoft.OData.Client.DataServiceQuerySingle<AccessUserRoles> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for AccessRole in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AccessRolesSingle _AccessRole;
        /// <summary>
        /// There are no comments for Property AccessRole in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessRole")]
        public virtual AccessRolesSingle AccessRole {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessRole == null)) {
                    this._AccessRole = new AccessRolesSingle(this.Context, this.GetPath("AccessRole"));
                }
                return this._AccessRole;
            }
        }
        /// <summary>
        /// There are no comments for AccessUser in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AccessUsersSingle _AccessUser;
        /// <summary>
        /// There are no comments for Property AccessUser in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUser")]
        public virtual AccessUsersSingle AccessUser {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessUser == null)) {
                    this._AccessUser = new AccessUsersSingle(this.Context, this.GetPath("AccessUser"));
                }
                return this._AccessUser;
            }
        }
        /// <summary>
        /// There are no comments for BackupGroup in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BackupGroupsSingle _BackupGroup;
        /// <summary>
        /// There are no comments for Property BackupGroup in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupGroup")]
        public virtual BackupGroupsSingle BackupGroup {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BackupGroup == null)) {
                    this._BackupGroup = new BackupGroupsSingle(this.Context, this.GetPath("BackupGroup"));
                }
                return this._BackupGroup;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccessUserRoles in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("AccessUserRoles")]
    public class AccessUserRoles : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
        public virtual long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        /// <summary>
        /// There are no comments for Property BackupGroupId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _BackupGroupId;
        /// <summary>
        /// There are no comments for Property BackupGroupId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupGroupId")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="BackupGroupId is required.")]
        public virtual long BackupGroupId {
            get {
                return this._BackupGroupId;
            }
            set {
                this._BackupGroupId = value;
                this.OnPropertyChanged("BackupGroupId");
            }
        }
        /// <summary>
        /// There are no comments for Property AccessUserId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _AccessUserId;
        /// <summary>
        /// There are no comments for Property AccessUserId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUserId")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="AccessUserId is required.")]
        public virtual long AccessUserId {
            get {
                return this._AccessUserId;
            }
            set {
                this._AccessUserId = value;
                this.OnPropertyChanged("AccessUserId");
            }
        }
        /// <summary>
        /// There are no comments for Property AccessRoleId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _AccessRoleId;
        /// <summary>
        /// There are no comments for Property AccessRoleId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessRoleId")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="AccessRoleId is required.")]
        public virtual long AccessRoleId {
            get {
                return this._AccessRoleId;
            }
            set {
                this._AccessRoleId = value;
                this.OnPropertyChanged("AccessRoleId");
            }
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for AccessRole in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AccessRoles _AccessRole;
        /// <summary>
        /// There are no comments for Property AccessRole in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessRole")]
        public virtual AccessRoles AccessRole {
            get {
                return this._AccessRole;
            }
            set {
                this._AccessRole = value;
                this.OnPropertyChanged("AccessRole");
            }
        }
        /// <summary>
        /// There are no comments for AccessUser in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AccessUsers _AccessUser;
        /// <summary>
        /// There are no comments for Property AccessUser in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUser")]
        public virtual AccessUsers AccessUser {
            get {
                return this._AccessUser;
            }
            set {
                this._AccessUser = value;
                this.OnPropertyChanged("AccessUser");
            }
        }
        /// <summary>
        /// There are no comments for BackupGroup in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BackupGroups _BackupGroup;
        /// <summary>
        /// There are no comments for Property BackupGroup in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BackupGroup")]
        public virtual BackupGroups BackupGroup {
            get {
                return this._BackupGroup;
            }
            set {
                this._BackupGroup = value;
                this.OnPropertyChanged("BackupGroup");
            }
        }
        #endregion
        #region Factory Method
        /// <summary>
        /// Create a new AccessUserRoles object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="backupGroupId">Initial value of BackupGroupId.</param>
        /// <param name="accessUserId">Initial value of AccessUserId.</param>
        /// <param name="accessRoleId">Initial value of AccessRoleId.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AccessUserRoles CreateAccessUserRoles(long ID, long backupGroupId, long accessUserId, long accessRoleId) {
            AccessUserRoles accessUserRoles = new AccessUserRoles();
            accessUserRoles.Id = ID;
            accessUserRoles.BackupGroupId = backupGroupId;
            accessUserRoles.AccessUserId = accessUserId;
            accessUserRoles.AccessRoleId = accessRoleId;
            return accessUserRoles;
        }
        #endregion
        #region Property Changed
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called after the value of a property changes.
        /// </summary>
        /// <param name="property">The name of the property that changed.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for AccessRolesSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AccessRolesSingle")]
    public class AccessRolesSingle : Microsoft.OData.Client.DataServiceQuerySingle<AccessRoles> {
        /// <summary>
        /// Initialize a new AccessRolesSingle object.
        /// </summary>
        public AccessRolesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new AccessRolesSingle object.
        /// </summary>
        public AccessRolesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new AccessRolesSingle object.
        /// </summary>
        public AccessRolesSingle(Microsoft.OData.Client.DataServiceQuerySingle<AccessRoles> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for AccessUserRoles in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AccessUserRoles> _AccessUserRoles;
        /// <summary>
        /// There are no comments for Property AccessUserRoles in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUserRoles")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AccessUserRoles> AccessUserRoles {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessUserRoles == null)) {
                    this._AccessUserRoles = this.Context.CreateQuery<AccessUserRoles>(this.GetPath("AccessUserRoles"));
                }
                return this._AccessUserRoles;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccessRoles in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("AccessRoles")]
    public class AccessRoles : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
        public virtual long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
                this.OnPropertyChanged("Id");
            }
        }
        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Name")]
        public virtual string Name {
            get {
                return this._Name;
            }
            set {
                this._Name = value;
                this.OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public virtual string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
                this.OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// There are no comments for Property Views in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Views;
        /// <summary>
        /// There are no comments for Property Views in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Views")]
        public virtual string Views {
            get {
                return this._Views;
            }
            set {
                this._Views = value;
                this.OnPropertyChanged("Views");
            }
        }
        /// <summary>
        /// There are no comments for Property CreatedOn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _CreatedOn;
        /// <summary>
        /// There are no comments for Property CreatedOn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("CreatedOn")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="CreatedOn is required.")]
        public virtual System.DateTimeOffset CreatedOn {
            get {
                return this._CreatedOn;
            }
            set {
                this._CreatedOn = value;
                this.OnPropertyChanged("CreatedOn");
            }
        }
        /// <summary>
        /// There are no comments for Property CreatedBy in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CreatedBy;
        /// <summary>
        /// There are no comments for Property CreatedBy in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("CreatedBy")]
        public virtual string CreatedBy {
            get {
                return this._CreatedBy;
            }
            set {
                this._CreatedBy = value;
                this.OnPropertyChanged("CreatedBy");
            }
        }
        /// <summary>
        /// There are no comments for Property ModifiedOn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _ModifiedOn;
        /// <summary>
        /// There are no comments for Property ModifiedOn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ModifiedOn")]
        public virtual System.Nullable<System.DateTimeOffset> ModifiedOn {
            get {
                return this._ModifiedOn;
            }
            set {
                this._ModifiedOn = value;
                this.OnPropertyChanged("ModifiedOn");
            }
        }
        /// <summary>
        /// There are no comments for Property ModifiedBy in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ModifiedBy;
        /// <summary>
        /// There are no comments for Property ModifiedBy in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ModifiedBy")]
        public virtual string ModifiedBy {
            get {
                return this._ModifiedBy;
            }
            set {
                this._ModifiedBy = value;
                this.OnPropertyChanged("ModifiedBy");
            }
        }
        /// <summary>
        /// There are no comments for Property Deleted in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Deleted;
        /// <summary>
        /// There are no comments for Property Deleted in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Deleted")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Deleted is required.")]
        public virtual bool Deleted {
            get {
                return this._Deleted;
            }
            set {
                this._Deleted = value;
                this.OnPropertyChanged("Deleted");
            }
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for AccessUserRoles in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<AccessUserRoles> _AccessUserRoles = new Microsoft.OData.Client.DataServiceCollection<AccessUserRoles>(null, Microsoft.OData.Client.TrackingMode.None);
        /// <summary>
        /// There are no comments for Property AccessUserRoles in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUserRoles")]
        public virtual Microsoft.OData.Client.DataServiceCollection<AccessUserRoles> AccessUserRoles {
            get {
                return this._AccessUserRoles;
            }
            set {
                this._AccessUserRoles = value;
                this.OnPropertyChanged("AccessUserRoles");
            }
        }
        #endregion
        #region Factory Method
        /// <summary>
        /// Create a new AccessRoles object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="createdOn">Initial value of CreatedOn.</param>
        /// <param name="deleted">Initial value of Deleted.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AccessRoles CreateAccessRoles(long ID, System.DateTimeOffset createdOn, bool deleted) {
            AccessRoles accessRoles = new AccessRoles();
            accessRoles.Id = ID;
            accessRoles.CreatedOn = createdOn;
            accessRoles.Deleted = deleted;
            return accessRoles;
        }
        #endregion
        #region Property Changed
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called after the value of a property changes.
        /// </summary>
        /// <param name="property">The name of the property that changed.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
