/*
 * Maps each result row to a ClientEntity by delegating to DataReaderAdapter.ReadObject, for use by
 * ItemDAO.
 */
using System.Data.SqlClient;
using Entities.Zone;

namespace DAL
{
	public class ClientMaterializator : MaterializatorBase<ClientEntity>
	{
		protected override ClientEntity ReadSingleObject(DataReaderAdapter dataReader)
		{
            return dataReader.ReadObject<ClientEntity>();
		}    
	}
}
