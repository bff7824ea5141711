namespace NetApp
{
    /// <summary>
    /// Layout of a clustered snapmirror log: 8.x (audit lines matched to filers) or 9.x (lines carrying an
    /// Operation-Uuid, matched to the relationships of snapmirror_show.out).
    /// </summary>
    public enum CLUSTER_LOG_FILE_FORMAT
    {
        VERSION_8_X,
        VERSION_9_X
    }
}
