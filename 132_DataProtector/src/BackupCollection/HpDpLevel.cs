namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Класс, содержащий информацию об уровне бэкапа.
    /// </summary>
    public class HpdpLevel
    {
        /// <summary>
        /// Code carries the numeric value of the level, Name its textual form.
        /// </summary>
        public string Name { get; set; }                    // name of the level
        // Числовое значение уровня резервной копии.
        public int Code { get; set; }
        public string CanonicalName { get; set; }
    }
}
