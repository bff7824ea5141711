/*
 * Maps each dashboard customization row into an entity through the reader adapter's generic object
 * reader.
 */
using Entities;

namespace DAL
{
    public class DashboardCustomizationMaterializator : MaterializatorBase<DashboardCustomization>
    {
        protected override DashboardCustomization ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DashboardCustomization>();
        }
    }
}
