/*
 * Lists two database engine kinds, each tagged with a display string through StringValueAttribute.
 */
using Selrifen.ManagedAPI;

namespace GalveDex
{
    public enum DatabaseTypes
    {
        [StringValueAttribute("SQL Server")] SQLServer,
        [StringValueAttribute("PostgreSQL")] PostgreSQL
    } // DatabaseTypes
} // namespace GalveDex
