namespace Selrifen.DataCollection.TempContainer1.Domain.Entities;

/// <summary>
/// Stores resources.
/// </summary>
public class StorageUnit
{
	/// <summary>
	/// Denotes data that is unavailable, but is being collected.
	/// </summary>
	public const long UNNAVAILABLE = -1;

	/// <summary>
	/// The storage unit's natural key.
	/// </summary>
	public Guid StorageUnitKey { get; set; }

	/// <summary>
	/// The origin's database primary key.
	/// </summary>
	public int ServerId { get; set; }

	/// <summary>
	/// The total capacity of the storage unit.
	/// </summary>
	public long? Capacity { get; set; }

	/// <summary>
	/// The amount of the storage unit that is used.
	/// </summary>
	public long? Used { get; set; }

	/// <summary>
	/// The count of objects in the storage unit.
	/// </summary>
	public long? ObjectCount { get; set; }

	/// <summary>
	/// The date (UNIX) this storage unit was last pulled.
	/// </summary>
	public long LastPulledDate { get; set; }
}
