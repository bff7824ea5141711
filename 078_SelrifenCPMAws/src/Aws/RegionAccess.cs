/*
 * Pairs a region endpoint with a has-access flag and a type string. Being a struct, each
 * assignment copies all three values.
 */
using Amazon;

namespace Selrifen.CPMAws.Aws
{
    struct RegionAccess
    {
        internal RegionEndpoint Endpoint { get; set; }
        internal bool HasAccess { get; set; }
        internal string Type { get; set; }

        internal RegionAccess(RegionEndpoint endpoint, bool hasAccess, string type)
        {
            Endpoint = endpoint;
            HasAccess = hasAccess;
            Type = type;
        }
    }
}
