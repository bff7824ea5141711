/*
 * Builds a composite identifier by joining the formatted specification name and the formatted
 * object name with an underscore.
 */
namespace DataProtector.RestPlugin.Models
{
    using Utils;
    internal class SessionObjectKey
    {
        public string SimplifiedSpecificationName { get; set; }
        public string ObjectName { get; set; }

        public string Id()
        {
            return StringUtils.FormatStringOrNull(SimplifiedSpecificationName) + '_' + StringUtils.FormatStringOrNull(ObjectName);
        }
    }
}
