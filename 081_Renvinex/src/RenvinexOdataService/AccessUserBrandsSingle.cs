namespace Renvinex.RenvinexOdataService {
    
    
    /// <summary>
    /// There are no comments for AccessUserBrandsSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("AccessUserBrandsSingle")]
    public partial class AccessUserBrandsSingle : Microsoft.OData.Client.DataServiceQuerySingle<AccessUserBrands> {
        
        /// <summary>
        /// Initialize a new AccessUserBrandsSingle object
        /// </summary>
        public AccessUserBrandsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new AccessUserBrandsSingle object
        /// </summary>
        public AccessUserBrandsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new AccessUserBrandsSingle object
        /// </summary>
        public AccessUserBrandsSingle(Microsoft.OData.Client.DataServiceQuerySingle<AccessUserBrands> query) : 
                base(query) {
        }
    }
}
