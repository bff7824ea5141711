/*
 * Turns one row of a DataReaderAdapter into an Activity by delegating to its generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class ActivityMaterializator : MaterializatorBase<Activity>
    {
        protected override Activity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Activity>();
        }
    }
}
