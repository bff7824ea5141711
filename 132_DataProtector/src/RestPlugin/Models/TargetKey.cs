/*
 * Builds an identifier for one written target by joining the session, object, client, data
 * written, error-resolution index and index. The last two parts are tagged with "_ER" and "_ID".
 */
namespace DataProtector.RestPlugin.Models
{
    using Utils;
    internal class TargetKey
    {
        public string SessionName { get; set; }
        public string ObjectName { get; set; }
        public string ClientName { get; set; }
        public double? DataWritten { get; set; }
        public int? ErrorResolutionIndex { get; set; }
        public int? Index { get; set; }

        public string Id()
        {
            // SessionName is concatenated without formatting, so a null name contributes an empty
            // string. DataWritten is rendered with the current culture.
            return SessionName
                + '_' + StringUtils.FormatStringOrNull(ObjectName)
                + '_' + StringUtils.FormatStringOrNull(ClientName)
                + '_' + StringUtils.FormatStringOrNull(DataWritten?.ToString())
                + "_ER" + StringUtils.FormatStringOrNull(ErrorResolutionIndex?.ToString())
                + "_ID" + StringUtils.FormatStringOrNull(Index?.ToString());
        }
    }
}
