namespace Renvinex.RenvinexOdataService
{
    /// <summary>
    /// There are no comments for Renvinex.RenvinexOdataService.AccessUsers in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("AccessUsers")]
    public class AccessUsers : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new AccessUsers object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="admin">Initial value of Admin.</param>
        /// <param name="createdOn">Initial value of CreatedOn.</param>
        /// <param name="deleted">Initial value of Deleted.</param>
        /// <param name="readOnly">Initial value of ReadOnly.</param>
        /// <param name="storageAdmin">Initial value of StorageAdmin.</param>
        /// <param name="tenantOwner">Initial value of TenantOwner.</param>
        /// <param name="marketingOptIn">Initial value of MarketingOptIn.</param>
        /// <param name="disabled">Initial value of Disabled.</param>
        /// <param name="userGuid">Initial value of UserGuid.</param>
        /// <param name="typeId">Initial value of TypeId.</param>
        /// <param name="hasRightsDenied">Initial value of HasRightsDenied.</param>
        /// <param name="autoAssignCompanies">Initial value of AutoAssignCompanies.</param>
        /// <param name="autoAssignProducts">Initial value of AutoAssignProducts.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AccessUsers CreateAccessUsers(long ID, bool admin, global::System.DateTimeOffset createdOn, bool deleted, bool readOnly, bool storageAdmin, bool tenantOwner, bool marketingOptIn, bool disabled, System.Guid userGuid, long typeId, bool hasRightsDenied, bool autoAssignCompanies, bool autoAssignProducts)
        {
            AccessUsers accessUsers = new AccessUsers();
            accessUsers.Id = ID;
            accessUsers.Admin = admin;
            accessUsers.CreatedOn = createdOn;
            accessUsers.Deleted = deleted;
            accessUsers.ReadOnly = readOnly;
            accessUsers.StorageAdmin = storageAdmin;
            accessUsers.TenantOwner = tenantOwner;
            accessUsers.MarketingOptIn = marketingOptIn;
            accessUsers.Disabled = disabled;
            accessUsers.UserGuid = userGuid;
            accessUsers.TypeId = typeId;
            accessUsers.HasRightsDenied = hasRightsDenied;
            accessUsers.AutoAssignCompanies = autoAssignCompanies;
            accessUsers.AutoAssignProducts = autoAssignProducts;
            return accessUsers;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Id")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Id is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;

        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Name")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        /// <summary>
        /// There are no comments for Property FullName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("FullName")]
        public virtual string FullName
        {
            get
            {
                return this._FullName;
            }
            set
            {
                this._FullName = value;
                this.OnPropertyChanged("FullName");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _FullName;

        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Description")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;

        /// <summary>
        /// There are no comments for Property PasswordHash in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("PasswordHash")]
        public virtual string PasswordHash
        {
            get
            {
                return this._PasswordHash;
            }
            set
            {
                this._PasswordHash = value;
                this.OnPropertyChanged("PasswordHash");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PasswordHash;

        /// <summary>
        /// There are no comments for Property Admin in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Admin")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Admin is required.")]
        public virtual bool Admin
        {
            get
            {
                return this._Admin;
            }
            set
            {
                this._Admin = value;
                this.OnPropertyChanged("Admin");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Admin;

        /// <summary>
        /// There are no comments for Property AdminBackupGroupId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AdminBackupGroupId")]
        public virtual System.Nullable<int> AdminBackupGroupId
        {
            get
            {
                return this._AdminBackupGroupId;
            }
            set
            {
                this._AdminBackupGroupId = value;
                this.OnPropertyChanged("AdminBackupGroupId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AdminBackupGroupId;

        /// <summary>
        /// There are no comments for Property CreatedOn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("CreatedOn")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "CreatedOn is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.DateTimeOffset _CreatedOn;

        /// <summary>
        /// There are no comments for Property CreatedBy in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("CreatedBy")]
        public virtual string CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                this._CreatedBy = value;
                this.OnPropertyChanged("CreatedBy");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CreatedBy;

        /// <summary>
        /// There are no comments for Property ModifiedOn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("ModifiedOn")]
        public virtual System.Nullable<global::System.DateTimeOffset> ModifiedOn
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _ModifiedOn;

        /// <summary>
        /// There are no comments for Property ModifiedBy in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("ModifiedBy")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ModifiedBy;

        /// <summary>
        /// There are no comments for Property Deleted in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Deleted")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Deleted is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Deleted;

        /// <summary>
        /// There are no comments for Property ReadOnly in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("ReadOnly")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ReadOnly is required.")]
        public virtual bool ReadOnly
        {
            get
            {
                return this._ReadOnly;
            }
            set
            {
                this._ReadOnly = value;
                this.OnPropertyChanged("ReadOnly");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _ReadOnly;

        /// <summary>
        /// There are no comments for Property LastLoginTime in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("LastLoginTime")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastLoginTime;

        /// <summary>
        /// There are no comments for Property EmailAddress in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("EmailAddress")]
        public virtual string EmailAddress
        {
            get
            {
                return this._EmailAddress;
            }
            set
            {
                this._EmailAddress = value;
                this.OnPropertyChanged("EmailAddress");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EmailAddress;

        /// <summary>
        /// There are no comments for Property PhoneNumber in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("PhoneNumber")]
        public virtual string PhoneNumber
        {
            get
            {
                return this._PhoneNumber;
            }
            set
            {
                this._PhoneNumber = value;
                this.OnPropertyChanged("PhoneNumber");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PhoneNumber;

        /// <summary>
        /// There are no comments for Property StorageAdmin in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("StorageAdmin")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "StorageAdmin is required.")]
        public virtual bool StorageAdmin
        {
            get
            {
                return this._StorageAdmin;
            }
            set
            {
                this._StorageAdmin = value;
                this.OnPropertyChanged("StorageAdmin");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _StorageAdmin;

        /// <summary>
        /// There are no comments for Property AccessRoleId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AccessRoleId")]
        public virtual System.Nullable<int> AccessRoleId
        {
            get
            {
                return this._AccessRoleId;
            }
            set
            {
                this._AccessRoleId = value;
                this.OnPropertyChanged("AccessRoleId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AccessRoleId;

        /// <summary>
        /// There are no comments for Property TenantId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("TenantId")]
        public virtual System.Nullable<int> TenantId
        {
            get
            {
                return this._TenantId;
            }
            set
            {
                this._TenantId = value;
                this.OnPropertyChanged("TenantId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TenantId;

        /// <summary>
        /// There are no comments for Property TenantOwner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("TenantOwner")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "TenantOwner is required.")]
        public virtual bool TenantOwner
        {
            get
            {
                return this._TenantOwner;
            }
            set
            {
                this._TenantOwner = value;
                this.OnPropertyChanged("TenantOwner");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _TenantOwner;

        /// <summary>
        /// There are no comments for Property ResellerId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("ResellerId")]
        public virtual System.Nullable<int> ResellerId
        {
            get
            {
                return this._ResellerId;
            }
            set
            {
                this._ResellerId = value;
                this.OnPropertyChanged("ResellerId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ResellerId;

        /// <summary>
        /// There are no comments for Property MarketingOptIn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("MarketingOptIn")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "MarketingOptIn is required.")]
        public virtual bool MarketingOptIn
        {
            get
            {
                return this._MarketingOptIn;
            }
            set
            {
                this._MarketingOptIn = value;
                this.OnPropertyChanged("MarketingOptIn");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _MarketingOptIn;

        /// <summary>
        /// There are no comments for Property ProviderId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("ProviderId")]
        public virtual string ProviderId
        {
            get
            {
                return this._ProviderId;
            }
            set
            {
                this._ProviderId = value;
                this.OnPropertyChanged("ProviderId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ProviderId;

        /// <summary>
        /// There are no comments for Property ClassicUsername in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("ClassicUsername")]
        public virtual string ClassicUsername
        {
            get
            {
                return this._ClassicUsername;
            }
            set
            {
                this._ClassicUsername = value;
                this.OnPropertyChanged("ClassicUsername");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClassicUsername;

        /// <summary>
        /// There are no comments for Property ExternalRef in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("ExternalRef")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ExternalRef;

        /// <summary>
        /// There are no comments for Property AdditionalUserInfoUrl in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AdditionalUserInfoUrl")]
        public virtual string AdditionalUserInfoUrl
        {
            get
            {
                return this._AdditionalUserInfoUrl;
            }
            set
            {
                this._AdditionalUserInfoUrl = value;
                this.OnPropertyChanged("AdditionalUserInfoUrl");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdditionalUserInfoUrl;

        /// <summary>
        /// There are no comments for Property AppId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AppId")]
        public virtual string AppId
        {
            get
            {
                return this._AppId;
            }
            set
            {
                this._AppId = value;
                this.OnPropertyChanged("AppId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AppId;

        /// <summary>
        /// There are no comments for Property Disabled in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Disabled")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Disabled is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Disabled;

        /// <summary>
        /// There are no comments for Property UserGuid in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("UserGuid")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "UserGuid is required.")]
        public virtual global::System.Guid UserGuid
        {
            get
            {
                return this._UserGuid;
            }
            set
            {
                this._UserGuid = value;
                this.OnPropertyChanged("UserGuid");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Guid _UserGuid;

        /// <summary>
        /// There are no comments for Property TypeId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("TypeId")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "TypeId is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _TypeId;

        /// <summary>
        /// There are no comments for Property Attempt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Attempt")]
        public virtual System.Nullable<int> Attempt
        {
            get
            {
                return this._Attempt;
            }
            set
            {
                this._Attempt = value;
                this.OnPropertyChanged("Attempt");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Attempt;

        /// <summary>
        /// There are no comments for Property LastAttempt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("LastAttempt")]
        public virtual System.Nullable<global::System.DateTimeOffset> LastAttempt
        {
            get
            {
                return this._LastAttempt;
            }
            set
            {
                this._LastAttempt = value;
                this.OnPropertyChanged("LastAttempt");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _LastAttempt;

        /// <summary>
        /// There are no comments for Property HasRightsDenied in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("HasRightsDenied")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "HasRightsDenied is required.")]
        public virtual bool HasRightsDenied
        {
            get
            {
                return this._HasRightsDenied;
            }
            set
            {
                this._HasRightsDenied = value;
                this.OnPropertyChanged("HasRightsDenied");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _HasRightsDenied;

        /// <summary>
        /// There are no comments for Property AutoAssignCompanies in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AutoAssignCompanies")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "AutoAssignCompanies is required.")]
        public virtual bool AutoAssignCompanies
        {
            get
            {
                return this._AutoAssignCompanies;
            }
            set
            {
                this._AutoAssignCompanies = value;
                this.OnPropertyChanged("AutoAssignCompanies");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _AutoAssignCompanies;

        /// <summary>
        /// There are no comments for Property AutoAssignProducts in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AutoAssignProducts")]
        [global::System.ComponentModel.DataAnnotations.Required(ErrorMessage = "AutoAssignProducts is required.")]
        public virtual bool AutoAssignProducts
        {
            get
            {
                return this._AutoAssignProducts;
            }
            set
            {
                this._AutoAssignProducts = value;
                this.OnPropertyChanged("AutoAssignProducts");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _AutoAssignProducts;

        /// <summary>
        /// There are no comments for Property UAMRoleId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("UAMRoleId")]
        public virtual System.Nullable<int> UAMRoleId
        {
            get
            {
                return this._UAMRoleId;
            }
            set
            {
                this._UAMRoleId = value;
                this.OnPropertyChanged("UAMRoleId");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _UAMRoleId;

        /// <summary>
        /// There are no comments for Property TotpKey in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("TotpKey")]
        public virtual string TotpKey
        {
            get
            {
                return this._TotpKey;
            }
            set
            {
                this._TotpKey = value;
                this.OnPropertyChanged("TotpKey");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TotpKey;

        /// <summary>
        /// There are no comments for Property LastTotpTimeStep in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("LastTotpTimeStep")]
        public virtual System.Nullable<long> LastTotpTimeStep
        {
            get
            {
                return this._LastTotpTimeStep;
            }
            set
            {
                this._LastTotpTimeStep = value;
                this.OnPropertyChanged("LastTotpTimeStep");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _LastTotpTimeStep;
        #endregion

        #region Navigation Properties
        /// <summary>
        /// There are no comments for Tenant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("Tenant")]
        public virtual Tenants Tenant
        {
            get
            {
                return this._Tenant;
            }
            set
            {
                this._Tenant = value;
                this.OnPropertyChanged("Tenant");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Tenants _Tenant;

        /// <summary>
        /// There are no comments for AccessUserBrands in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AccessUserBrands")]
        public virtual global::Microsoft.OData.Client.DataServiceCollection<AccessUserBrands> AccessUserBrands
        {
            get
            {
                return this._AccessUserBrands;
            }
            set
            {
                this._AccessUserBrands = value;
                this.OnPropertyChanged("AccessUserBrands");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceCollection<AccessUserBrands> _AccessUserBrands = new global::Microsoft.OData.Client.DataServiceCollection<AccessUserBrands>(null, global::Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// There are no comments for AccessUserRoles in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AccessUserRoles")]
        public virtual global::Microsoft.OData.Client.DataServiceCollection<AccessUserRoles> AccessUserRoles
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceCollection<AccessUserRoles> _AccessUserRoles = new global::Microsoft.OData.Client.DataServiceCollection<AccessUserRoles>(null, global::Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// There are no comments for AccessUserType in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("AccessUserType")]
        public virtual AccessUserType AccessUserType
        {
            get
            {
                return this._AccessUserType;
            }
            set
            {
                this._AccessUserType = value;
                this.OnPropertyChanged("AccessUserType");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AccessUserType _AccessUserType;

        /// <summary>
        /// There are no comments for UAMRole in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("UAMRole")]
        public virtual UAMRoles UAMRole
        {
            get
            {
                return this._UAMRole;
            }
            set
            {
                this._UAMRole = value;
                this.OnPropertyChanged("UAMRole");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UAMRoles _UAMRole;

        /// <summary>
        /// There are no comments for UAMUserCompany in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("UAMUserCompany")]
        public virtual global::Microsoft.OData.Client.DataServiceCollection<UAMUserCompanies> UAMUserCompany
        {
            get
            {
                return this._UAMUserCompany;
            }
            set
            {
                this._UAMUserCompany = value;
                this.OnPropertyChanged("UAMUserCompany");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceCollection<UAMUserCompanies> _UAMUserCompany = new global::Microsoft.OData.Client.DataServiceCollection<UAMUserCompanies>(null, global::Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// There are no comments for UAMUserProduct in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("UAMUserProduct")]
        public virtual global::Microsoft.OData.Client.DataServiceCollection<UAMUserProducts> UAMUserProduct
        {
            get
            {
                return this._UAMUserProduct;
            }
            set
            {
                this._UAMUserProduct = value;
                this.OnPropertyChanged("UAMUserProduct");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceCollection<UAMUserProducts> _UAMUserProduct = new global::Microsoft.OData.Client.DataServiceCollection<UAMUserProducts>(null, global::Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// There are no comments for UAMUserRightDenied in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::Microsoft.OData.Client.OriginalName("UAMUserRightDenied")]
        public virtual global::Microsoft.OData.Client.DataServiceCollection<UAMUserRightsDenied> UAMUserRightDenied
        {
            get
            {
                return this._UAMUserRightDenied;
            }
            set
            {
                this._UAMUserRightDenied = value;
                this.OnPropertyChanged("UAMUserRightDenied");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceCollection<UAMUserRightsDenied> _UAMUserRightDenied = new global::Microsoft.OData.Client.DataServiceCollection<UAMUserRightsDenied>(null, global::Microsoft.OData.Client.TrackingMode.None);
        #endregion

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
}
