namespace NetApp
{
    /// <summary>
    /// How the storage collection (the connectors' request handler) reads the cluster.
    /// </summary>
    public enum NEW_STORAGE_COLLECTION_METHOD
    {
        RestAPI
    }
}
