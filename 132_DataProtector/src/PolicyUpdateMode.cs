/*
 * Two policy update modes, File and Rest API, numbered from 1.
 */
using Selrifen.ManagedAPI;

namespace DataProtector
{
    public enum PolicyUpdateMode : uint
    {
        [StringValue("File")]
        File = 1,
        [StringValue("Rest API")]
        RestApi = 2,
    }
}
