using System;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Marks a SelrifenPlugin class as a collector plugin: the product name, its version, the
	/// vendor and the revision descriptor XML (see RevisionDescriptors). NoFactory marks a class
	/// the host must not create an instance of.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class PluginAttribute : Attribute
	{
		public PluginAttribute(string pluginName, string version, string vendor, string revision)
		{
			Name = pluginName;
			Version = version;
			Vendor = vendor;
			Revision = revision;
		}

		public string Name { get; private set; }
		public string Version { get; private set; }
		public string Vendor { get; private set; }
		public string Revision { get; private set; }
		public bool NoFactory { get; set; }
	}
}
