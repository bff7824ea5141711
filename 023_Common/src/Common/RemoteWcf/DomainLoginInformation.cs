namespace Common.RemoteWcf
{
    /// <summary>
    /// Domain account from the DCS registry settings, used to reach the database when Windows
    /// authentication is chosen.
    /// </summary>
    public class DomainLoginInformation
    {
        public string DomainName { get; set; }
        public string DomainUser { get; set; }
        public string DomainPassword { get; set; }
        public bool IsIntegratedSecurity { get; set; }
    }
}
