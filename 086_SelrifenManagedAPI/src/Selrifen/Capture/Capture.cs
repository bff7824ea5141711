namespace Selrifen.Capture
{
	/// <summary>
	/// Numeric values are explicit, so reordering members does not change stored settings.
	/// </summary>
	public enum Capture
	{
		/// <summary>
		/// Do not use the capture module.
		/// </summary>
		None = 0,

		/// <summary>
		/// Capture.
		/// </summary>
		Capture = 1,

		/// <summary>
		/// Playback.
		/// </summary>
		Playback = 2
	}
}
