namespace Selrifen.DataCollection.TempContainer1.Domain.Entities;

/// <summary>
/// Stores a single attribute of a <see cref="StorageUnit"/> entity.
/// </summary>
public class StorageUnitAttribute
{
	/// <summary>
	/// The storage unit's natural key.
	/// </summary>
	public Guid StorageUnitKey { get; init; }

	/// <summary>
	/// The attribute's tier.
	/// </summary>
	public int Tier { get; init; }

	/// <summary>
	/// The attribute's name.
	/// </summary>
	public required string Name { get; init; }

	/// <summary>
	/// The attribute's displayable value.
	/// </summary>
	public required string Value { get; init; }

	/// <summary>
	/// Determines whether or not the attribute is internal or not.
	/// </summary>
	public bool IsAttribute { get; init; }

	/// <summary>
	/// Determines whether or not the attribute should be shown in the GUI or not.
	/// </summary>
	public bool IsVisible { get; init; }
}
