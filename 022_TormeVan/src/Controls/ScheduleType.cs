/*
 * Separates normal schedules (0) from maintenance schedules (1) with fixed values.
 */
namespace TormeVan.Controls
{
    public enum ScheduleType
    {
        NormalSchedule = 0,
        MaintenanceSchedule = 1
    }
}
