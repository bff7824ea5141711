/*
 * Supplies MaterializatorBase with the step that reads one DashboardMetadata through the adapter's
 * generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class DashboardMetadataMaterializator : MaterializatorBase<DashboardMetadata>
    {
        protected override DashboardMetadata ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DashboardMetadata>();
        }
    }
}
