/*
 * Maps each reader row to a StorageUnitModelEntity through the adapter's generic ReadObject, for
 * StorageUnitModelDAL's Execute_Get calls.
 */
using FrameWork.Core;
using DAL.Core;
using Entities.MachineLearning;

namespace DAL.MachineLearning
{
    public class StorageUnitModelMaterializator : MaterializatorBase<StorageUnitModelEntity>
    {
        protected override StorageUnitModelEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<StorageUnitModelEntity>();
        }
    }
}
