using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.TempContainer1.Domain.Commands;

/// <summary>
/// Defines a command to insert attributes for the <see cref="StorageUnit"/> entity.
/// </summary>
public class InsertStorageUnitAttributesCommand
	: ICommand
{
	/// <summary>
	/// The storage attributes to insert.
	/// </summary>
	public required IEnumerable<StorageUnitAttribute> StorageUnitAttributes { get; init; }
}
