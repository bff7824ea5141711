namespace Renvinex.RenvinexOdataService {
    using System.ComponentModel.DataAnnotations;
    
    
    /// <summary>
    /// There are no comments for AccessUserBrands in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
#region Default Property Attributes
[Microsoft.OData.Client.OriginalNameAttribute("AccessUserBrands")]
#endregion
    public partial class AccessUserBrands : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _AccessUserId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BrandId;
        
        /// <summary>
        /// Create a new AccessUserBrands object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="accessUserId">Initial value of AccessUserId.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Renvinex.RenvinexOdataService.AccessUserBrands CreateAccessUserBrands(long ID, long accessUserId) {
            Renvinex.RenvinexOdataService.AccessUserBrands accessUserBrands = new Renvinex.RenvinexOdataService.AccessUserBrands();
            accessUserBrands.Id = ID;
            accessUserBrands.AccessUserId = accessUserId;
            return accessUserBrands;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUserId")]
[Required(ErrorMessage="AccessUserId is required.")]
        public virtual long AccessUserId {
            get {
                return this._AccessUserId;
            }
            set {
                this._AccessUserId = value;
                this.OnPropertyChanged("AccessUserId");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("BrandId")]
        public virtual string BrandId {
            get {
                return this._BrandId;
            }
            set {
                this._BrandId = value;
                this.OnPropertyChanged("BrandId");
            }
        }
        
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
