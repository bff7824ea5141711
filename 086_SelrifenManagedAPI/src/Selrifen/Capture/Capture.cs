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
		disable = 0,

		/// <summary>
		/// Capture.
		/// </summary>
		capture = 1,

		/// <summary>
		/// Playback.
		/// </summary>
		playback = 2
	}
}
