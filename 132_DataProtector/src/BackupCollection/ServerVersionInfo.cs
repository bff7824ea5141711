/*
 * Holds a server version as three string parts and joins them into one dotted version string.
 */
namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Класс, содержащий информацию о версии сервера.
    /// </summary>
    public class ServerVersionInfo
    {
        public string MajorVersion { get; set; }
        public string MinorVersion { get; set; }
        public string BuildNumber { get; set; }

        public override string ToString()
        {
            // Only the major part loses leading zeros, so "09", "2", "117" gives "9.2.117"; a
            // major of "00" becomes empty, giving ".2.117".
            return MajorVersion.TrimStart('0') + "." + MinorVersion + "." + BuildNumber;
        }
    }
}
