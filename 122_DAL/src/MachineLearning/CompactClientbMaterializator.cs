/*
 * Turns each reader row into a CompactClientEntity through the adapter's generic ReadObject, for
 * CompactClientDAL's typed queries.
 */
using FrameWork.Core;
using DAL.Core;
using Entities.MachineLearning;

namespace DAL.MachineLearning
{
    public class CompactClientbMaterializator : MaterializatorBase<CompactClientEntity>
    {
        protected override CompactClientEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CompactClientEntity>();
        }
    }
}
