/*
 * Storage update sources, Rest API or Database, numbered from 1.
 */
using Selrifen.ManagedAPI;

namespace DataProtector
{
    public enum StorageUpdateMode : uint
    {
        [StringValue("Rest API")]
        RestApi = 1,
        [StringValue("Database")]
        Database = 2,
    }
}
