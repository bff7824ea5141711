/*
 * Widget kinds numbered implicitly 0 to 5, so reordering members changes their values.
 */
namespace Entities.Dashboards
{
    public enum EnumDashboardWidgetType
    {
        ChartBar,
        ChartColumn,
        ChartPie,
        ChartLine,
        Counter,
        Table
    };
}
