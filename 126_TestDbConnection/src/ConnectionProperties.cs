/*
 * Carries the settings that the connection classes read to build connection strings; as a struct,
 * each assignment or argument passes a copy.
 */
namespace TestDbConnection
{
	public struct ConnectionProperties
	{
		public string Server { get; set; }
		public int? PortNumber { get; set; }
		public string Database { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public int ConnectionTimeout { get; set; }
		public string HostName { get; set; }
		public bool winAuth { get; set; }
		public bool loopTest { get; set; }
		public ConnectionType connectionType { get; set; }
	}
}
