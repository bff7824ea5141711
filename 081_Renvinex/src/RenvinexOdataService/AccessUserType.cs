namespace Renvinex.RenvinexOdataService {
    using System.ComponentModel.DataAnnotations;
    
    
    /// <summary>
    /// There are no comments for AccessUserType in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
#region Default Property Attributes
[Microsoft.OData.Client.OriginalNameAttribute("AccessUserType")]
#endregion
    public partial class AccessUserType : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<AccessUsers> _AccessUser = new Microsoft.OData.Client.DataServiceCollection<AccessUsers>(null, Microsoft.OData.Client.TrackingMode.None);
        
        /// <summary>
        /// Create a new AccessUserType object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Renvinex.RenvinexOdataService.AccessUserType CreateAccessUserType(long ID) {
            Renvinex.RenvinexOdataService.AccessUserType accessUserType = new Renvinex.RenvinexOdataService.AccessUserType();
            accessUserType.Id = ID;
            return accessUserType;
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
