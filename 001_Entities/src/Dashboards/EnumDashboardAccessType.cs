/*
 * Dashboard access levels, given explicit values from 0 to 3.
 */
namespace Entities.Dashboards
{
    public enum EnumDashboardAccessType
    {
        EVERYONE = 0,
        OPERATORS = 1,
        ADMINISTRATORS = 2,
        ONLYME = 3
    };

}
