namespace Renvinex.RenvinexOdataService {
    
    
    /// <summary>
    /// There are no comments for UAMRolesSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("UAMRolesSingle")]
    public partial class UAMRolesSingle : Microsoft.OData.Client.DataServiceQuerySingle<UAMRoles> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AccessUsers> _AccessUser;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UAMRoleRights> _UAMRoleRight;
        
        /// <summary>
        /// Initialize a new UAMRolesSingle object
        /// </summary>
        public UAMRolesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new UAMRolesSingle object
        /// </summary>
        public UAMRolesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new UAMRolesSingle object
        /// </summary>
        public UAMRolesSingle(Microsoft.OData.Client.DataServiceQuerySingle<UAMRoles> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("AccessUser")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AccessUsers> AccessUser {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessUser == null)) {
                    this._AccessUser = this.Context.CreateQuery<AccessUsers>(this.GetPath("AccessUser"));
                }
                return this._AccessUser;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("UAMRoleRight")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UAMRoleRights> UAMRoleRight {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UAMRoleRight == null)) {
                    this._UAMRoleRight = this.Context.CreateQuery<UAMRoleRights>(this.GetPath("UAMRoleRight"));
                }
                return this._UAMRoleRight;
            }
        }
    }
}
