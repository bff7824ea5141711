/*
 * Supplies MaterializatorBase with the step that reads one DatabaseOperation through the adapter's
 * generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class DatabaseOperationMaterializator : MaterializatorBase<DatabaseOperation>
    {
        protected override DatabaseOperation ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<DatabaseOperation>();
        }
    }
}
