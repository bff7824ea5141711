namespace Renvinex.RenvinexOdataService {
    
    
    /// <summary>
    /// There are no comments for AccessUserTypeSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("AccessUserTypeSingle")]
    public partial class AccessUserTypeSingle : Microsoft.OData.Client.DataServiceQuerySingle<AccessUserType> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AccessUsers> _AccessUser;
        
        /// <summary>
        /// Initialize a new AccessUserTypeSingle object
        /// </summary>
        public AccessUserTypeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new AccessUserTypeSingle object
        /// </summary>
        public AccessUserTypeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new AccessUserTypeSingle object
        /// </summary>
        public AccessUserTypeSingle(Microsoft.OData.Client.DataServiceQuerySingle<AccessUserType> query) : 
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
    }
}
