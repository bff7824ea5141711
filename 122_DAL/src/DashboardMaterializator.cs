/*
 * Supplies MaterializatorBase with the step that reads one Dashboard through the adapter's
 * ReadObject.
 */
using Entities;

namespace DAL
{
    public class DashboardMaterializator : MaterializatorBase<Dashboard>
    {
        protected override Dashboard ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Dashboard>();
        }
    }
}
