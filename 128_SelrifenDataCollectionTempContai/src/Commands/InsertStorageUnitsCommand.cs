using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.TempContainer1.Domain.Commands;

/// <summary>
/// Defines a command to insert storage units.
/// </summary>
public class InsertStorageUnitsCommand
	: ICommand
{
	/// <summary>
	/// The storage units to insert.
	/// </summary>
	public required IEnumerable<StorageUnit> StorageUnits { get; init; }
}
