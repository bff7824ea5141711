/*
 * Supplies MaterializatorBase with the step that reads one DashboardCustomizationReport, leaving
 * all column mapping to the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class DashboardCustomizationReportMaterializator : MaterializatorBase<DashboardCustomizationReport>
    {
        protected override DashboardCustomizationReport ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DashboardCustomizationReport>();
        }
    }
}
