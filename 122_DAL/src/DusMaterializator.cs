/*
 * Supplies MaterializatorBase with the step that reads one DUS through the adapter's ReadObject.
 */
using Entities;

namespace DAL
{
    public class DusMaterializator : MaterializatorBase<DUS>
    {
        protected override DUS ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DUS>();
        }
    }
}
