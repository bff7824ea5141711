/*
 * Keeps running tallies of non-recoverable errors, recoverable errors and warnings during a
 * collection. Each Found method adds its count to one tally, and the parameterless overloads add
 * 1. The tallies can only be changed through these methods.
 */
using Npgsql;
using System.Data.SqlClient;

namespace Veeam.VeeamFetch
{
public class CollectionStatus
{
    public void FoundNonRecoverableError(uint count)
    {
        NumberOfNonRecoverableErrors += count;
    }

    public void FoundNonRecoverableError()
    {
        FoundNonRecoverableError(1);
    }

    public void FoundRecoverableError(uint count)
    {
        NumberOfRecoverableErrors += count;
    }

    public void FoundRecoverableError()
    {
        FoundRecoverableError(1);
    }

    public void FoundWarning(uint count)
    {
        NumberOfWarnings += count;
    }

    public void FoundWarning()
    {
        FoundWarning(1);
    }

    /// <summary>
    /// This is a uint, so it cannot go negative, and in an unchecked context it wraps to zero past
    /// uint.MaxValue.
    /// </summary>
    public uint NumberOfNonRecoverableErrors
    {
        get;
        private set;
    }

    public uint NumberOfRecoverableErrors
    {
        get;
        private set;
    }

    public uint NumberOfWarnings
    {
        get;
        private set;
    }
}

}
