/*
 * Maps one reader row to a RenraVo through the adapter's generic ReadObject, for RenraVoDAL's list
 * reads.
 */
using System.Data.SqlClient;

using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public class RenraVoMaterializator : MaterializatorBase<RenraVo>
    {
        protected override RenraVo ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<RenraVo>();
        }
    }
}
