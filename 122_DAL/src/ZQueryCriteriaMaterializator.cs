/*
 * Maps one data reader row to a ZQueryCriteria entity through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class ZQueryCriteriaMaterializator: MaterializatorBase<ZQueryCriteria>
    {

        protected override ZQueryCriteria ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ZQueryCriteria>();
        }
    }
}
