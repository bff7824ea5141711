/*
 * Joins an API client record with its specification and host. Name lookups prefer the
 * specification and fall back to the client; the specification name and OS fall back to "unknown",
 * while the client name can stay null.
 */
using DataProtector.Api.ResponseModels;

namespace DataProtector.RestPlugin.Models
{
    internal class ClientItem
    {
        public DataProtector.Api.ResponseModels.Client Client { get; set; }
        public Specification Specification { get; set; }
        public string Host { get; set; }

        internal string SpecificationName()
        {
            return Specification?.SpecificationName ?? "unknown";
        }

        internal string ClientName()
        {
            return Specification?.ClientName ?? Client?.Name;
        }

        internal string ClientOs()
        {
            return Client?.OS ?? "unknown";
        }
    }
}
