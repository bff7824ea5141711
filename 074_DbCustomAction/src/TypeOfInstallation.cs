namespace DbCustomAction
{	
	/// <summary>
	/// Kind of server being installed; the values start at 1.
	/// </summary>
	public enum TypeOfInstallation
	{
		/// <summary>
		/// Data Collection Server, has DbUpdater.
		/// </summary>
		DCS = 1,
		/// <summary>
		/// App Server, would not have a DbUpdater.
		/// </summary>
		AppServ = 2    
	}
}
