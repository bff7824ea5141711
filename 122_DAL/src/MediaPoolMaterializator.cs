/*
 * Maps one data reader row to a MediaPool entity through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class MediaPoolMaterializator : MaterializatorBase<MediaPool>
    {
        protected override MediaPool ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<MediaPool>();
        }
    }
}
