/*
 * Maps each data reader row to a MaxTimezoneBias through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
	public class TimeZoneBiasMaterializor : MaterializatorBase<MaxTimezoneBias>
    {
        protected override MaxTimezoneBias ReadSingleObject(DataReaderAdapter dataReader)
        {
			return dataReader.ReadObject<MaxTimezoneBias>();
        }
    }

}
