/*
 * Maps one reader row to a ClientView through the adapter's generic ReadObject, for ClientViewDAL.
 */
using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public class ClientViewMaterializer : MaterializatorBase<ClientView>
    {
        protected override ClientView ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ClientView>();
        }
    }
}
