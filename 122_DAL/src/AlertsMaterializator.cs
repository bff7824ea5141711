/*
 * Maps one reader row to an Alert using the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class AlertsMaterializator : MaterializatorBase<Alert>
    {
        protected override Alert ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Alert>();
        }
    }
}
