using Entities;

namespace DAL
{
    /// <summary>
    /// Builds schedule rows from the reader by attribute column names.
    /// </summary>
    public class DashboardCustomizationScheduleMaterializator : MaterializatorBase<DashboardCustomizationSchedule>
    {
        protected override DashboardCustomizationSchedule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DashboardCustomizationSchedule>();
        }
    }
}
