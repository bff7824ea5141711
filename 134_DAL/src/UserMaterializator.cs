/*
 * Materializator for UserDAL that turns each reader row into a UserEntity through ReadObject.
 */
using System.Data.Common;
using System.Data.SqlClient;
using Entities.Group;
using DAL;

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
