using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.TempContainer1.Domain.Commands;

/// <summary>
/// Defines a command to add a miscellaneous value.
/// </summary>
public class InsertMiscellaneousValueCommand
	: ICommand
{
	/// <summary>
	/// The key to store the miscellaneous data against.
	/// </summary>
	public required string Key { get; init; }

	/// <summary>
	/// The miscellaneous data as a string.
	/// </summary>
	public required string Value { get; init; }
}
