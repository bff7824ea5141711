/*
 * Groups a SessionData with two strings, an original session name and a session specification.
 */
using Selrifen.ManagedAPI;

namespace DataProtector.BackupCollection
{
	public class BackupRestartSession
	{
		public string OriginalSessionName { get; set; }

		public string SessionSpecification { get; set; }

		public SessionData RestartSession { get; set; }
	}
}
