/*
 * Maps each result row to a UserEntity through DataReaderAdapter.ReadObject.
 */
using System.Data.SqlClient;
using Entities.Group;

namespace DAL
{
	public class UserMaterializator: MaterializatorBase<UserEntity>
	{
		protected override UserEntity ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<UserEntity>();
		}
	}
}
