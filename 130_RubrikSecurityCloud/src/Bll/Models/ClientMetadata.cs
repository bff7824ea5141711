/*
 * Per-client details filled by the mapper, cached by the service and read back when it builds
 * clients.
 */
namespace RubrikSecurityCloud.Bll.Models
{
    public sealed class ClientMetadata
    {
        public string ClientName { get; set; }
        public string RscObjectType { get; set; }
        public string ProprietaryClientType { get; set; }
        public string CanonicalClientType { get; set; }
        public string Contact { get; set; }
    }
}
