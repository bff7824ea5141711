namespace DbCustomAction
{
	/// <summary>
	/// Database Version parts
	/// </summary>
	public struct DbVersion
	{
		/// <summary>
		/// Major, as in 21.3.1 parts" 21
		/// </summary>
		public int? Major;
		/// <summary>
		/// Minor: 21.3.1 parts, "3"
		/// </summary>
		public int? Minor;
		/// <summary>
		/// Minor#2, as in 21.3.1 parts, "1
		/// </summary>
		public int? MinorMinor;
		/// <summary>
		/// Revision, as in 21.3.1.123 parts, "123"
		/// </summary>
		public int? Revision;
	}

	/// <summary>
	/// Result of comparing the database version with the one being installed.
	/// </summary>
	public enum DbVersionStatus
	{
		/// <summary>
		/// The database we just upgraded and can connect is newer.
		/// </summary>
		newer,
		/// <summary>
		/// The database we just upgraded and can connect to is the same version.
		/// </summary>
		same,
		/// <summary>
		/// The database we just upgraded, and can connect to, is OLDER version, but the 
		/// rev'd version did not match
		/// </summary>
		oldernotok,
		/// <summary>
		/// Not the same version as the database for the App Server, since there is one of them,
		/// and this is a DCS type installation.
		/// </summary>
		dbForAppServerNotTheSame
	}
}
