namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Содержит имя клиента и его цели.
    /// </summary>
    public class ClientTargetInfo
    {
        /// <summary>
        /// One pair per client and target.
        /// </summary>
        public string ClientName { get; set; }              // Имя клиента
        public string TargetName { get; set; }              // Имя цели
    }
}
