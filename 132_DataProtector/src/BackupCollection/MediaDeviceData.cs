namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Media device, keyed in CollectBackupContext.MediaDevicesDict.
    /// </summary>
    public class MediaDeviceData
    {
        /// <summary>
        /// Имя библиотеки
        /// </summary>
        public string LibraryName { get; set; }
        /// <summary>
        /// Сервер, на котором находится девайс
        /// </summary>
        public string HostName { get; set; }
    }
}
