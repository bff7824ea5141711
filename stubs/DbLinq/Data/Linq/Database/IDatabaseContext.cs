// Stand-in for the DbLinq library: what a data context is given instead of a bare connection.
using System.Data;

namespace DbLinq.Data.Linq.Database
{
    public interface IDatabaseContext
    {
        IDbConnection Connection { get; }
    }
}
