/*
 * Extends the default success and message response with a dashboard payload.
 */
namespace Entities.Dashboards
{
    public class SetDashboardCustomizationResponse : ResponseDefaultDTO
    {
        public DashboardDTO dashboardDTO { get; set; }
    }
}
