/*
 * Maps each default dashboard row into an entity through the reader adapter's generic object
 * reader.
 */
using Entities;

namespace DAL
{
    public class DashboardCustomizationDefaultMaterializator : MaterializatorBase<DashboardCustomizationDefault>
    {
        protected override DashboardCustomizationDefault ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DashboardCustomizationDefault>();
        }
    }
}
