namespace NetApp
{
    /// <summary>
    /// Filer kind: clustered ONTAP (logs per node over SPI, or the REST API) or a 7-mode filer (one log on the
    /// ETC$ share).
    /// </summary>
    public enum SERVER_TYPE
    {
        Clustered,
        NonClustered
    }
}
