namespace NetApp
{
    /// <summary>
    /// Where the backup log comes from: the snapmirror log on the CIFS share, the log downloaded over SPI (HTTP),
    /// or the ONTAP REST API.
    /// </summary>
    public enum DATA_COLLECTION_SOURCE_TYPE
    {
        LogFileViaFileShare,
        LogFileViaSPI,
        RestAPI
    }
}
