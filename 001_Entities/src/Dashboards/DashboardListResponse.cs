/*
 * Carries a dashboard list, an optional default dashboard id and a first-dashboard flag that
 * defaults to false.
 */
using System.Collections.Generic;

namespace Entities.Dashboards
{
    public class DashboardListResponse
    {
        public List<DashboardCustomization> Dashboards { get; set; }
        public int? IdDashboardDefault { get; set; }
        public bool IsFirstDashboardCreated { get; set; } = false;
    }
}
