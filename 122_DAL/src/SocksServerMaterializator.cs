/*
 * Maps one data reader row to a SocksServer entity through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class SocksServerMaterializator : MaterializatorBase<SocksServer>
    {
        protected override SocksServer ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SocksServer>();
        }
    }
}
