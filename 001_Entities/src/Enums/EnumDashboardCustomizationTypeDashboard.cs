/*
 * Kinds of dashboard customization, explicitly numbered 0 to 2.
 */
namespace Entities.Enums
{
    public enum EnumDashboardCustomizationTypeDashboard
    {
        NORMAL = 0,
        ZONES_DYNAMIC_DEFINITION = 1,
        HealthCheck = 2
    }
}
