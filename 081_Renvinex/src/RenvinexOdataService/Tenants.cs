namespace Renvinex.RenvinexOdataService {
    using System.ComponentModel.DataAnnotations;
    
    
    /// <summary>
    /// There are no comments for Tenants in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
#region Default Property Attributes
[Microsoft.OData.Client.OriginalNameAttribute("Tenants")]
#endregion
    public partial class Tenants : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ParentId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BaseUrl;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClientSecret;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _ImsEnabled;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OidDiscoveryUrl;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ExtraOptions;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ExternalRef;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Published;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<AccessUsers> _AccessUsers = new Microsoft.OData.Client.DataServiceCollection<AccessUsers>(null, Microsoft.OData.Client.TrackingMode.None);
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<Tenants> _TenantChildren = new Microsoft.OData.Client.DataServiceCollection<Tenants>(null, Microsoft.OData.Client.TrackingMode.None);
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Tenants _Parent;
        
        /// <summary>
        /// Create a new Tenants object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="imsEnabled">Initial value of ImsEnabled.</param>
        /// <param name="published">Initial value of Published.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Renvinex.RenvinexOdataService.Tenants CreateTenants(long ID, bool imsEnabled, bool published) {
            Renvinex.RenvinexOdataService.Tenants tenants = new Renvinex.RenvinexOdataService.Tenants();
            tenants.Id = ID;
            tenants.ImsEnabled = imsEnabled;
            tenants.Published = published;
            return tenants;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
#region Primitive Properties
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
[Required(ErrorMessage="Id is required.")]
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
        [Microsoft.OData.Client.OriginalNameAttribute("ParentId")]
        public virtual System.Nullable<int> ParentId {
            get {
                return this._ParentId;
            }
            set {
                this._ParentId = value;
                this.OnPropertyChanged("ParentId");
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BaseUrl")]
        public virtual string BaseUrl {
            get {
                return this._BaseUrl;
            }
            set {
                this._BaseUrl = value;
                this.OnPropertyChanged("BaseUrl");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientId")]
        public virtual string ClientId {
            get {
                return this._ClientId;
            }
            set {
                this._ClientId = value;
                this.OnPropertyChanged("ClientId");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ClientSecret")]
        public virtual string ClientSecret {
            get {
                return this._ClientSecret;
            }
            set {
                this._ClientSecret = value;
                this.OnPropertyChanged("ClientSecret");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ImsEnabled")]
[Required(ErrorMessage="ImsEnabled is required.")]
        public virtual bool ImsEnabled {
            get {
                return this._ImsEnabled;
            }
            set {
                this._ImsEnabled = value;
                this.OnPropertyChanged("ImsEnabled");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("OidDiscoveryUrl")]
        public virtual string OidDiscoveryUrl {
            get {
                return this._OidDiscoveryUrl;
            }
            set {
                this._OidDiscoveryUrl = value;
                this.OnPropertyChanged("OidDiscoveryUrl");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ExtraOptions")]
        public virtual string ExtraOptions {
            get {
                return this._ExtraOptions;
            }
            set {
                this._ExtraOptions = value;
                this.OnPropertyChanged("ExtraOptions");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("ExternalRef")]
        public virtual string ExternalRef {
            get {
                return this._ExternalRef;
            }
            set {
                this._ExternalRef = value;
                this.OnPropertyChanged("ExternalRef");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Published")]
[Required(ErrorMessage="Published is required.")]
        public virtual bool Published {
            get {
                return this._Published;
            }
            set {
                this._Published = value;
                this.OnPropertyChanged("Published");
            }
        }
#endregion
        
#region Navigation Properties
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUsers")]
        public virtual Microsoft.OData.Client.DataServiceCollection<AccessUsers> AccessUsers {
            get {
                return this._AccessUsers;
            }
            set {
                this._AccessUsers = value;
                this.OnPropertyChanged("AccessUsers");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("TenantChildren")]
        public virtual Microsoft.OData.Client.DataServiceCollection<Tenants> TenantChildren {
            get {
                return this._TenantChildren;
            }
            set {
                this._TenantChildren = value;
                this.OnPropertyChanged("TenantChildren");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Parent")]
        public virtual Renvinex.RenvinexOdataService.Tenants Parent {
            get {
                return this._Parent;
            }
            set {
                this._Parent = value;
                this.OnPropertyChanged("Parent");
            }
        }
#endregion
        
        /// <summary>
        /// There are no comments for PropertyChanged in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// There are no comments for OnPropertyChanged(String) in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
}
