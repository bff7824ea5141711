namespace NetApp
{
    /// <summary>
    /// How media inventory is read outside the REST API: ONTAP commands over SSH, or the Web API (ZAPI).
    /// </summary>
    public enum STORAGE_COLLECTION_METHOD
    {
        SSH,
        WebAPI
    }
}
