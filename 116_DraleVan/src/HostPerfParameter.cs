namespace DraleVan
{
	/// <summary>
	/// Defines the parameter that the HostPerf.exe took in. 
	/// </summary>
	internal struct HostPerfParameter
	{
		public string xmlFilePath;
		/// <summary>
		/// This is null when the second argument is not given.
		/// </summary>
		public string logPath;
		/// <summary>
		/// This is null when the third argument is not given.
		/// </summary>
		public string snapshotPath;
	}
}
