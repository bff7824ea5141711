/*
 * Maps each reader row to a ModelEntity through the adapter's generic ReadObject, for ModelDAL's
 * Execute_Get calls.
 */
using FrameWork.Core;
using DAL.Core;
using Entities.MachineLearning;

namespace DAL.MachineLearning
{
    public class ModelMaterializator : MaterializatorBase<ModelEntity>
    {
        protected override ModelEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ModelEntity>();
        }
    }
}
