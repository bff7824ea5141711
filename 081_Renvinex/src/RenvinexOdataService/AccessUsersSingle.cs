namespace Renvinex.RenvinexOdataService {
    
    
    /// <summary>
    /// There are no comments for AccessUsersSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("AccessUsersSingle")]
    public class AccessUsersSingle : Microsoft.OData.Client.DataServiceQuerySingle<AccessUsers> {
        
        /// <summary>
        /// Initialize a new AccessUsersSingle object.
        /// </summary>
        public AccessUsersSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new AccessUsersSingle object.
        /// </summary>
        public AccessUsersSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new AccessUsersSingle object.
        /// </summary>
        public AccessUsersSingle(Microsoft.OData.Client.DataServiceQuerySingle<AccessUsers> query) : 
                base(query) {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TenantsSingle _Tenant;
        
        /// <summary>
        /// There are no comments for Property Tenant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("Tenant")]
        public virtual TenantsSingle Tenant {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Tenant == null)) {
                    this._Tenant = new TenantsSingle(this.Context, this.GetPath("Tenant"));
                }
                return this._Tenant;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AccessUserBrands> _AccessUserBrands;
        
        /// <summary>
        /// There are no comments for Property AccessUserBrands in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUserBrands")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AccessUserBrands> AccessUserBrands {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessUserBrands == null)) {
                    this._AccessUserBrands = this.Context.CreateQuery<AccessUserBrands>(this.GetPath("AccessUserBrands"));
                }
                return this._AccessUserBrands;
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AccessUserTypeSingle _AccessUserType;
        
        /// <summary>
        /// There are no comments for Property AccessUserType in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUserType")]
        public virtual AccessUserTypeSingle AccessUserType {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessUserType == null)) {
                    this._AccessUserType = new AccessUserTypeSingle(this.Context, this.GetPath("AccessUserType"));
                }
                return this._AccessUserType;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UAMRolesSingle _UAMRole;
        
        /// <summary>
        /// There are no comments for Property UAMRole in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UAMRole")]
        public virtual UAMRolesSingle UAMRole {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UAMRole == null)) {
                    this._UAMRole = new UAMRolesSingle(this.Context, this.GetPath("UAMRole"));
                }
                return this._UAMRole;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UAMUserCompanies> _UAMUserCompany;
        
        /// <summary>
        /// There are no comments for Property UAMUserCompany in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UAMUserCompany")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UAMUserCompanies> UAMUserCompany {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UAMUserCompany == null)) {
                    this._UAMUserCompany = this.Context.CreateQuery<UAMUserCompanies>(this.GetPath("UAMUserCompany"));
                }
                return this._UAMUserCompany;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UAMUserProducts> _UAMUserProduct;
        
        /// <summary>
        /// There are no comments for Property UAMUserProduct in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UAMUserProduct")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UAMUserProducts> UAMUserProduct {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UAMUserProduct == null)) {
                    this._UAMUserProduct = this.Context.CreateQuery<UAMUserProducts>(this.GetPath("UAMUserProduct"));
                }
                return this._UAMUserProduct;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UAMUserRightsDenied> _UAMUserRightDenied;
        
        /// <summary>
        /// There are no comments for Property UAMUserRightDenied in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UAMUserRightDenied")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UAMUserRightsDenied> UAMUserRightDenied {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UAMUserRightDenied == null)) {
                    this._UAMUserRightDenied = this.Context.CreateQuery<UAMUserRightsDenied>(this.GetPath("UAMUserRightDenied"));
                }
                return this._UAMUserRightDenied;
            }
        }
    }
}
