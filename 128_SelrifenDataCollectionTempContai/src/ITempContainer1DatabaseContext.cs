using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.TempContainer1.Domain;

/// <summary>
/// Defines methods to interface with the /DataCollectionData database.
/// </summary>
public interface ITempContainer1DatabaseContext
{
	/// <summary>
	/// Creates a connection to the database context.
	/// </summary>
	/// <returns>The new connection.</returns>
	IDatabaseConnection CreateConnection();
}
