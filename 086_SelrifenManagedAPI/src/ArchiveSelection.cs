namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The archive selection drop down, importancey, also has a default implicit value.
	/// This basically means that during our initialization process, we need to validate
	/// that this value is correct for our current context.
	/// </summary>
	public enum ArchiveSelection
	{
		/// <summary>
		/// Text from StringValue is what the drop-down shows; the member order sets the underlying
		/// values.
		/// </summary>
		[StringValue( "Default: Off" )]
		DefaultOff,

		[StringValue( "Archive from this server" )]
		ArchiveFromThisServer,

		[StringValue( "Archive to this server" )]
		ArchiveToThisServer
	}
}
