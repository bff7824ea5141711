/*
 * Materializator for ClientDAL that turns each reader row into a ClientEntity through ReadObject.
 */
using System.Data.Common;
using System.Data.SqlClient;
using Entities.Zone;

namespace DAL
{
    public class ClientMaterializator: MaterializatorBase<ClientEntity>
    {
        protected override ClientEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ClientEntity>();
        }
    }
}
