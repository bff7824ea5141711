/*
 * Bundles one dashboard with its role, access type, per-user default and edit flags, and its
 * report tiles. The report list starts empty rather than null.
 */
using Entities.Dashboards;
using System.Collections.Generic;

namespace Entities.Dashboards
{
	public class DashboardDTO
	{
		public string Sid { get; set; }
		public string Rolename { get; set; }
		public string AccessType { get; set; }
		public DashboardCustomization Dashboard { get; set; }
		public List<DashboardReportDTO> Reports { get; set; } = new List<DashboardReportDTO>();
		public bool DefaultForMe { get; set; }
		public bool DefaultForEveryone { get; set; }
		public bool CanEdit { get; set; }
	}
}
