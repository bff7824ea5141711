/*
 * Turns each data reader row into a ZRoleEntity for MaterializatorBase by calling the reader's
 * generic ReadObject.
 */
using System.Data.SqlClient;

using Entities;
using Common;
using Common.Enums;
using Entities.Group;

namespace DAL.Obladex.Role
{
    public class ZRoleMaterializator : MaterializatorBase<ZRoleEntity>
    {
        protected override ZRoleEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ZRoleEntity>();
        }
    }
}
