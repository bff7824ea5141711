/*
 * Maps the current reader row to an AlertConfigType via the adapter's generic ReadObject method.
 */
using Entities;

namespace DAL
{
    public class AlertConfigTypeMaterializator : MaterializatorBase<AlertConfigType>
    {
        protected override AlertConfigType ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertConfigType>();
        }
    }
}
