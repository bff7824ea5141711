/*
 * Describes one protected object by id, name, start time and optional VMware details.
 */
namespace Selrifen.Rubrik.Api.Model
{
	public class ProtectionSourceObject
	{
		public long Id { get; set; }
		public string Name { get; set; }
		public long StartedTimeUsecs { get; set; }
		public VmWareProtectionSource VmWareProtectionSource { get; set; }
	}
}
