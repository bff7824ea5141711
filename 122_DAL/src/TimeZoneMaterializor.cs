/*
 * Maps each data reader row to an Entities.TimeZone through the adapter's generic ReadObject.
 */
using Entities;
using TimeZone = Entities.TimeZone;

namespace DAL
{
    public class TimeZoneMaterializor : MaterializatorBase<TimeZone>
    {
        protected override TimeZone ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<TimeZone>();
        }
    }
}
