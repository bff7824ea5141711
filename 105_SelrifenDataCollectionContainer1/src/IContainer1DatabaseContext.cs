/*
 * Abstraction a caller uses to obtain an IDatabaseConnection.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain
{
    public interface IContainer1DatabaseContext
    {
        public IDatabaseConnection CreateConnection();
    }
}
