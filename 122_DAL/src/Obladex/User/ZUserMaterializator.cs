/*
 * Maps each reader row to a ZUserEntity through the adapter's generic ReadObject.
 */
using FrameWork.Core;
using DAL.Core;
using Entities.Group;
namespace DAL.Obladex.User
{
    public class ZUserMaterializator : MaterializatorBase<ZUserEntity>
    {
        protected override ZUserEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ZUserEntity>();
        }
    }
}
