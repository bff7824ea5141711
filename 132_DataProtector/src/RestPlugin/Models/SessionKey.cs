/*
 * Builds a session identifier from SessionId alone; ObjectName does not enter Id.
 */
namespace DataProtector.RestPlugin.Models
{
    using Utils;
    public class SessionKey
    {
        public string SessionId { get; set; }
        public string ObjectName { get; set; }

        public string Id()
        {
            return StringUtils.FormatStringOrNull(SessionId);
        }
    }

}
