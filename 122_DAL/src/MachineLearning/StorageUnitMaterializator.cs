/*
 * Reads BackupJobEntity objects, not storage-unit objects, through the adapter's generic
 * ReadObject, matching StorageUnitDAL's entity type.
 */
using FrameWork.Core;
using DAL.Core;
using Entities.MachineLearning;

namespace DAL.MachineLearning
{
    public class StorageUnitMaterializator : MaterializatorBase<BackupJobEntity>
    {
        protected override BackupJobEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<BackupJobEntity>();
        }
    }
}
