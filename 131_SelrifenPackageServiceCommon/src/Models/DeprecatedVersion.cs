namespace Selrifen.Package.Service.Common.Models
{
    public record DeprecatedVersion
    {
        /// <summary>
        /// Version code to be avoided (lower or equals than this parameter)
        /// </summary>
        public string VersionLessThanOrEqual { get; set; }
        /// <summary>
        /// Carries a free-text reason alongside the version code it applies to.
        /// </summary>
        public string DeprecationReason { get; set; }
        public string UserSid { get; set; }
    }
}
