namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// TagResourceOrigin Enumeration
    /// </summary>
    public enum TagResourceOrigin
    {
        /// <summary>
        /// Client-side
        /// </summary>
        Client = 1,

        /// <summary>
        /// CMDB side
        /// </summary>
        CMDBClient  = 2
    }
}
