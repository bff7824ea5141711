namespace PowerProtectDM.Api.Model
{
    /// <summary>
    /// Query parameters of the paged requests: the client sends each property's name as the parameter name, so the
    /// names are the server's own.
    /// </summary>
    internal class StorageSystemsRqst
    {
        public long page { get; set; }
        public long pageSize { get; set; }
    }

    /// <summary>
    /// Job activities are paged by number or, with queryState (BEGIN, then the state each page returns, until END),
    /// by cursor; filter is the server's filter expression.
    /// </summary>
    internal class JobActivitiesRqst
    {
        public long page { get; set; }
        public long pageSize { get; set; }
        public string filter { get; set; }
        public string queryState { get; set; }
    }

    internal class AssetsRqst
    {
        public long pageSize { get; set; }
        public string queryState { get; set; }
    }

    internal class ProtectionPolicyRqst
    {
        public long page { get; set; }
        public long pageSize { get; set; }
    }
}
