/*
 * Abstraction whose single method supplies an IDatabaseConnection; implementations decide how it
 * is made.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.TempContainer2.Domain;

public interface ITempContainer2DatabaseContext
{
    public IDatabaseConnection CreateConnection();
}
