namespace Renvinex.RenvinexOdataService {
    using System.ComponentModel.DataAnnotations;
    
    
    /// <summary>
    /// There are no comments for UAMRoles in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
#region Default Property Attributes
[Microsoft.OData.Client.OriginalNameAttribute("UAMRoles")]
#endregion
    public partial class UAMRoles : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DisplayName;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _CreatedOn;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CreatedBy;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _ModifiedOn;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ModifiedBy;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private bool _Deleted;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Category;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Rank;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<AccessUsers> _AccessUser = new Microsoft.OData.Client.DataServiceCollection<AccessUsers>(null, Microsoft.OData.Client.TrackingMode.None);
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<UAMRoleRights> _UAMRoleRight = new Microsoft.OData.Client.DataServiceCollection<UAMRoleRights>(null, Microsoft.OData.Client.TrackingMode.None);
        
        /// <summary>
        /// Create a new UAMRoles object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="createdOn">Initial value of CreatedOn.</param>
        /// <param name="deleted">Initial value of Deleted.</param>
        /// <param name="rank">Initial value of Rank.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Renvinex.RenvinexOdataService.UAMRoles CreateUAMRoles(long ID, System.DateTimeOffset createdOn, bool deleted, long rank) {
            Renvinex.RenvinexOdataService.UAMRoles uAMRoles = new Renvinex.RenvinexOdataService.UAMRoles();
            uAMRoles.Id = ID;
            uAMRoles.CreatedOn = createdOn;
            uAMRoles.Deleted = deleted;
            uAMRoles.Rank = rank;
            return uAMRoles;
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
        [Microsoft.OData.Client.OriginalNameAttribute("DisplayName")]
        public virtual string DisplayName {
            get {
                return this._DisplayName;
            }
            set {
                this._DisplayName = value;
                this.OnPropertyChanged("DisplayName");
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("CreatedOn")]
[Required(ErrorMessage="CreatedOn is required.")]
        public virtual System.DateTimeOffset CreatedOn {
            get {
                return this._CreatedOn;
            }
            set {
                this._CreatedOn = value;
                this.OnPropertyChanged("CreatedOn");
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Deleted")]
[Required(ErrorMessage="Deleted is required.")]
        public virtual bool Deleted {
            get {
                return this._Deleted;
            }
            set {
                this._Deleted = value;
                this.OnPropertyChanged("Deleted");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Category")]
        public virtual string Category {
            get {
                return this._Category;
            }
            set {
                this._Category = value;
                this.OnPropertyChanged("Category");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Rank")]
[Required(ErrorMessage="Rank is required.")]
        public virtual long Rank {
            get {
                return this._Rank;
            }
            set {
                this._Rank = value;
                this.OnPropertyChanged("Rank");
            }
        }
#endregion
        
#region Navigation Properties
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUser")]
        public virtual Microsoft.OData.Client.DataServiceCollection<AccessUsers> AccessUser {
            get {
                return this._AccessUser;
            }
            set {
                this._AccessUser = value;
                this.OnPropertyChanged("AccessUser");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UAMRoleRight")]
        public virtual Microsoft.OData.Client.DataServiceCollection<UAMRoleRights> UAMRoleRight {
            get {
                return this._UAMRoleRight;
            }
            set {
                this._UAMRoleRight = value;
                this.OnPropertyChanged("UAMRoleRight");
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
