/*
 * Describes one report placed on a dashboard: the saved report it shows, its widget type, tile
 * settings, preferred size and a storage flag.
 */
namespace Entities.Dashboards
{
	public class DashboardReportDTO
	{
		public int SavedreportId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public EnumDashboardWidgetType WidgetType { get; set; }
		public int TileNum { get; set; }
		public int TileControl { get; set; }
		public int PreferredHeight { get; set; }
		public int PreferredWidth { get; set; }
		public bool IsStorageReport { get; set; }
	}
}
