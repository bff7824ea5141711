/*
 * Plain storage models: a View names its view box by id and name, and ViewBox stats pair total
 * physical usage with physical capacity in bytes.
 */
namespace Selrifen.Rubrik.Api.Model
{
	public class View
	{
		public string Name { get; set; }
		public long ViewBoxId { get; set; }
		public string ViewBoxName { get; set; }
	}

	public class UsagePerfStats
	{
		public long TotalPhysicalUsageBytes { get; set; }
		public long PhysicalCapacityBytes { get; set; }
	}

	public class ViewBoxStats
	{
		public long Id { get; set; }
		public UsagePerfStats UsagePerfStats { get; set; }
	}

	public class ViewBox
	{
		public string Name { get; set; }
		public ViewBoxStats Stats { get; set; }
	}

}
