/*
 * Holds the three version parts that the plugin joins with dots.
 */
namespace RenveVel.Dto
{
    public class ServerVersion
    {
        public string MajorVersion { get; set; }
        public string MinorVersion { get; set; }
        public string BuildNumber { get; set; }
    }
}
