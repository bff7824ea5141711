namespace Renvinex.RenvinexOdataService {
    
    
    /// <summary>
    /// There are no comments for TenantsSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("TenantsSingle")]
    public partial class TenantsSingle : Microsoft.OData.Client.DataServiceQuerySingle<Tenants> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AccessUsers> _AccessUsers;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Tenants> _TenantChildren;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TenantsSingle _Parent;
        
        /// <summary>
        /// Initialize a new TenantsSingle object
        /// </summary>
        public TenantsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new TenantsSingle object
        /// </summary>
        public TenantsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new TenantsSingle object
        /// </summary>
        public TenantsSingle(Microsoft.OData.Client.DataServiceQuerySingle<Tenants> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUsers")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AccessUsers> AccessUsers {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessUsers == null)) {
                    this._AccessUsers = this.Context.CreateQuery<AccessUsers>(this.GetPath("AccessUsers"));
                }
                return this._AccessUsers;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("TenantChildren")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Tenants> TenantChildren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TenantChildren == null)) {
                    this._TenantChildren = this.Context.CreateQuery<Tenants>(this.GetPath("TenantChildren"));
                }
                return this._TenantChildren;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Parent")]
        public virtual Renvinex.RenvinexOdataService.TenantsSingle Parent {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Parent == null)) {
                    this._Parent = new Renvinex.RenvinexOdataService.TenantsSingle(this.Context, this.GetPath("Parent"));
                }
                return this._Parent;
            }
        }
    }
}
