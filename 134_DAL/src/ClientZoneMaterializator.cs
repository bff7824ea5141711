/*
 * Maps one reader row to a ClientZone through the adapter's generic ReadObject, for
 * ClientZonesDAL.
 */
using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public class ClientZoneMaterializator : MaterializatorBase<ClientZone>
    {
        protected override ClientZone ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ClientZone>();
        }
    }
}
