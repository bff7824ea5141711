/*
 * Turns each reader row into a ClientView through the adapter's generic ReadObject mapping.
 */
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
